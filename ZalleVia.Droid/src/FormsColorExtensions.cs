namespace ZalleVia.Droid
{
    /// <summary>
    /// PayService hands Forms colours to the dialogs package, which takes System.Drawing colours.
    /// </summary>
    public static class FormsColorExtensions
    {
        public static System.Drawing.Color ToSystemDrawingColor(this Xamarin.Forms.Color color)
        {
            return color;
        }
    }
}
