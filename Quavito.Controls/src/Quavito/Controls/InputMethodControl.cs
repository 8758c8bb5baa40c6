/*
 * Choices of whether an input box allows a Chinese input method.
 */
namespace Quavito.Controls
{
    public enum InputMethodControl
    {
        Default,
        AllowChinese
    }
}
