/*
 * Stores a byte array in persisted XML as consecutive base64 B elements of up to 30000 bytes each.
 * On load it joins the text of the B children in document order and decodes it back into one
 * array.
 */
using System;
using System.Xml;
using System.Xml.Serialization;
using System.Xml.XPath;
using System.Text;

namespace Weldetec.TaskExecution
{
	/// <summary>
	/// A binary large object that can be embedded in a persisted element.
	/// </summary>
	/// <remarks>The content is written as a sequence of base64 encoded blocks.</remarks>
	public class Blob : PersistentItem
	{
		public Blob()
		{
		}

		public Blob( byte[] content )
		{
			_byteArray = content;
		}

		byte[] _byteArray;
		public byte[] ByteArray 
		{ 
			get { return _byteArray; } 
			set { _byteArray = value; } 
		}

		const int BlockSize = 30000;

		protected override void SaveContent( XmlWriter writer, IXmlPersistenceContext persistenceContext )
		{
			base.SaveContent(writer, persistenceContext);
			// One block more than the number of whole blocks is written. For 65000 bytes that
			// gives 3 blocks of 30000, 30000 and 5000 bytes; exactly 60000 bytes also gives 3
			// blocks, the last of them empty.
			var blockIteratorSize = _byteArray.Length/BlockSize + 1;
			for( var i = 0; i < blockIteratorSize; i++ )
			{
				writer.WriteStartElement("B", XmlNamespace);
				var index = i*BlockSize;
				var count = ((i + 1)*BlockSize) < _byteArray.Length ? BlockSize : _byteArray.Length - index;
				writer.WriteBase64(_byteArray, index, count);
				writer.WriteEndElement();
			}
		}

		protected override void LoadContent( XPathNavigator itemNode, IXmlPersistenceContext persistenceContext )
		{
			base.LoadContent(itemNode, persistenceContext);
			var mgr = persistenceContext.NamespaceManager;
			var nodes = itemNode.Select("al:B", mgr);
			// When there is no B child, the array keeps whatever value it had before loading.
			if( nodes.Count > 0 )
			{
				var sb = new StringBuilder(nodes.Count * BlockSize);
				foreach( var node in nodes )
				{
					var n = node as XPathNavigator;
					sb.Append(n.Value);
				}
				_byteArray = Convert.FromBase64String(sb.ToString());
			}
		}
	}
}
