/*
 * One detail of a menu item: its name, supplier name and link, and a regional flag.
 */
using System.ComponentModel.DataAnnotations;

namespace MobilKredit.Symenex.Models
{
    public interface IMenuDetailItemDto
    {
        bool IsRegional { get; set; }
        string Name { get; set; }
        string SupplierName { get; set; }
        string SupplierUrl { get; set; }
    }
}
