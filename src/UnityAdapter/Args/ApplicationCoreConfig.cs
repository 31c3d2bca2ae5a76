namespace UnityAdapter.Args
{
    /// <summary>
    /// The game's core configuration, handed to the inventory when it is created.
    /// </summary>
    public class ApplicationCoreConfig
    {
    }
}
