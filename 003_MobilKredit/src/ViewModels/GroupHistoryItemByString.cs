/*
 * Groups account history items under a string key; one constructor takes several items and one a
 * single item, both passed to the Grouping base.
 */
using MobilKredit.Extensions;
using MobilKredit.Models;
using System.Collections.Generic;

namespace MobilKredit.ViewModels
{
    public class GroupHistoryItemByString : Grouping<string, AccountHistoryItem>
    {
        public GroupHistoryItemByString(string key, IEnumerable<AccountHistoryItem> items) : base(key, items)
        {
        }

        public GroupHistoryItemByString(string key, AccountHistoryItem item) : base(key, item)
        {
        }
    }
}
