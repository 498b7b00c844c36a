/*
 * Holds only a file name, which can be set after construction.
 */
namespace SesamWindManager.ViewModel
{
    public class WajacFileInfo
    {
        public string Name { get; set; }
    }
}
