/*
 * Read-only name/value pair yielded when a PropertyContainer is enumerated; only this assembly
 * constructs it.
 */
namespace OBBEBEX.One.Compute.Core.FlowModel
{
    public class Property
    {
        internal Property(string name, string value)
        {
            Name = name;
            Value = value;
        }

        public string Name { get; }

        public string Value { get; }
    }
}
