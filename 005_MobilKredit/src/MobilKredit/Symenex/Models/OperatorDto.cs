/*
 * Key and name pair with no behaviour of its own.
 */
namespace MobilKredit.Symenex.Models
{
    public class OperatorDto : IOperatorDto
    {
        public string Key { get; set; }

        public string Name { get; set; }
    }
}
