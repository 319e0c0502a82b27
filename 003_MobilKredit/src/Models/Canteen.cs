/*
 * Pairs a short canteen identifier with its description; both come from the constructor and stay
 * publicly settable afterwards.
 */
using MobilKredit.Symenex.Models;

namespace MobilKredit.Models
{
    public class Canteen : ICanteenDto
    {
        public Canteen(short idCanteen, string canteenDescription)
        {
            IdCanteen = idCanteen;
            CanteenDescription = canteenDescription;
        }

        /// <inheritdoc />
        public short IdCanteen { get; set; }

        /// <inheritdoc />
        public string CanteenDescription { get; set; }
    }
}
