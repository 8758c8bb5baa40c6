/*
 * Result of handling something: left to default or processed.
 */
namespace Quavito.Controls
{
    public enum ProcessResult
    {
        Default,
        Processed
    }
}
