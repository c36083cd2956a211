/*
 * Lists the selectable colour themes as named enum values.
 */
namespace FramePFX.Themes
{
    public enum ThemeType
    {
        SoftDark,
        RedBlackTheme,
        DeepDark,
        GreyTheme,
        DarkGreyTheme,
        LightTheme
    }
}
