/*
 * One detail row of a menu item from GetMenuDetailAsync, with supplier data and a regional flag.
 */
namespace MobilKredit.Symenex.Models
{
    public class MenuDetailItemDto : IMenuDetailItemDto
    {
        public string Name { get; set; }

        public string SupplierName { get; set; }

        public string SupplierUrl { get; set; }

        public bool IsRegional { get; set; }
    }
}
