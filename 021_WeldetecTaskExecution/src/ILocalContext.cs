/*
 * Variable store contract with a presence check, get and set by name, plus an executing flag that
 * can be read and set.
 */
namespace Weldetec.TaskExecution
{
    public interface ILocalContext
    {
        bool HasLocalVariable(string varName);
        object GetLocalVar(string varName);
        void SetLocalVar(string varName, object value);

        bool IsExecuting 
        {
            get;
            set;
        }
    }
}
