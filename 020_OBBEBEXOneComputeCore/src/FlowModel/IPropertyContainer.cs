using System.Collections.Generic;

namespace OBBEBEX.One.Compute.Core.FlowModel
{
    /// <summary>
    /// Named string properties of a flow model object.
    /// </summary>
    public interface IPropertyContainer : IEnumerable<Property>
    {
        string this[string property] { get; set; }

        void Add(string propertyName, string propertyValue);

        bool TryGetValue(string propertyName, out string propertyValue);
    }
}
