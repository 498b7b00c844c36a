using System.Xml;


namespace Weldetec.TaskExecution
{
    /// <summary>
    /// Carries settings shared by nested Save and Load calls.
    /// </summary>
    public interface IXmlPersistenceContext
    {
        // this namespace manager can contain global (namespaces that are can be reasonably assumed
        // to be constant across documents) as well as local namespaces (namespaces that can only be
        // defined locally in the vicinity of the object that persists)
        // 
        // This namespace is made available in persistence context on load so handlers can load XPaths
        // with the appropriate prefixes
        XmlNamespaceManager NamespaceManager
        {
            get;
            set;
        }
    }
}
