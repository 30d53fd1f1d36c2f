namespace UI.Root
{
    /// <summary>
    /// The kind of a pickup; its value is the index of the sound it plays when caught.
    /// </summary>
    public enum CollectibleItem
    {
        Food = 0,
        Special = 1,
    }
}
