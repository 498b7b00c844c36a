using System;
using System.Collections.ObjectModel;

namespace System.Data.Services.Common
{
    /// <summary>
    /// Names the properties that together form the key of an entity type, here the table
    /// partition and row keys. Stands in for the attribute of the old WCF Data Services client,
    /// which no package serves for this target.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false, Inherited = true)]
    public sealed class DataServiceKeyAttribute : Attribute
    {
        public DataServiceKeyAttribute(params string[] keyNames)
        {
            this.KeyNames = new ReadOnlyCollection<string>(keyNames);
        }

        public ReadOnlyCollection<string> KeyNames { get; }
    }
}
