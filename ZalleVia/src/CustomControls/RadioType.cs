/*
 * Two kinds of choice, Radio and Checkbox, with values 0 and 1.
 */
namespace ZalleVia.CustomControls
{
    public enum RadioType
    {
        Radio,
        Checkbox
    }
}
