/*
 * A pictogram with its id, description, raw image bytes and a settable Base64 string form.
 */
using System.ComponentModel.DataAnnotations;

namespace Ordering.Domain.Models
{
    public interface IPictogramItemDto
    {
        string Description { get; }
        int IdPictogramItem { get; }
        byte[] Pictogram { get; }
        string PictogramAsBase64String { get; set; }
    }
}
