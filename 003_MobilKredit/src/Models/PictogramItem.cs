/*
 * A menu pictogram with an id, a description, raw image bytes and a prepared image source.
 * PictogramAsBase64String reads and writes the same bytes as Base64 text, so setting it replaces
 * Pictogram. PictogramImage is not rebuilt when the bytes change.
 */
using MobilKredit.Symenex.Models;
using Ordering.Domain.Models;
using System;
using Xamarin.Forms;

namespace MobilKredit.Models
{
    public class PictogramItem : IPictogramItemDto
    {
        public PictogramItem(int idPictogramItem, string description, byte[] pictogram, ImageSource pictogramImage)
        {
            IdPictogramItem = idPictogramItem;
            Description = description;
            Pictogram = pictogram;
            PictogramImage = pictogramImage;
        }

        public int IdPictogramItem { get; }

        public string Description { get; }

        public byte[] Pictogram { get; set; }

        public string PictogramAsBase64String
        {
            get
            {
                return Pictogram == null ? null : Convert.ToBase64String(Pictogram);
            }
            set
            {
                // Invalid Base64 throws FormatException and leaves Pictogram unchanged.
                Pictogram = value == null ? null : Convert.FromBase64String(value);
            }
        }

        public ImageSource PictogramImage { get; private set; }
    }
}
