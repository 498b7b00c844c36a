/*
 * Holds one named value for an execution context and persists it as XML. The Value property is
 * hidden from the serializer, so the value is written and read only as child content through
 * XmlPersist in SaveContent and LoadContent.
 */
namespace Weldetec.TaskExecution
{
  using System;
  using System.Xml;
  using System.Xml.Serialization;
  using System.Xml.XPath;

  [Serializable]
  [XmlType]
  public class ContextVariable : PersistentItem, IContextVariable
  {
    private object _value;

    public ContextVariable()
    {
    }

    internal ContextVariable(string varName, object value)
    {
      Name = varName;
      _value = value;
    }

    [XmlIgnore]
    public object Value
    {
      get { return _value; }
      internal set { _value = value; }
    }

    protected override void SaveContent(XmlWriter writer, IXmlPersistenceContext persistenceContext)
    {
      XmlPersist.SaveObject(writer, _value, persistenceContext);
    }

    protected override void LoadContent(XPathNavigator itemNode, IXmlPersistenceContext persistenceContext)
    {
      // A copy of the navigator is moved, so the caller's itemNode keeps its position. With no
      // child element, _value keeps whatever it held before.
      var node = itemNode.CreateNavigator();
      if (node.MoveToFirstChild())
        _value = XmlPersist.LoadObject(node, persistenceContext);
    }
  }
}
