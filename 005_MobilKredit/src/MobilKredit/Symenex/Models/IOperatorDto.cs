/*
 * An operator identified by a key string, with a display name.
 */
using System.ComponentModel.DataAnnotations;

namespace MobilKredit.Symenex.Models
{
    public interface IOperatorDto
    {
        string Key { get; set; }
        string Name { get; set; }
    }
}
