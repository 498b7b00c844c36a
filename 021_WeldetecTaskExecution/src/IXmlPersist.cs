/*
 * Self-saving contract; XmlPersist.LoadObject creates only implementers, through a parameterless
 * constructor, and then calls Load.
 */
using System.Xml;
using System.Xml.XPath;

namespace Weldetec.TaskExecution
{
    public interface IXmlPersist
    {
        void Save(XmlWriter writer, IXmlPersistenceContext persistenceContext);
        void Load(XPathNavigator navigator, IXmlPersistenceContext persistenceContext);
    }
}
