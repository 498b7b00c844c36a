using System.Runtime.Serialization;

namespace OBBEBEX.One.Compute.Core.FlowModel
{
    /// <summary>
    /// A base class for different types of application references;
    /// packaged or manually managed resources.
    /// </summary>
    [DataContract]
    public abstract class ApplicationReference
    {
        /// <summary>
        /// Constructor
        /// </summary>
        protected ApplicationReference()
        {
        }

    }
}
