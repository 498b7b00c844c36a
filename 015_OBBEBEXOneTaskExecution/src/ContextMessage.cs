/*
 * Carries an execution context across a data-contract boundary as an XML element plus the type's
 * full name. Before serialization the live object is converted to XML with XmlSerializer. On the
 * receiving side nothing is rebuilt until Content or Context is first read. That read resolves the
 * type among loaded assemblies, deserializes the object and hands it the message's Job, then
 * caches it so the XML is not read again.
 */
using System;
using System.IO;
using System.Runtime.Serialization;
using System.Xml;
using System.Xml.Serialization;
using Weldetec.TaskExecution;
using OBBEBEX.One.TaskExecution.ExecutionModel;

namespace OBBEBEX.One.TaskExecution
{
    [DataContract]
    internal class ContextMessage
    {
        private object _context;
        /// <summary>
        /// Filled only during serialization; TypeId records which type the receiver must
        /// deserialize this element into.
        /// </summary>
        [DataMember]
        XmlElement ContextElement;
        [DataMember]
        string TypeId;
        
        internal ContextMessage(IExecutionContext context, TaskExecutionJob job)
        {
            _context = context;
            ContextElement = null;
            Job = job;
        }

        internal ContextMessage(object context, TaskExecutionJob job)
        {
            _context = context;
            ContextElement = null;
            Job = job;
        }

        public object Content
        {
            get
            {
                if (_context == null)
                    _DeserializeContext();

                return _context;
            }
            set
            {
                _context = value;
            }
        }



        /// <summary>
        /// Returns null when the stored object does not implement IExecutionContext, even though
        /// Content still holds it.
        /// </summary>
        public IExecutionContext Context
        {
            get
            {
                if (_context == null)
                    _DeserializeContext();

                return _context as IExecutionContext;
            }
            internal set
            {
                _context = value;
            }
        }

        /// <summary>
        /// Job is not a data member, so the data-contract serializer does not carry it; a rebuilt
        /// context receives whatever Job holds at its first read.
        /// </summary>
        public TaskExecutionJob Job { get; internal set; }

        [OnSerializing]
        void OnSerializing(StreamingContext streamingContext)
        {
            if (_context != null)
            {
                // FullName carries no assembly name, which is why _GetContextType falls back to
                // scanning loaded assemblies.
                TypeId = _context.GetType().FullName;
                Stream s = new MemoryStream();
                XmlSerializer sx = new XmlSerializer(_context.GetType());
                sx.Serialize(s, _context);
                s.Seek(0, SeekOrigin.Begin);
                XmlDocument document = new XmlDocument();
                document.Load(s);
                s.Close();
                ContextElement = document.DocumentElement;
            }
        }

        [OnDeserialized]
        void OnDeserialized(StreamingContext streamingContext)
        {
        }


        void _DeserializeContext()
        {
            if (ContextElement != null)
            {
                var type = _GetContextType();
                // An unresolvable type leaves _context null, so every later read tries again and
                // yields null.
                if (type != null)
                {
                    Stream s = new MemoryStream();
                    XmlWriter w = XmlWriter.Create(s);
                    ContextElement.WriteTo(w);
                    w.Close();
                    s.Seek(0, SeekOrigin.Begin);
                    XmlSerializer sEx = new XmlSerializer(type);
                    _context = sEx.Deserialize(s);
                    s.Close();
                    if (_context != null)
                    {
                        // Job-aware contexts get the message's Job back, since the Job property of
                        // the job contexts in this code is XML-ignored and comes back empty.
                        if (_context is IJobExecutionContext)
                            ((IJobExecutionContext)_context).Job = this.Job;
                        else if (_context is IExecutableJobContext)
                            ((IExecutableJobContext)_context).Job = this.Job;
                    }
                }
            }
        }

        Type _GetContextType()
        {
            Type contextType = null;
            if (!String.IsNullOrEmpty(TypeId))
            {
                // With a bare full name, Type.GetType only searches the calling assembly and the
                // core library; otherwise the first loaded assembly defining that name wins.
                contextType = Type.GetType(TypeId);
                if (contextType == null)
                {
                    var files = AppDomain.CurrentDomain.GetAssemblies();
                    foreach (var f in files)
                    {
                        contextType = f.GetType(TypeId);
                        if (contextType != null)
                            break;
                    }
                }
            }
            return contextType;
        }
    }
}
