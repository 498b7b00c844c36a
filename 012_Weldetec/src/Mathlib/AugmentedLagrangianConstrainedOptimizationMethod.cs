using System;
using System.Collections.Generic;
using System.Linq;
using Weldetec.MathInterface;

namespace Weldetec.Mathlib
{
    /// <summary>
    /// Algorithm based on the ideas described in Independent Research at CERN in 2004, here: https://doi.org/10.6069/JZMJ-R357
    /// The function is first minimized unconstrained, then normal Lagrange undetermined multipliers are applied, until
    /// the correct minimum is reached.
    /// </summary>
    public class AugmentedLagrangianConstrainedOptimizationMethod : IMinimizer
    {
        VectorFunction objectiveFunction;

        public AugmentedLagrangianConstrainedOptimizationMethod(Func<double[],double> unconstrainedFunction, IEnumerable<Func<double[],double>> constraints, double[] differentiationSteps)
        {
            UnconstrainedFunction = unconstrainedFunction;
            Constraints = constraints.ToArray();
            RelativeTolerance = 1.0E-6;
            DifferentiationSteps = differentiationSteps;
            MaxIterations = 20;
            AbsoluteTolerance = 0;
        }

        public Func<double[], double> UnconstrainedFunction
        {
            get;
            private set;
        }

        public Func<double[], double>[] Constraints
        {
            get;
            private set;
        }

        /// <summary>
        /// The penalty coefficients, gives as an array equal in size to the number of constraints, will be initialized to something sensible if not set.
        /// </summary>
        /// <value>The penalty coefficients.</value>
        public double[] PenaltyCoefficients
        {
            get;
            set;
        }

        public double RelativeTolerance
        {
            get;
            set;
        }

        public double AbsoluteTolerance
        {
            get;
            set;
        }

        public double[] DifferentiationSteps
        {
            get;
            private set;
        }

        public int NumberOfIterations
        {
            get;
            private set;
        }

        public int MaxIterations
        {
            get;
            set;
        }

        public Func<double[], double> ObjectiveFunction
        {
            get
            {
                return (p) => 
                {
                    return objectiveFunction.Invoke(p);
                };
                   
            }
        }


        /// <summary>
        /// Generalized entry point for incremental regression algorithm
        /// The values array initially provides the intial guess for the minimum - the rettult will be overwritten into the values array
        /// It also retns a result that is just an alias to the values array
        /// </summary>
        public double[] Minimize(double[] values)
        {
            DefaultMinimize(values);

            return values;
        }

        void DefaultMinimize(double[] values)
        {
            NumberOfIterations = 0;
            int nVars = values.Length;
            int nConstraints = Constraints.Length;

            if(PenaltyCoefficients == null)
            {
                // Default penalty scales with how badly the start point violates each constraint,
                // e.g. c = 0.02 gives 200. A constraint already met at the start gets the
                // coefficient of a unit violation, so it is never left without a penalty.
                PenaltyCoefficients = new double[nConstraints];
                for(int i=0; i<nConstraints; i++)
                {
                    double startViolation = Math.Abs(Constraints[i].Invoke(values));
                    PenaltyCoefficients[i] = 10000 * (startViolation > 0 ? startViolation : 1);
                }
            }
            else if(PenaltyCoefficients.Length != nConstraints)
            {
                throw new ArgumentException("The number of penalty coefficients must equal the number of constraints");
            }

            double[] lamda = new double[nConstraints];
            // Work on a copy so the growth by 1.5 per iteration never changes the caller's
            // PenaltyCoefficients.
            double[] pip = PenaltyCoefficients.ToArray();

            // The penalised objective is f(v) + sum of (0.5 * pip[i] * c_i(v)^2 + lamda[i] *
            // c_i(v)). It captures lamda and pip by reference, so updating them below changes what
            // the minimiser sees without rebuilding it.
            objectiveFunction = (v) =>
            {
                var funcValue = UnconstrainedFunction(v);
                for(int i=0; i<nConstraints; i++)
                {
                    var cons = Constraints[i].Invoke(v);
                    funcValue += 0.5 * pip[i] * cons * cons + lamda[i] * cons;
                }
                return funcValue;
            };

            double initialValue = UnconstrainedFunction.Invoke(values);
            // The inner gradient search runs with a looser tolerance, 100 times RelativeTolerance.
            double tol = RelativeTolerance * 100;

            ConjugateGradientMethod cgm = new ConjugateGradientMethod(nVars, objectiveFunction, tol, DifferentiationSteps);
            double fn = 0;

            double fn1 = 0;
            int iter = 0;
            int minIterations = 2;
            // At least three passes run (i = 0, 1, 2) even if MaxIterations is smaller, because
            // fn1 starts at zero and the first comparison is not meaningful.
            for(int i=0; i < MaxIterations || i <= minIterations; i++)
            {
                //Minimize the function, holding the Lagrangian fixed
                fn = cgm.FindMinimum(values);

                //Update the Lagrangian
                for(int j=0; j<nConstraints; j++)
                {
                    var cons = Constraints[j].Invoke(values);
                    // Multiplier update lamda += pip * c, then the penalty grows by half, e.g. 200
                    // becomes 300 then 450, which pushes later passes harder toward c = 0.
                    lamda[j] += pip[j] * cons;
                    pip[j] *= 1.5;
                }

                //Check the convergence
                //important that we do at-least two iterations
                if (Math.Abs(fn - fn1) > AbsoluteTolerance)
                {
                    iter++;
                    fn1 = fn;
                }
                else
                {
                    iter++;
                    break;
                }

            }

            NumberOfIterations = iter;
        }


    }
}
