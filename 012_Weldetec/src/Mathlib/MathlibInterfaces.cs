using System;
using System.Collections.Generic;
using Weldetec.Mathlib;
using Weldetec.MathInterface;
using Weldetec.Integrator;

namespace Weldetec.Mathlib
{
    /// <summary>
    /// Interface for classes that minimize a function of one variable.
    /// </summary>
    public interface IFunctionMinimization
    {
        #region Properties
        /// <summary>
        /// Specifies the desired accuracy in the minimization process.
        /// </summary>
        double Tolerance { get; set; }

        #endregion

        #region Methods

        /// <summary>
        ///	Finds a local minimum for the specified function using the 
        ///	golden search algorithm. The function must be continuous on the
        ///	interval from a to b and have only one local minimum in that
        ///	interval. The starting point x0 may be between a and be or
        ///	be may be outside the range argument.
        /// </summary>
        /// <param name="f">Function to minimize</param>
        /// <param name="a">Start of argument interval.</param>
        /// <param name="b">End of argument interval.</param>
        /// <param name="x0">Initial guess for </param>
        /// <param name="xmin">Argument for local minimum </param>
        /// <returns>True if success, false otherwise.</returns>
        double FindMinimum(Function f, double a, double b, double x0, out double xmin);

        #endregion
    }

    /// <summary>
    /// Interface for function minimizers that use the function's derivative.
    /// </summary>
    public interface IFunctionMinimizationWithDifferentiation
    {
        #region Properties
        /// <summary>
        /// Specifies the desired accuracy in the minimization process.
        /// </summary>
        double Tolerance { get; set; }

        #endregion

        #region Methods

        /// <summary>
        ///	Finds a local minimum for the specified function using the 
        ///	golden search algorithm. The function must be continuous on the
        ///	interval from a to b and have only one local minimum in that
        ///	interval. The starting point x0 may be between a and be or
        ///	be may be outside the range argument.
        /// </summary>
        /// <param name="f">Function to minimize</param>
        /// <param name="df">Derivative of function to minimize</param>
        /// <param name="a">Start of argument interval.</param>
        /// <param name="b">End of argument interval.</param>
        /// <param name="x0">Initial guess for </param>
        /// <param name="xmin">Argument for local minimum </param>
        /// <returns>True if success, false otherwise.</returns>
        double FindMinimum(Function f, Function df, double a, double b, double x0, out double xmin);

        #endregion
    }

    /// <summary>
    /// Interface of function minimizers for functions of multiple variables
    /// that use the gradient of the objective function.
    /// </summary>
    public interface IVectorFunctionOptimizationWithDifferentiation
    {
        /// <summary>
        /// Finds an optimal value that minimizes the objective function f.
        /// </summary>
        /// <param name="f">Objective function</param>
        /// <param name="position">Initial guess for position of optimum.</param>
        double FindMinimum(VectorFunction f, IDifferentiation diff, double[] position);
    }

    /// <summary>
    /// Interface for classes that wrap objective functions of multiple
    /// variables.
    /// </summary>
    public interface IMinimizer
    {
        /// <summary>
        /// Gets the function to be minimized.
        /// </summary>
        Func<double[], double> ObjectiveFunction { get; }

        /// <summary>
        /// Performs the minimization.
        /// </summary>
        /// <param name="initialValues"></param>
        /// <returns></returns>
        double[] Minimize(double[] initialValues);
    }

    /// <summary>
    /// Function values that include the value and the derivative values
    /// of a function.
    /// </summary>
    public struct FDf
    {
        /// <summary>
        /// Public field of the value of the function at x.
        /// </summary>
        public double F;

        /// <summary>
        /// Public field of the value of the derivative of the function
        /// at x.
        /// </summary>
        public double Df;
    }

    /// <summary>
    /// An interface for classes that approximate the derivative of
    /// a function at a given point.
    /// </summary>
    public interface IDifferentiation
    {
        /// <summary>
        /// Method for approximating the derivative of a function.
        /// </summary>
        /// <param name="x">point at which to compute the derivative</param>
        /// <returns>value of the derivative at the specified point</returns>
        double Df(double x);

        /// <summary>
        /// Gets or sets the value of the step size to be used in the
        /// derivative approximation.
        /// </summary>
        double StepSize { get; set; }

        /// <summary>
        /// Gets or sets the function for which the derivative should
        /// be calculated.
        /// </summary>
        Func<double, double> Func { get; set; }
    }

    /// <summary>
    /// An interface for classes that compute the gradient of a function
    /// of multiple variables.
    /// </summary>
    public interface IVectorDifferentiation
    {
        /// <summary>
        /// Gets or sets the function for which the gradient should
        /// be calculated.
        /// </summary>
        VectorFunction Func { get; set; }

        /// <summary>
        /// Computes the gradient of the function at x.
        /// </summary>
        /// <param name="x">point at which to compute the gradient</param>
        /// <param name="dfdx">vector that accepts the gradient</param>
        void Df(double[] x, double[] dfdx);
    }

    /// <summary>
    /// An interface for multi-dimensional numerical differentiation methods.
    /// </summary>
    public interface INumericalVectorDifferentiation : IVectorDifferentiation
    {
        /// <summary>
        /// One step size per component of x.
        /// </summary>
        double[] StepSizes { get; set; }
        /// <summary>
        /// The one-dimensional rule that is applied along each component.
        /// </summary>
        IDifferentiation DifferentiationMethod { get; set; }
    }

    /// <summary>
    /// Interface for one-dimensional root finder.
    /// </summary>
    public interface IRootFinder
	{
		/// <summary>
		/// Finds a root of the function f on the interval (x1,x2)
		/// </summary>
		/// <param name="f">function for which a root is required</param>
		/// <param name="x1">lowest bound of interval</param>
		/// <param name="x2">upper bound of interval</param>
		/// <param name="eps">required accuracy</param>
		/// <returns>a root of the one-dimensional function f</returns>
		double FindRoot(Func<double, double> f, double x1, double x2, double eps);
	}

    /// <summary>
    /// Interface for one-dimensional root finders using gradients.
    /// </summary>
    public interface IDiffRootFinder
    {
        /// <summary>
        /// Find a root of the function f on the interval (x1,x2) using the 
        /// gradient df.
        /// </summary>
        /// <param name="fDf"></param>
        /// <param name="x1"></param>
        /// <param name="x2"></param>
        /// <param name="eps"></param>
        /// <returns></returns>
        double FindRoot(Func<double, FDf> fDf, double x1, double x2, double eps);

        /// <summary>
        /// Find a root of the function f on the interval (x1,x2) using the 
        /// gradient df.
        /// </summary>
        /// <param name="f"></param>
        /// <param name="df"></param>
        /// <param name="x1"></param>
        /// <param name="x2"></param>
        /// <param name="eps"></param>
        /// <returns></returns>
        double FindRoot(Func<double, double> f, Func<double, double> df, double x1, double x2, double eps);
    }

    /// <summary>
    /// Interface for objects that open streams on files.
    /// </summary>
    public interface IFileStreamProvider
    {
        /// <summary>
        /// Opens a file for reading.
        /// </summary>
        /// <param name="path"></param>
        /// <returns></returns>
        System.IO.Stream OpenReadableFile(string path);

        /// <summary>
        /// Opens a file for writing.
        /// </summary>
        /// <param name="path"></param>
        /// <param name="replaceIfNotExists"></param>
        /// <returns></returns>
        System.IO.Stream OpenWritableFile(string path, bool replaceIfNotExists = true);
    }


}

namespace Weldetec.Mathlib
{
    #region ODE interfaces and related objects

    /// <summary>
    /// Signature for a procedure that can compute 
    /// a set of variables, using a bound instance of
    /// IODEIntegrationContext.
    /// </summary>
    /// <param name="x"></param>
    /// <param name="context"></param>
    public delegate void ContextComputation( double x, IODEIntegrationContext context );

    /// <summary>
    /// Interface for classes that contain the
    /// necessary input variables for the evaluation of parameter
    /// equations, a set of parameters, and the computed values the equation
    /// give for the current values of the input variables.
    /// </summary>
    /// <remarks>
    /// Context objects objects must solve two problems; they
    /// must provide a standard interface for the exchange
    /// of ODE input and output variables with the rest of
    /// the system, and they much provide a standard interface
    /// between an ODEIntegrator that expects arrays of doubles
    /// and the variables in the state of a Task.
    /// This interface is further implemented by classes that specify
    /// to what kind of equation they apply. The context is a 
    /// source of values substituted for variables within the
    /// equations, which serve as a mechanism for injecting situation
    /// dependent quantities into the place where they are needed by
    /// the evaluation of the parameter equations.
    /// </remarks>
    public interface IODEIntegrationContext
    {
        /// <summary>
        /// Called to bind external already mapped variable objects to
        /// external symbols that are part of the model. This operation
        /// results in the creation of the IODE variable arrays
        /// </summary>
        /// <param name="taskMap"></param>
        void BindVariables( ITaskMap taskMap );

        /// <summary>
        /// Checker property for whether BindVariables has
        /// been called.
        /// </summary>
        bool DataIsBound
        {
            get;
        }

        /// <summary>
        /// Binds the current values of the ODE input variables.
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        void BindInput( double x, double[] y );

        /// <summary>
        /// Binds calculated derivatives
        /// </summary>
        /// <param name="dydx"></param>
        /// <param name="integratedFlags">Flags that specify whether derivative
        /// is ODE derivative(integrated) or continuous-state derivative(t)</param>
        void BindDerivatives( double[] dydx, bool[] integratedFlags );


        /// <summary>
        /// Forgets the bound I/O.
        /// </summary>
        void UnbindData();

        /// <summary>
        /// Called to set context parameters that may exist in
        /// the environment, and that may model data in a wiring
        /// from some other context.
        /// </summary>
        /// <param name="parameters">The input data bundle</param>
        void BindParameters( ITaskData parameters );

        /// <summary>
        /// The value of the independent variable.
        /// </summary>
        double x { get; }

        /// <summary>
        /// The input data.
        /// </summary>
        double[] y { get; }

        /// <summary>
        /// Last calculated derivative
        /// </summary>
        double[] dydx { get; }
    }

    /// <summary>
    /// Objects that supply values to be integrated by an ODE
    /// algorithm. The intent is that an integrator object will see these objects as
    /// a simple association from an independent variable to a dependent variable,
    /// just as with any other MapObject.
    /// </summary>
    public interface IODESolver
	{
        /// <summary>
        /// Integrates from x1 to x2 starting at ystart. Each accepted point is recorded in
        /// resultset.
        /// </summary>
        void Solve( IStepComputation stepComputationProvider, IResultset resultset, double x1, double x2, double[] ystart );
        IntegrationSettings Settings { get; set; }
	}

    #endregion

    #region Sampler Interfaces
    /// <summary>
    /// Interface for samplers of random variables.
    /// </summary>
    public interface IRandom
    {

        /// <summary>
        /// Returns a single draw from a random variable.
        /// </summary>
        /// <returns></returns>
        double DrawOne();

        /// <summary>
        /// Returns many draws from a random variable.
        /// </summary>
        /// <param name="n"></param>
        /// <returns></returns>
        double[] DrawMany( int n );
    }

    /// <summary>
    /// Interface for generic samplers.
    /// </summary>
    public interface ISampler
    {
        /// <summary>
        /// Prepares the sampler to begin sampling.
        /// </summary>
        void BeginSampling();

        /// <summary>
        /// Samples the next value.
        /// </summary>
        /// <returns></returns>
        double NextSample();

        /// <summary>
        /// Samples 'n' values.
        /// </summary>
        /// <param name="n"></param>
        /// <returns></returns>
        double[] NextSamples( int n );

        /// <summary>
        /// True while sampling is being done.
        /// </summary>
        bool More { get; }
    }

    /// <summary>
    /// Generic interface for a sampler.
    /// </summary>
    public interface ISampler<T>
    {
        /// <summary>
        /// Initializes variables used for sampling. Must be called
        /// before taking any samples.
        /// </summary>
        void BeginSampling();

        /// <summary>
        /// Takes the next sample. 
        /// </summary>
        /// <remarks>
        /// BeginSampling() should have been called beforehand.
        /// </remarks>
        /// <returns></returns>
        T NextSample();

        /// <summary>
        /// Takes a sample of size N.
        /// </summary>
        /// <param name="n">Number of samples to take</param>
        /// <returns></returns>
        T[] NextSamples( int n );

        /// <summary>
        /// True while more samples left to take.
        /// </summary>
        bool More { get; }
    }

    #endregion

    #region Output processing
    /// <summary>
    /// Objects that specify how to fill an aggregate result
    /// container with the results of a performance.
    /// </summary>
    public interface IResultAggregate<KeyType, ValueType>
    {
        /// <summary>
        /// Adds a value to a result collection associated with
        /// a key.
        /// </summary>
        /// <param name="key"></param>
        /// <param name="value"></param>
        void Add( KeyType key, ValueType value );

        /// <summary>
        ///  Gets the collection of keys for which values are available.
        /// </summary>
        IList<KeyType> Keys
        {
            get;
        }

        /// <summary>
        /// Gets the collection of values for which keys are available.
        /// </summary>
        IList<ValueType> Values
		{
			get;
		}
    }

    /// <summary>
    /// Container for ODE results.
    /// </summary>
    public interface IResultset
    {
        /// <summary>
        /// Adds a resultant array to the resultset.
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        void AddData(double x, double[] y);

        /// <summary>
        /// The number of results held by this container.
        /// </summary>
        int Length{ get; }

        /// <summary>
        /// Port dimension of the data in this container.
        /// </summary>
        int Dimension { get; }

        /// <summary>
        /// Values of the independent variables associated with
        /// data blocks in this container.
        /// </summary>
        double[] x { get; }

        /// <summary>
        /// Port valued ODE results.
        /// </summary>
        double[][] y { get; }

        /// <summary>
        /// Relationship of each column to a variable.
        /// </summary>
        List<VariableBinding> VariableBindings { get; set; }

        /// <summary>
        /// Writes the data in the dataset to a stream, with newline
        /// delimited table of columns.
        /// </summary>
        /// <param name="writer"></param>
        void Write(System.IO.TextWriter writer);

        /// <summary>
        /// dy is the output interval in the column given by indexColumn, either linear or
        /// logarithmic.
        /// </summary>
        void Write( System.IO.TextWriter writer, double dy, int indexColumn, bool logarithmicInterval );
    }

    /// <summary>
    /// Interface for a container that holds groups of parameters,
    /// where each parameter set is associated with a collection
    /// of values. Such containers can be used to accumulate
    /// process products during Parameter Variation Operations.
    /// </summary>
    /// <typeparam name="T"></typeparam>
    public interface IParametricResultset<T>
    {
        /// <summary>
        /// Adds a data object to the dataset, associated with
        /// a constant point in the setting space.
        /// </summary>
        /// <param name="p"></param>
        /// <param name="data"></param>
        void AddData( double[] p, T data );

        /// <summary>
        /// Returns the number of data items in the collection.
        /// </summary>
        int Length { get; }

        /// <summary>
        /// Returns the jagged array of independent parameters.
        /// </summary>
        double[][] Parameters { get; }

        /// <summary>
        /// Returns the one dimensional array of Data items.
        /// </summary>
        T[] Data { get; }
    }

    #endregion

    #region Processes and Data
    /// <summary>
    /// The data collected during a real-time or off-line execution.
    /// </summary>
    public interface IDataCollection
    {
        /// <summary>
        /// The data items that form the data collection.
        /// </summary>
        Dictionary<string, ITaskData> Items
        {
            get;
        }


        /// <summary>
        /// Checks whether the data collection contains a given move data item.
        /// </summary>
        /// <param name="dataItemName">The name of the collected item to look for.</param>
        /// <returns></returns>
        bool HasData( string dataItemName );

        /// <summary>
        /// Gets or sets a data item in the data collection.
        /// </summary>
        /// <param name="dataItemName"></param>
        /// <value></value>
        /// <returns></returns>
        ITaskData this[ string dataItemName ] { get; set; }

        /// <summary>
        /// Gets the value of a variable within a collected move indexed block..
        /// </summary>
        /// <param name="dataItemName"></param>
        /// <param name="objectName"></param>
        /// <returns></returns>
        object this[ string dataItemName,  string objectName ] { get; set; }
    }

    /// <summary>
    /// A named set of variable values.
    /// </summary>
    public interface ITaskData : System.Collections.IEnumerable
    {
        /// <summary>
        /// Gets or sets the value of a variable.
        /// </summary>
        /// <param name="varName"></param>
        /// <returns></returns>
        object this[ string varName ] { get; set; }

        /// <summary>
        /// Checks whether a variable is present.
        /// </summary>
        /// <param name="varName"></param>
        /// <returns></returns>
        bool HasVariable( string varName );

        /// <summary>
        /// The variables, indexed by name.
        /// </summary>
        Dictionary<string, object> Variables { get; }
    }

    /// <summary>
    /// A named set of typed variable values.
    /// </summary>
    /// <typeparam name="T"></typeparam>
    public interface ITaskData<T> : IEnumerable<T>
    {
        /// <summary>
        /// Gets or sets the value of a variable.
        /// </summary>
        /// <param name="varName"></param>
        /// <returns></returns>
        T this[ string varName ] { get; set; }

        /// <summary>
        /// Checks whether a variable is present.
        /// </summary>
        /// <param name="varName"></param>
        /// <returns></returns>
        bool HasVariable( string varName );

        /// <summary>
        /// The variables, indexed by name.
        /// </summary>
        Dictionary<string, T> Variables { get; }
    }

    /// <summary>
    /// Maps variables to their bindings.
    /// </summary>
    public interface ITaskMap
    {
        /// <summary>
        /// The variable bindings of the map.
        /// </summary>
        List<VariableBinding> VariableBindings { get; }

        /// <summary>
        /// Checks whether a variable is mapped.
        /// </summary>
        /// <param name="varId"></param>
        /// <returns></returns>
        bool HasVariable( string varId );

        /// <summary>
        /// Gets the index of a mapped variable.
        /// </summary>
        /// <param name="varId"></param>
        /// <returns></returns>
        int IndexForVariable( string varId );

        /// <summary>
        /// Gets a variable binding by index.
        /// </summary>
        /// <param name="varIndex"></param>
        /// <returns></returns>
        VariableBinding this[ int varIndex ] { get; }

        /// <summary>
        /// Gets a variable binding by id.
        /// </summary>
        /// <param name="varId"></param>
        /// <returns></returns>
        VariableBinding this[ string varId ] { get; }

        /// <summary>
        /// Adds a variable binding to the map.
        /// </summary>
        /// <param name="varBinding"></param>
        void AddVariableBinding( VariableBinding varBinding );

        /// <summary>
        /// Binds the mapped variables.
        /// </summary>
        void Bind();
    }
    #endregion

    /// <summary>
    /// Holds the equations behind a context. MapVariables and BindVariables come before Initialize,
    /// then PreStep, DyDx or ComputeValues, and PostStep each step.
    /// </summary>
    public interface IEquationSet
    {
        /// <summary>
        /// The name of the equation set
        /// </summary>
        string Name
        {
            get;
        }

        /// <summary>
        /// Binds external variables within a context.
        /// </summary>
        /// <param name="context"></param>
        void MapVariables( IODEIntegrationContext context, ITaskMap taskMap );

        /// <summary>
        /// Binds an ODE Input
        /// </summary>
        /// <param name="context"></param>
        /// <param name="taskMap"></param>
        void BindVariables( IODEIntegrationContext context, ITaskMap taskMap );

        /// <summary>
        /// Gets an enumeration of the needed variables
        /// </summary>
        void ListNeededVariables( List<string> neededVariableIds );

        /// <summary>
        /// Not needed, but part of the idea of what a parameter
        /// equation is. Perhaps can use to bind external symbols.
        /// </summary>
        /// <param name="context"></param>
        /// <param name="taskInput"></param>
        /// <param name="parameters"></param>
        bool Initialize( IODEIntegrationContext context, ITaskData parameters,  ITaskData taskInput );

        /// <summary>
        /// Not needed, but part of the idea of what a parameter
        /// equation is. Perhaps used to do any pre-integration activities.
        /// </summary>
        /// <param name="context"></param>
        bool PreStep( IODEIntegrationContext context );

        /// <summary>
        /// Calculate the sources for ODE integration,
        /// </summary>
        /// <param name="context"></param>
        /// <param name="dydx"></param>
        /// <param name="completed"></param>
        void DyDx( IODEIntegrationContext context, ref double[] dydx, ref bool[] completed );

        /// <summary>
        /// Calculate the variables to be passed as input to the ODE.
        /// </summary>
        /// <param name="context"></param>
        /// <param name="yOut"></param>
        /// <param name="integrated"></param>
        /// <param name="completed"></param>
        void ComputeValues( IODEIntegrationContext context, ref double[] yOut, bool[] integrated, ref bool[] completed );

        /// <summary>
        /// Not needed, but part of the idea of what a parameter equation as. 
        /// to be used for post-integration clean-up
        /// </summary>
        bool PostStep( IODEIntegrationContext context );
    }
}
