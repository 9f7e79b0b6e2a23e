/*
 * Horizontal alignment choices; Left is the default value 0.
 */
namespace Common
{
    public enum HorizontalAlign
    {
        Left,
        Center,
        Right
    }
}
