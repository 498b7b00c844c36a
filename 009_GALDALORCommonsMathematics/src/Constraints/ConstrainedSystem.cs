/*
 * Defines a constrained system as a set of parts, each with a variable count and a global offset,
 * plus constraints matched one-to-one with an int array. ConstrainedSystem checks these counts
 * once at construction. On each Update it hands the same configuration array first to every part
 * and then to every constraint, and keeps it as Configuration. Parts and constraints expose a
 * FunctionValue set during their own Update, so it is only current after an Update call.
 */
using System;
using System.Linq;
using System.Collections.Generic;
namespace GALDALOR.Commons.Mathematics.Constraints
{
    public interface IConstrainedSystemPart
    {
        int NumberOfVariables { get; }
        int GlobalVariableOffset { get; set; }

        void Update(double[] configuration);

        double FunctionValue { get; }

        double Gradient( int i );
    }

    public interface IConstrainedSystem
    {
        IConstrainedSystemPart[] Parts { get; }
        IConstraint[] Constraints { get; }
        int[] ConstraintVariables { get; }
        double[] Configuration { get; }

        void Update(double[] configuration);
        double FunctionValue { get; }
    }

    public class ConstrainedSystem : IConstrainedSystem
    {
        readonly int numberOfConstraints;
        /// <summary>
        /// Rejects an empty constraint list, any list with at least six constraints per part (two
        /// parts allow at most eleven, and zero parts reject every list), and a constraintVariables
        /// array whose length differs from the constraint count. The parts sequence is copied into
        /// an array once, while the two arrays are kept by reference.
        /// </summary>
        public ConstrainedSystem(IEnumerable<IConstrainedSystemPart> parts, IConstraint[] constraints, int[] constraintVariables)
        {
            Parts = parts.ToArray();
            Constraints = constraints;
            numberOfConstraints = Constraints.Length;
            if (numberOfConstraints == 0)
                throw new ArgumentException("The number of constraints must be non-zero");
            if (numberOfConstraints >= Parts.Length * 6)
                throw new ArgumentException("The system is overconstrained");
            ConstraintVariables = constraintVariables;
            if (constraintVariables.Length != numberOfConstraints)
                throw new ArgumentException("Number of constraint variables must be equal to the number of constraints");
        }

        public IConstrainedSystemPart[] Parts { get; private set; }
        public IConstraint[] Constraints { get; private set; }
        public int[] ConstraintVariables { get; private set; }
        public double[] Configuration { get; private set; }

        public void Update(double[] configuration)
        {
            // Stores the caller's array itself, so later writes to it are seen through
            // Configuration; the property is null until the first Update.
            Configuration = configuration;

            foreach (var part in Parts)
            {
                part.Update(configuration);
            }

            foreach (var constraint in Constraints)
            {
                constraint.Update(configuration);
            }
        }

        public double FunctionValue
        {
            get { throw new NotImplementedException(); }
        }
    }

    public interface IConstraint
    {
        IConstrainedSystem ConstrainedSystem { get; set; }
        void Update(double[] configuration);

        double FunctionValue { get; }
    }

    public abstract class ConstraintBase: IConstraint
    {
        public abstract void Update(double[] configuration);

        public IConstrainedSystem ConstrainedSystem { get; set; }

        public double FunctionValue { get; protected set; }
    }

    public class ConstrainedSystemSolver
    {
        public bool FindEquilibrium(IConstrainedSystem system)
        {
            return false;
        }
    }
}
