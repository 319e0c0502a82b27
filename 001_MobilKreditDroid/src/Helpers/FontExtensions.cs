using Android.Graphics;

namespace MobilKredit.Droid.Helpers
{
    public static class FontExtensions
    {
        /// <summary>
        /// "file.ttf#Family" loads the font file from the app's assets; any other name is a
        /// system font family.
        /// </summary>
        public static Typeface ToTypeFace(string fontFamily)
        {
            int hash = fontFamily.IndexOf('#');
            return hash > 0
                ? Typeface.CreateFromAsset(Android.App.Application.Context.Assets, fontFamily.Substring(0, hash))
                : Typeface.Create(fontFamily, TypefaceStyle.Normal);
        }
    }
}
