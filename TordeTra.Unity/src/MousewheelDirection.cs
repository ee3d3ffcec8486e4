namespace TordeTra.Unity
{
    /// <summary>
    /// A mouse scroll direction.
    /// </summary>
    public enum MousewheelDirection
    {
        Up,
        Down,
        Left,
        Right
    }
}
