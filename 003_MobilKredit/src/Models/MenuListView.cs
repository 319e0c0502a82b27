/*
 * A titled list of menu items, filled from the given sequence at construction, for grouped menu
 * display.
 */
using System.Collections.Generic;

namespace MobilKredit.Models
{
    public class MenuListView : List<MenuItem>
    {
        public string Heading { get; set; }

        public MenuListView(string heading, IEnumerable<MenuItem> menuItems)
            : base(menuItems)
        {
            Heading = heading;
        }
    }
}
