/*
 * Groups order items under a string key, passing either a collection or a single item to the
 * generic Grouping base.
 */
using MobilKredit.Extensions;
using MobilKredit.Models;
using System.Collections.Generic;

namespace MobilKredit.Services
{
    public class GroupOrderItemByString : Grouping<string, OrderItem>
    {
        public GroupOrderItemByString(string key, IEnumerable<OrderItem> items) : base(key, items)
        {
        }

        public GroupOrderItemByString(string key, OrderItem item) : base(key, item)
        {
        }
    }
}
