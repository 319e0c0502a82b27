/*
 * Detail of a dish: its name, supplier name and link, and whether it is regional. The constructor
 * copies each argument unchanged.
 */
using MobilKredit.Symenex.Models;
using MobilKredit.Services;

namespace MobilKredit.Models
{
    public class MenuDetailItem : IMenuDetailItemDto
    {
        public MenuDetailItem(string name, string supplierName, string supplierUrl, bool isRegional)
        {
            Name = name;
            SupplierName = supplierName;
            SupplierUrl = supplierUrl;
            IsRegional = isRegional;
        }

        public string Name { get; set; }

        public string SupplierName { get; set; }

        public string SupplierUrl { get; set; }

        public bool IsRegional { get; set; }
    }
}
