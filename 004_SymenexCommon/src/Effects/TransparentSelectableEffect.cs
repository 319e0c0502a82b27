/*
 * A routing effect, resolved at runtime by the ID passed to the base constructor.
 */
using Xamarin.Forms;

namespace Symenex.Common.Effects
{
    public class TransparentSelectableEffect : RoutingEffect
    {
        public TransparentSelectableEffect() : base("MobilKredit.TransparentSelectableEffect")
        {
        }
    }
}
