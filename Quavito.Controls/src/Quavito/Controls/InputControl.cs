/*
 * Choices of which characters an input box accepts.
 */
namespace Quavito.Controls
{
    public enum InputControl
    {
        None,
        DigitalOnly,
        AcsiiOnly
    }
}
