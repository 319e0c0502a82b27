/*
 * A canteen's short id paired with its display description.
 */
using System.ComponentModel.DataAnnotations;

namespace MobilKredit.Symenex.Models
{
    public interface ICanteenDto
    {
        string CanteenDescription { get; set; }
        short IdCanteen { get; set; }
    }
}
