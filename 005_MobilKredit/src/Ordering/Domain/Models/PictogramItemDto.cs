/*
 * Holds a pictogram's id, description and image bytes.
 */
using System;

namespace Ordering.Domain.Models
{
	public class PictogramItemDto: IPictogramItemDto
	{
		public PictogramItemDto(int idPictogramItem, string description, byte[] pictogram)
		{
			IdPictogramItem = idPictogramItem;
			Description = description;
			Pictogram = pictogram;
		}

		public int IdPictogramItem { get; }
		public string Description { get; }
		public byte[] Pictogram { get; private set; }
		/// <summary>
		/// Exposes the same bytes as base64 text. The setter decodes back into Pictogram, null maps
		/// to null both ways, and invalid base64 makes Convert.FromBase64String throw
		/// FormatException.
		/// </summary>
		public string PictogramAsBase64String
		{
			get { return Pictogram == null ? null : Convert.ToBase64String(Pictogram); }
			set { Pictogram = value == null ? null : Convert.FromBase64String(value); }
		}
	}
}
