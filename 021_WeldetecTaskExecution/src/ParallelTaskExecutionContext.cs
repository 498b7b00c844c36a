/*
 * An execution context that spawns child contexts, each linked to the context it came from and
 * sharing the top-most root. Reads check local variables first, then walk outward through nested
 * BasicTaskExecutionContext instances. Writes update the innermost context that already defines
 * the name, or else create a local. Child contexts are registered under a key in a dictionary
 * locked with Monitor, and FindTaskExecutionContext searches that tree depth-first.
 */
namespace Weldetec.TaskExecution
{
  using System;
  using System.Collections.Generic;
  using System.Threading;
  using System.Xml.Serialization;

  public class ParallelTaskExecutionContext : BasicTaskExecutionContext, ITaskContextDerivation
  {
    /// <summary>
    /// Set only by the protected constructor. It stays null for contexts made with the public
    /// constructor, which makes Fork throw.
    /// </summary>
    [NonSerialized] [XmlIgnore] private IExecutionContext _nestedContext;
    [NonSerialized] [XmlIgnore] private IExecutionContext _rootContext;

    [NonSerialized] [XmlIgnore] private Dictionary<object, IExecutionContext> _derivedContexts;

    public ParallelTaskExecutionContext()
    {
      _derivedContexts = new Dictionary<object, IExecutionContext>();
    }

    protected ParallelTaskExecutionContext(IExecutionContext nestedContext)
    {
      _derivedContexts = new Dictionary<object, IExecutionContext>();
      _nestedContext = nestedContext;
      // Every context in a chain shares the same root. For A (a root with no RootContext) then B
      // (nested A) then C (nested B): B and C both get A.
      if (nestedContext is ITaskContextDerivation)
      {
        _rootContext = ((ITaskContextDerivation) nestedContext).RootContext;
        if (_rootContext == null)
          _rootContext = nestedContext;
      }
      else
      {
        _rootContext = nestedContext;
      }
    }

    public virtual IExecutionContext Fork()
    {
      if (_nestedContext == null)
      {
        Log.Error("Nested context is null, unable to fork", this, LogEventTypes.OtherEvent);
        throw new InvalidOperationException("Nested context is null, unable to fork");
      }
      // This uses the two-argument New, so the fork is keyed under This in this context's derived
      // table, gets _nestedContext as its This and has this context as its outer context. Each
      // local variable is then copied while the variable table is locked.
      IExecutionContext forkedContext = New(This, _nestedContext);
      var contextVariables = ContextVariables;
      Monitor.Enter(contextVariables);
      foreach (var varName in contextVariables.Keys)
        forkedContext[varName] = contextVariables[varName];
      Monitor.Exit(contextVariables);
      return forkedContext;
    }

    public virtual IExecutionContext New(object self)
    {
      // The object serves as both the registry key and the new context's This.
      return New(self, self, this);
    }

    public virtual IExecutionContext New(object index, object self)
    {
      return New(index, self, this);
    }

    protected virtual IExecutionContext New(object index, object self, IExecutionContext nestedContext)
    {
      var iterationContext = new ParallelTaskExecutionContext(nestedContext);
      ConnectDerivedContext(iterationContext, self, index);
      return iterationContext;
    }

    /// <summary>
    /// This is set before the dictionary insert, so a duplicate index makes Add throw
    /// ArgumentException after the new context has already been given its This, and that context is
    /// not registered.
    /// </summary>
    protected void ConnectDerivedContext(ParallelTaskExecutionContext newContext, object self, object index)
    {
      newContext.This = self;
      Monitor.Enter(_derivedContexts);
      try
      {
        _derivedContexts.Add(index, newContext);
      }
      finally
      {
        Monitor.Exit(_derivedContexts);
      }
    }

    [XmlIgnore]
    public override IExecutionContext OuterContext
    {
      get { return _nestedContext; }
    }

    [XmlIgnore]
    public override IExecutionContext RootContext
    {
      get { return _rootContext; }
    }

    [XmlIgnore]
    public IDictionary<object, IExecutionContext> DerivedTaskContexts
    {
      get { return _derivedContexts; }
    }

    /// <summary>
    /// A direct key match wins; otherwise each derivable child is searched recursively and the
    /// first non-null hit stops the loop. Returns null when no child matches. Locks are taken
    /// parent before child.
    /// </summary>
    public IExecutionContext FindTaskExecutionContext(object contextKey)
    {
      IExecutionContext executionContext = null;
      Monitor.Enter(_derivedContexts);
      if (DerivedTaskContexts.ContainsKey(contextKey))
        executionContext = DerivedTaskContexts[contextKey];
      else
        foreach (var derivedContext in DerivedTaskContexts.Values)
          if (derivedContext is ITaskContextDerivation)
          {
            executionContext = ((ITaskContextDerivation) derivedContext).FindTaskExecutionContext(contextKey);
            if (executionContext != null)
              break;
          }
      Monitor.Exit(_derivedContexts);
      return executionContext;
    }

    public override Boolean HasVariable(string varName)
    {
      if (This is ITask && (This as ITask).HasTaskVariable(varName))
        return true;
      var result = base.HasVariable(varName);
      if (!result && _nestedContext != null)
        result = _nestedContext.HasVariable(varName);
      return result;
    }

    public override object GetValue(string varName)
    {
      object result = null;
      // Unlike HasVariable, context variables here take precedence over the task variables of
      // This. The result is null when no context or task defines the name.
      if (TryGetValue(varName, out result))
        return result;
      if (This is ITask)
      {
        var task = This as ITask;
        if (task.HasTaskVariable(varName))
          result = task.GetTaskVariable(varName);
      }
      return result;
    }

    public override Boolean TryGetValue(string varName, out object value)
    {
      if (HasLocalVariable(varName))
      {
        value = GetLocalVar(varName);
        return true;
      }
      // The outward walk stops at the first nested context that is not a
      // BasicTaskExecutionContext.
      var basicContext = _nestedContext as BasicTaskExecutionContext;
      if (basicContext != null)
        return basicContext.TryGetValue(varName, out value);
      value = null;
      return false;
    }

    public override void SetValue(string varName, object value)
    {
      // If "x" is defined only in an outer context, SetValue("x", 5) updates that context. If no
      // context defines it, a new local is created here.
      if (!SetValueIfDefined(varName, value))
        SetLocalVar(varName, value);
    }

    public override Boolean SetValueIfDefined(string varName, object value)
    {
      if (HasLocalVariable(varName))
      {
        SetLocalVar(varName, value);
        return true;
      }
      var basicContext = _nestedContext as BasicTaskExecutionContext;
      return basicContext != null && basicContext.SetValueIfDefined(varName, value);
    }
  }
}
