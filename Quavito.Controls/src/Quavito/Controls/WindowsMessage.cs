/*
 * Names the window messages AdvancedTextBox handles, each taking its value from the matching
 * Messages constant so both stay equal.
 */
namespace Quavito.Controls.API
{
    /// <summary>
    /// AdvancedTextBox处理的Windows消息（值同Messages）
    /// </summary>
    public enum WindowsMessage
    {
        WM_COPY = Messages.Wmcopy,
        WM_PASTE = Messages.Wmpaste,
        WM_CHAR = Messages.Wmchar,
        WM_LBUTTONDOWN = Messages.Wmlbuttondown,
        WM_RBUTTONDOWN = Messages.Wmrbuttondown
    }
}
