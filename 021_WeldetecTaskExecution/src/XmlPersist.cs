using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Xml;
using System.Xml.XPath;
using System.Reflection;

namespace Weldetec.TaskExecution
{
    /// <summary>
    /// Carries the namespace manager that loaders use to resolve prefixes in their XPath queries.
    /// </summary>
    public class XmlPersistenceContext : IXmlPersistenceContext
    {
        /// <summary>
        /// With no manager, a loader that queries with a prefix has nothing to resolve it against.
        /// </summary>
        public XmlPersistenceContext()
        {
            // by default there is no default namespace... 
            // one must provide one if he expects a value for a nul prefix
            NamespaceManager = null;
        }

        public XmlPersistenceContext(XmlNamespaceManager nsMgr)
        {
            NamespaceManager = nsMgr;
        }


        public XmlNamespaceManager NamespaceManager
        {
            get;
            set;
        }
    } // class
} // ns



namespace Weldetec.TaskExecution
{
    /// <summary>
    /// Saves and loads ints, doubles, strings, collections and IXmlPersist objects as XML elements
    /// in the Constants.XmlNamespace namespace.
    /// </summary>
    public static class XmlPersist
    {
        #region LoadObject

        // Load with constructed namespace context
        public static T LoadObject<T>(XPathNavigator navigator)
        {
            // Starts from every namespace in scope at the current node, then adds "al" so loaders
            // can always query with that prefix.
            var nsMgr = GetNamespaceManager(navigator);

            // Add the MPF namespace declaration
            nsMgr.AddNamespace("al", Constants.XmlNamespace);
            
            var context = new XmlPersistenceContext(nsMgr);

            return LoadObject<T>(navigator, context);
        }


        /// <summary>
        /// Generic user type loader
        /// The object to load is expected to provide a zero-arg constructor
        /// </summary>
        public static T LoadObject<T>(XPathNavigator navigator, IXmlPersistenceContext persistenceContext)
        {
            // Stays default(T) when the type cannot be found, is not IXmlPersist or has no public
            // zero-argument constructor.
            T o = default(T); 
            Type t = null;
            var xmlElementName = navigator.LocalName;

            // Unlike the non-generic overload, this one does not recognise int, double or string
            // elements; they are looked up as type names.
            if (xmlElementName == XmlDefinition.Collection)
            {
                // a collection
                o = (T)LoadCollection(navigator, persistenceContext);
            }
            else
            {
                // we should have the type namespace where the current class we're loading is defined
                // build the actual class type
                string ns = navigator.NamespaceURI;

                // Consider al prefix by default
                string mpfNamespace = Constants.Namespace;

                // A namespace such as "clr-namespace:My.Types" gives "My.Types"; otherwise the
                // type is taken from Weldetec.TaskExecution.
                if (!String.IsNullOrEmpty(ns) && ns.Contains("clr-namespace:"))
                {
                    int pos = ns.IndexOf(":");
                    
                    // the namespace name follows the clr-namespace: keyword
                    mpfNamespace = ns.Substring(pos+1);
                }

                // Example: element "MyTask" in "clr-namespace:My.Types" becomes "My.Types.MyTask".
                string typeName = string.Format("{0}.{1}", mpfNamespace, xmlElementName);
                
                // Type.GetType with a name that is not assembly-qualified only searches the
                // calling assembly and mscorlib, hence the scan below.
                t = Type.GetType(typeName);

                if (t == null)
                {
                    // try to look into other assemblies then
                    foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
                    {
                        // The first loaded assembly that defines the name wins, so a name defined
                        // twice resolves in load order.
                        t = a.GetType(typeName);
                        if (t != null)
                            break;
                    }
                }

                // only persistable types may be instantiated from XML
                if (t != null && !typeof(IXmlPersist).IsAssignableFrom(t))
                {
                    // Refusing other types keeps the XML from creating arbitrary classes through
                    // their constructors.
                    t = null;
                }

                if (t != null)
                {
                    var ctor = t.GetConstructor(new Type[] { });
                    if (ctor != null)
                    {
                        // The cast throws if the created type does not fit T.
                        o = (T)ctor.Invoke(new object[] { });
                        if (o != null && o is IXmlPersist)
                        {
                            (o as IXmlPersist).Load(navigator, persistenceContext);
                        }
                    }
                }
                else
                {
                    // Only a missing or refused type is logged; a missing constructor returns
                    // default(T) without any log.
                    Log.Error(string.Format("XmlPersist.LoadObject: Unable to instantiate type {0}", typeName), null, LogEventTypes.OtherEvent);
                }
            }

            return o;
        }


        /// <summary>
        /// Generic user type loader
        /// The object to load is expected to provide a zero-arg constructor
        /// </summary>
        public static object LoadObject(XPathNavigator navigator)
        {
            var nsMgr = GetNamespaceManager(navigator);

            // Add the MPF namespace declaration
            nsMgr.AddNamespace("al", Constants.XmlNamespace);
            
            var context = new XmlPersistenceContext(nsMgr);

            return LoadObject(navigator, context);
        }

        /// <summary>
        /// Generic user type loader
        /// The object to load is expected to provide a zero-arg constructor
        /// </summary>
        public static object LoadObject(XPathNavigator navigator, IXmlPersistenceContext persistenceContext)
        {
            // Stays null when no type can be created; unlike the generic overload, nothing is
            // logged here.
            object o = null;

            var xmlElementName = navigator.LocalName;

            // first see if we need to deal with standard types 
            // or we need to instantiate user types  
            switch (xmlElementName)
            {

                case XmlDefinition.Collection:
                    // a collection
                    o = LoadCollection(navigator, persistenceContext);
                    break;

                case XmlDefinition.Int:
                    // an integer
                    o = Int32.Parse(navigator.Value);
                    break;

                case XmlDefinition.Double:
                    // a double
                    o = Double.Parse(navigator.Value, CultureInfo.InvariantCulture);
                    break;

                case XmlDefinition.String:
                    // a string
                    o = navigator.Value;
                    break;

                default:

                    Type t = null;
                    // we should have the type namespace where the current class we're loading is defined
                    // build the actual class type
                    string ns = navigator.NamespaceURI;

                     // Consider al prefix by default
                    string mpfNamespace = Constants.Namespace;

                    string className = xmlElementName;

                    if (!String.IsNullOrEmpty(ns))
                    {
                        className = navigator.LocalName;

                        if (ns.Contains("clr-namespace:"))
                        {
                            int pos = ns.IndexOf(":");
                            
                            // the namespace name follows the clr-namespace: keyword
                            mpfNamespace = ns.Substring(pos+1);
                        }
                    }

                    string typeName = string.Format("{0}.{1}", mpfNamespace, className);
                    
                    // read litteral type: {namespace}.{classname}
                    t = Type.GetType(typeName);

                    if (t == null)
                    {
                        // try to look into other assemblies then
                        foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
                        {
                            t = a.GetType(typeName);
                            if (t != null)
                                break;
                        }
                    }

                    // only persistable types may be instantiated from XML
                    if (t != null && !typeof(IXmlPersist).IsAssignableFrom(t))
                    {
                        t = null;
                    }

                    if (t != null)
                    {
                        var ctor = t.GetConstructor(new Type[] { });
                        if (ctor != null)
                        {
                            o = ctor.Invoke(new object[] { });
                            if (o != null && o is IXmlPersist)
                            {
                                (o as IXmlPersist).Load(navigator, persistenceContext);
                            }
                        }
                    }
                    break;

            }

            return o;
        }

        /// <summary>
        /// load a collection
        /// </summary>
        public static IEnumerable LoadCollection(XPathNavigator navigator, IXmlPersistenceContext persistenceContext)
        {
            var list = new List<object>();

            // An empty collection element gives an empty list. The navigator is moved back to the
            // collection once its children are read.
            if (navigator.MoveToFirstChild())
            {
                // fill the list
                do
                {
                    // get current element
                    var xmlElementName = navigator.LocalName;
                    var value = navigator.Value;

                    switch (xmlElementName)
                    {
                        case XmlDefinition.Int:
                            // an integer
                            int i = Int32.Parse(value);
                            list.Add(i);
                            break;

                        case XmlDefinition.Double:
                            // a double
                            double d = Double.Parse(value, CultureInfo.InvariantCulture);
                            list.Add(d);
                            break;

                        case XmlDefinition.String:
                            // a string
                            list.Add(value);
                            break;

                        default:
                            // an object, possibly wrapped in a Value element
                            object o = null;
                            if (xmlElementName == XmlDefinition.Value)
                            {
                                if (navigator.MoveToChild(XPathNodeType.Element))
                                {
                                    o = LoadObject<object>(navigator, persistenceContext);
                                    navigator.MoveToParent();
                                }
                            }
                            else
                            {
                                o = LoadObject<object>(navigator, persistenceContext);
                            }
                            list.Add(o);
                            break;
                    }

                } while (navigator.MoveToNext());

                // back to the collection element
                navigator.MoveToParent();
            }

            return list;
        }
        #endregion



        #region save
        /// <summary>
        /// Generic user type saver
        /// </summary>
        public static void SaveObject(XmlWriter writer, object o, IXmlPersistenceContext persistenceContext)
        {
            // first see if we need to deal with standard types or we need to instantiate user types

            if (o is IXmlPersist)
            {
                // an object of persistable type
                // persitable types encapsulate their serialization code
                (o as IXmlPersist).Save(writer, persistenceContext);
            }
            else if (o is int)
            {
                // an integer
                int i = (int)o;
                // Int written with the current culture; a culture with a different digit form may
                // not parse back.
                writer.WriteElementString(XmlDefinition.Int, Constants.XmlNamespace, i.ToString());
            }
            else if (o is double)
            {
                // a double
                double d = (double)o;
                writer.WriteElementString(XmlDefinition.Double, Constants.XmlNamespace, d.ToString(CultureInfo.InvariantCulture));
            }
            else if (o is string)
            {
                // a string
                string s = (string)o;
                writer.WriteElementString(XmlDefinition.String, Constants.XmlNamespace, s);
            }
            else if (o is IEnumerable) // collection of things, hopefully all of the same type...
            {
                // Null or any other unlisted type writes nothing at all.
                SaveCollection(writer, o, persistenceContext);
            }

        }

        /// <summary>
        /// Save a collection
        /// </summary>
        public static void SaveCollection(XmlWriter writer, object o, IXmlPersistenceContext persistenceContext)
        {
            // it's a collection
            writer.WriteStartElement(XmlDefinition.Collection, Constants.XmlNamespace);        // spawn a new element

            // Throws if o is not IEnumerable, because the cast yields null.
            foreach (object o2 in (o as IEnumerable))
            {
                if (o2 is int)
                {
                    // an integer
                    int i = (int)o2;
                    writer.WriteElementString(XmlDefinition.Int, Constants.XmlNamespace, i.ToString());
                }
                else if (o2 is double)
                {
                    // a double
                    double d = (double)o2;
                    writer.WriteElementString(XmlDefinition.Double, Constants.XmlNamespace, d.ToString(CultureInfo.InvariantCulture));
                }
                else if (o2 is string)
                {
                    // a string
                    string s = (string)o2;
                    writer.WriteElementString(XmlDefinition.String, Constants.XmlNamespace, s);
                }
                else
                {
                    // Non-primitive items are wrapped in a Value element, so the reader sees
                    // "Value" as the child element name.
                    writer.WriteStartElement(XmlDefinition.Value, Constants.XmlNamespace);
                    SaveObject(writer, o2, persistenceContext);
                    writer.WriteEndElement();
                }
            }

            writer.WriteEndElement();
        }

        #endregion



        /// <summary>
        /// Copies the namespaces declared at the navigator's position, excluding the built-in xml
        /// prefix.
        /// </summary>
        public static XmlNamespaceManager GetNamespaceManager(XPathNavigator navigator)
        {
               // Construct the namespace
            XmlNamespaceManager nsMgr = new XmlNamespaceManager(navigator.NameTable);
            
            // register all namespaces
            IDictionary<string, string> NamespacesInScope = navigator.GetNamespacesInScope(XmlNamespaceScope.ExcludeXml);
            
            // Adding a prefix that is already present replaces its URI.
            foreach (string Prefix in NamespacesInScope.Keys)
                nsMgr.AddNamespace(Prefix, NamespacesInScope[Prefix]);
            
            return nsMgr;
        }
        
    } // class
} // ns
