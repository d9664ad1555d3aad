namespace ZalleVia.CustomControls
{
    /// <summary>
    /// The outline RoundedRectangle draws.
    /// </summary>
    public enum RectangleTypes
    {
        Standard,
        Custom,
        LeftCurve,
        RightCurve
    }
}
