using System.Threading.Tasks;

namespace OBBEBEX.Belvara.ValviVex.BladedProjectFile
{
    /// <summary>
    /// Base for work run on a thread-pool task.
    /// </summary>
    public abstract class Concurrent
    {
        /// <summary>
        /// This triggers the child class to run within its own thread.
        /// The child class should run directly upon call of this method.
        /// </summary>
        public Task Start() => Task.Run(Run);

        /// <summary>
        /// Run the loop that executes the main code in the
        /// instance of the class that has inherited this class.
        /// </summary>
        protected abstract void Run();
    }
}
