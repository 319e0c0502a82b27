/*
 * Navigation menu entry with a title, icon source and target type, settable only inside the
 * assembly.
 */
namespace MobilKredit.Models
{
    internal class MasterPageItem
    {
        public string Title { get; internal set; }

        public string IconSource { get; internal set; }

        public string TargetType { get; internal set; }
    }
}
