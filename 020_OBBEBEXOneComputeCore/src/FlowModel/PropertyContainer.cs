/*
 * Gives a string-only view over a JToken dictionary, in practice a FlowModelObject's JObject. It
 * wraps the dictionary without copying it, so every read and write goes straight to the underlying
 * bag. Strings are stored as JSON string tokens. Reads convert tokens back with ToString, so
 * nested objects or arrays come back as JSON text.
 */
using Newtonsoft.Json.Linq;
using System.Collections;
using System.Collections.Generic;

namespace OBBEBEX.One.Compute.Core.FlowModel
{
    internal class PropertyContainer : IPropertyContainer
    {
        private readonly IDictionary<string, JToken> properties;

        internal PropertyContainer(IDictionary<string, JToken> propertyBag)
        {
            properties = propertyBag;
        }

        public string this[string property]
        {
            get
            {
                if (!properties.ContainsKey(property))
                    return null;
                // A missing key yields null instead of throwing.
                return properties[property].ToString();
            }
            // The setter overwrites any existing value, while Add below goes through the
            // dictionary's Add, which rejects a name that is already present.
            set => properties[property] = value;
        }

        public IEnumerator<Property> GetEnumerator()
        {
            return new PropertyEnumerator(this.properties);
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return this.GetEnumerator();
        }

        public void Add(string propertyName, string propertyValue)
        {
            // The explicit cast turns the string into a JSON string token.
            this.properties.Add(propertyName, (JToken)propertyValue);
        }

        public bool TryGetValue(string propertyName, out string propertyValue)
        {
            if (this.properties.TryGetValue(propertyName, out JToken jPropertyValue))
            {
                propertyValue = jPropertyValue.ToString();
                return true;
            }

            propertyValue = null;
            return false;
        }

        private class PropertyEnumerator : IEnumerator<Property>
        {
            private readonly IEnumerator<KeyValuePair<string, JToken>> enumerator;
            internal PropertyEnumerator(IDictionary<string, JToken> properties)
            {
                this.enumerator = properties.GetEnumerator();
            }

            /// <summary>
            /// A new Property is built on each access, so it reflects the entry at the enumerator's
            /// current position.
            /// </summary>
            public Property Current => new Property(this.enumerator.Current.Key, this.enumerator.Current.Value?.ToString());

            object IEnumerator.Current => this.Current;

            public bool MoveNext()
            {
                return this.enumerator.MoveNext();
            }

            public void Reset()
            {
                this.enumerator.Reset();
            }

            public void Dispose()
            {
                this.enumerator.Dispose();
            }
        }
    }
}
