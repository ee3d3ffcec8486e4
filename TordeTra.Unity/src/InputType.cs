namespace TordeTra.Unity
{
    /// <summary>
    /// The HID selected as the primary.
    /// </summary>
    public enum InputType
    {
        None,
        Mouse,
        Keyboard,
        Mousewheel,
        Joystick
    }
}
