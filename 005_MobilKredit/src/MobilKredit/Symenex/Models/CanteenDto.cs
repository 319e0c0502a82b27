/*
 * Canteen id and description; IdCanteen is a short, matching GetMenuAsync's idCanteen.
 */
namespace MobilKredit.Symenex.Models
{
    public class CanteenDto : ICanteenDto
    {
        public short IdCanteen { get; set; }

        public string CanteenDescription { get; set; }
    }
}
