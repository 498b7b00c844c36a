using System;

namespace Weldetec.Mathlib
{
    /// <summary>
    /// Class that stores defining information for a particular result variable in
    /// an ODE integration.
    /// </summary>
    public class VariableBinding
    {
        /// <summary>
        /// -1 means not yet bound to a position in the solution vector.
        /// </summary>
        int _varIndex;  ///< Index of the variable in the solution vector.
        /// <summary> User defined id for the variable</summary>
        public string VariableId;
        /// <summary>
        /// Constructor sets name of variable.
        /// </summary>
        /// <param name="varId">User defined id for the variable</param>
        public VariableBinding(string varId)
        {
            VariableId = varId;
            _varIndex = -1;
        }
        /// <summary>
        /// Access to solution vector index of the variable. Is
        /// -1 at binding initialization.
        /// </summary>
        public int VarIndex { get { return _varIndex; } internal set { _varIndex = value; } }
    }
}
