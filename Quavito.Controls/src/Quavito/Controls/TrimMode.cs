/*
 * Which ends of a string to trim: none, start, end or both.
 */
namespace Quavito.Controls
{
    public enum TrimMode
    {
        None,
        Start,
        End,
        Both
    }
}
