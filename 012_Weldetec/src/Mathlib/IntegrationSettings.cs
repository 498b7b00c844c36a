using Weldetec.Framework;

namespace Weldetec.Mathlib
{
    /// <summary>
    /// Defines parameters and statistics for an ordinary differential equation
    /// using pointwise integration in Runge Kutta method, e.g. step size control,
    /// desired accuracy, step size limitations, and diagnostic number of steps accepted <c>nok</c> and 
    /// and steps rejected <c>nbad</c>
    /// </summary>
    public class IntegrationSettings
    {
        double _hTrial;         ///<summary> trial size of step </summary>
        /// <summary>
        /// Tells an explicit step apart from the default derived from the interval.
        /// </summary>
        bool _hTrialSet;        ///< Was hTrial set explicitly?
        double _eps;            ///<summary> Desired accuracy </summary>
        double _hMin;           ///<summary> Minmum allowed stepsize. Default is zero </summary>
        double _x1;             ///<summary> Beginning of bracket interval (used in some routines)</summary>
        double _x2;             ///<summary> End of bracket interval (used in some routines)</summary>
        int _nMaxSteps;         ///<summary> Maximum number of stepsin bracket interval (used in some routines</summary>
        IntegrationMethod _method;   ///<summary> Integration method to use</summary>

        /// <summary>
        /// Public fields so the solver can fill them through out parameters.
        /// </summary>
        public int nok;         ///<summary> Number of good (accurate) steps taken </summary>
        public int nbad;        ///<summary> Number of steps which were not accurate enough</summary>

        /// <summary>
        /// Ctor
        /// </summary>
        /// <param name="maxNumberOfSteps">Maximum number of steps to allow algorithm to take</param>
        /// <param name="accuracy">Desired accuracy</param>
        internal IntegrationSettings(int maxNumberOfSteps, double accuracy)
        {
            _eps = accuracy;
            _nMaxSteps = maxNumberOfSteps;
            // A zero hMin means only an exactly zero next step stops the solver for being too
            // small.
            _hTrial = 0.0;
            _hMin = 0.0;
            nok = nbad = 0;
            _hTrialSet = false;
            // With x1 = x2 and no explicit step, hTrial is 0.
            _x2 = _x1 = 0.0;
            _method = IntegrationMethod.AdaptiveRungeKutta;
        }

        /// <summary>
        /// Access to end bracket of interval <c>(x1,x2)</c>
        /// </summary>
        public double x2 { get { return _x2; }  set { _x2 = value; } }
        /// <summary>
        /// Access to start bracket of interval <c>(x1,x2)</c>
        /// </summary>
        public double x1 { get { return _x1; } set { _x1 = value; } }
        /// <summary>
        /// Access to maximum number of steps to take for an integration
        /// </summary>
        public int nMaxStep { get { return _nMaxSteps; } set { _nMaxSteps = value; } }
        /// <summary>
        /// Access to the trial size of integration step.
        /// </summary>
        public double hTrial { get { if(!_hTrialSet) return (_x2-_x1)/_nMaxSteps; return _hTrial; } set { _hTrial = value; _hTrialSet = true; } }
        /// <summary>
        /// Access to the minimum allowed integration step size.
        /// </summary>
        public double hMin { get { return _hMin; } set { _hMin = value; } }
        /// <summary>
        /// Access to the desired integration accuracy.
        /// </summary>
        public double eps { get { return _eps; } set { _eps = value; } }
        /// <summary>
        /// Access to the integration method
        /// </summary>
        public IntegrationMethod Method { get { return _method; } set { _method = value; } }

    }
}
