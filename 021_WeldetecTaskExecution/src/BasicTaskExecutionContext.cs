/*
 * Keeps named task variables in a dictionary that is locked on itself, and coordinates task runs
 * through per-task completion events, a suspension event, an abort flag and a breakpoint set. When
 * the context is an ITaskContextDerivation with a root context, suspend, resume, abort and the
 * suspend and abort checks are forwarded to that root, so one call pauses or stops every context
 * under it. Breakpoint calls are forwarded whenever the RootContext property is non-null. A task
 * is registered before it runs, calls CheckIfSuspendOrAbort and SetProgressAndCompute while
 * running, and Complete releases threads blocked in WaitOnTaskCompletion. Variables persist either
 * as ContextVariable items through SaveContent/LoadContent or as Var elements through
 * WriteXmlContent/ReadXmlContent.
 */
namespace Weldetec.TaskExecution
{
  using System;
  using System.Collections.Generic;
  using System.Linq;
  using System.Threading;
  using System.Xml;
  using System.Xml.Schema;
  using System.Xml.Serialization;
  using System.Xml.XPath;
  using Weldetec.Framework;

  [XmlRoot("BasicTaskExecutionContext")]
  public class BasicTaskExecutionContext : PersistentItem, IExecutionContext, ITaskContextCoordination,
    ITaskExecutionControl, ILocalContext, IXmlSerializable
  {
    /// <summary>
    /// Variable store, and also the lock object for the cached variable list and the lazy progress
    /// aggregator.
    /// </summary>
    private Dictionary<string, ContextVariable> _variables;
    /// <summary>
    /// Raised on every change to _variables and compared with _varListCreatedAtCount to tell when
    /// the cached _variableList is stale.
    /// </summary>
    [NonSerialized] [XmlIgnore] private int _modificationCount;
    [NonSerialized] [XmlIgnore] private int _varListCreatedAtCount;
    private List<ContextVariable> _variableList;

    /// <summary>
    /// One manual-reset event per registered task, unsignaled while the task runs and signaled by
    /// Complete.
    /// </summary>
    [NonSerialized] [XmlIgnore] private Dictionary<ITask, ManualResetEvent> _completionEvents;
    /// <summary>
    /// Signaled means running and reset means suspended, so WaitOne blocks workers until the event
    /// is set again.
    /// </summary>
    [NonSerialized] [XmlIgnore] private ManualResetEvent _suspension;
    [NonSerialized] [XmlIgnore] private bool _aborted;
    [NonSerialized] [XmlIgnore] private IExecutionProgressAggregator _progressAggregator;
    [NonSerialized] [XmlIgnore] private object _this;
    /// <summary>
    /// Keys are "taskId|breakpointName" as built by _GetFullBreakpointId, and values hold the task
    /// id.
    /// </summary>
    [NonSerialized] [XmlIgnore] private Dictionary<string, object> _breakpoints;
    [NonSerialized] [XmlIgnore] private bool _isExecuting;

    public BasicTaskExecutionContext()
    {
      _variables = new Dictionary<string, ContextVariable>();
      _completionEvents = new Dictionary<ITask, ManualResetEvent>();
      // Created signaled so that a fresh context starts out not suspended.
      _suspension = new ManualResetEvent(true);
      _breakpoints = new Dictionary<string, object>();
    }

    [XmlIgnore]
    public bool IsExecuting
    {
      get { return _isExecuting; }
      set { _isExecuting = value; }
    }

    public void Clear()
    {
      _variables.Clear();
      // Raising the counter makes the next Variables read rebuild its snapshot instead of
      // returning removed variables.
      _modificationCount++;
    }

    #region IExecutionContext

    [XmlIgnore]
    public object this[string varName]
    {
      get { return GetValue(varName); }
      set { SetValue(varName, value); }
    }

    /// <summary>
    /// A missing name yields null, which cannot be told apart from a stored null; TryGetValue makes
    /// that distinction.
    /// </summary>
    public virtual object GetValue(string varName)
    {
      return GetLocalVar(varName);
    }

    public virtual Boolean TryGetValue(string varName, out object value)
    {
      // Unlike HasVariable, this checks only the dictionary, so "this" is reported only if a
      // dictionary entry has that name.
      if (HasLocalVariable(varName))
      {
        value = GetLocalVar(varName);
        return true;
      }
      value = null;
      return false;
    }

    public virtual void SetValue(string varName, object value)
    {
      SetLocalVar(varName, value);
    }

    public virtual Boolean SetValueIfDefined(string varName, object value)
    {
      // Only existing variables are updated; an unknown name returns false and creates nothing.
      if (HasLocalVariable(varName))
      {
        SetLocalVar(varName, value);
        return true;
      }
      return false;
    }

    [XmlIgnore]
    public virtual IList<IContextVariable> Variables
    {
      get
      {
        IList<ContextVariable> variables = null;
        Monitor.Enter(_variables);
        {
          // Example: after three SetLocalVar calls the count is 3 and the list is built at 3.
          // Later reads reuse that list until a fourth change raises the count to 4.
          if (_modificationCount > _varListCreatedAtCount || _variableList == null)
          {
            variables = _variableList = new List<ContextVariable>(_variables.Values);
            _varListCreatedAtCount = _modificationCount;
          }
          else
            variables = _variableList;
        }
        Monitor.Exit(_variables);
        // A fresh list is returned each time so callers cannot change the cached one. Its items
        // are the stored ContextVariable objects, so later updates to existing names show through
        // them.
        return new List<IContextVariable>(from i in variables select i);
      }
    }

    public virtual Boolean HasVariable(string varName)
    {
      // "this" counts as defined only while a registered task is held in This.
      if (string.Equals(varName, "this") && This != null)
        return true;
      Monitor.Enter(_variables);
      var result = _variables.ContainsKey(varName);
      Monitor.Exit(_variables);
      return result;
    }

    [XmlIgnore]
    public IExecutionProgressAggregator ProgressAggregator
    {
      get
      {
        // Lazy creation applies only to derived contexts; any other context returns whatever was
        // assigned, possibly null.
        if (_progressAggregator == null && this is ITaskContextDerivation)
        {
          Monitor.Enter(_variables);
          {
            // Rechecked under the lock so that two threads cannot create separate aggregators.
            if (_progressAggregator == null)
            {
              var rootContext = ((ITaskContextDerivation) this).RootContext;
              // A derived context shares its root's aggregator, so progress from all contexts
              // under one root lands in one place. With no root it starts its own.
              _progressAggregator = rootContext == null ? new ProgressAggregator() : rootContext.ProgressAggregator;
            }
          }
          Monitor.Exit(_variables);
        }
        return _progressAggregator;
      }
      set { _progressAggregator = value; }
    }

    [XmlIgnore]
    public object This
    {
      get { return _this; }
      protected set { _this = value; }
    }

    public void SetProgressAndCompute(ITask task, double progress, string msg)
    {
      if (ProgressAggregator != null)
        ProgressAggregator.UpdateProgress(task, progress, msg);
      // After the aggregator update, a task that implements ITaskControl recomputes its own
      // progress from this context.
      if (task is ITaskControl)
        ((ITaskControl) task).ComputeProgress(this);
    }

    public virtual void CheckIfSuspendOrAbort()
    {
      // Abort is checked before waiting, so an abort raised while a worker is blocked in the
      // suspension wait is seen only on that worker's next call after resume.
      ExitIfJobIsAborted();
      WaitIfJobIsSuspended();
    }

    [XmlIgnore]
    public virtual IExecutionContext OuterContext
    {
      // Base contexts have no outer or root context. The breakpoint members below treat a null
      // RootContext as meaning this context holds the breakpoints.
      get { return null; }
    }

    [XmlIgnore]
    public virtual IExecutionContext RootContext
    {
      get { return null; }
    }

    public void RegisterTaskInContext(ITask task)
    {
      Monitor.Enter(_completionEvents);
      {
        // Registering a finished task again resets its event, so new waiters block until it
        // completes again.
        if (!_completionEvents.ContainsKey(task))
          _completionEvents.Add(task, new ManualResetEvent(false));
        else
          _completionEvents[task].Reset();
      }
      Monitor.Exit(_completionEvents);
      // The most recently registered task becomes the value returned for the variable name "this".
      This = task;
    }

    public void WaitOnTaskCompletion(ITask task)
    {
      var completionEvent = CompletionEvent(task);
      // A task that was never registered has no event, so waiting on it returns at once.
      if (completionEvent != null)
        completionEvent.WaitOne();
    }

    public void Complete(ITask task)
    {
      if (ProgressAggregator != null)
        ProgressAggregator.UpdateProgress(task, 1.0f, String.Format("Task {0} completed", task.Name));
      if (task is ITaskControl)
        ((ITaskControl) task).ComputeProgress(this);
      var completionEvent = CompletionEvent(task);
      // The manual-reset event stays signaled, releasing all current and later waiters until the
      // task is registered again.
      if (completionEvent != null)
        completionEvent.Set();
    }

    public EventWaitHandle CompletionEvent(ITask task)
    {
      Monitor.Enter(_completionEvents);
      var result = _completionEvents.ContainsKey(task) ? _completionEvents[task] : null;
      Monitor.Exit(_completionEvents);
      return result;
    }

    public void WaitIfJobIsSuspended()
    {
      IExecutionContext jobContext = null;
      if (this is ITaskContextDerivation)
        jobContext = ((ITaskContextDerivation) this).RootContext;
      if (jobContext != null && jobContext is ITaskContextCoordination)
      {
        (jobContext as ITaskContextCoordination).WaitIfJobIsSuspended();
        return;
      }
      // Blocks while the event is reset, until ResumeTaskExecution sets it.
      if (!_suspension.WaitOne())
        Console.WriteLine("Task continued");
    }

    public void ExitIfJobIsAborted()
    {
      IExecutionContext jobContext = null;
      if (this is ITaskContextDerivation)
        jobContext = ((ITaskContextDerivation) this).RootContext;
      if (jobContext != null && jobContext is ITaskContextCoordination)
      {
        (jobContext as ITaskContextCoordination).ExitIfJobIsAborted();
        return;
      }
      // The flag stays set until IsAborted is cleared, so every later check throws
      // AbortedTaskExecutionException.
      if (_aborted)
      {
        var s = "Task was aborted";
        Console.WriteLine(s);
        throw new AbortedTaskExecutionException(s);
      }
    }

    [XmlIgnore]
    public bool IsAborted
    {
      get { return _aborted; }
      set { _aborted = value; }
    }

    public void SuspendTaskExecution()
    {
      IExecutionContext jobContext = null;
      if (this is ITaskContextDerivation)
        jobContext = ((ITaskContextDerivation) this).RootContext;
      if (jobContext != null && jobContext is ITaskExecutionControl)
      {
        (jobContext as ITaskExecutionControl).SuspendTaskExecution();
        return;
      }
      Console.WriteLine("**** Resetting suspension event at {0}", DateTime.Now);
      // Resetting makes the next WaitIfJobIsSuspended call block, so a worker pauses only when it
      // reaches such a check.
      _suspension.Reset();
    }

    public void ResumeTaskExecution()
    {
      IExecutionContext jobContext = null;
      if (this is ITaskContextDerivation)
        jobContext = ((ITaskContextDerivation) this).RootContext;
      if (jobContext != null && jobContext is ITaskExecutionControl)
      {
        (jobContext as ITaskExecutionControl).ResumeTaskExecution();
        return;
      }
      _suspension.Set();
    }

    public void AbortTaskExecution()
    {
      IExecutionContext jobContext = null;
      if (this is ITaskContextDerivation)
        jobContext = ((ITaskContextDerivation) this).RootContext;
      if (jobContext != null && jobContext is ITaskExecutionControl)
      {
        (jobContext as ITaskExecutionControl).AbortTaskExecution();
        return;
      }
      // Workers stop only when they next call ExitIfJobIsAborted or CheckIfSuspendOrAbort.
      _aborted = true;
    }

    public void AddBreakpoint(string taskId, string breakpointName)
    {
      if (RootContext == null)
      {
        var breakpointId = _GetFullBreakpointId(taskId, breakpointName);
        Monitor.Enter(_breakpoints);
        // Setting the same task and name twice throws InvalidOperationException, and the lock is
        // released before logging and throwing.
        if (!_breakpoints.ContainsKey(breakpointId))
          _breakpoints.Add(breakpointId, taskId);
        else
        {
          Monitor.Exit(_breakpoints);
          var msg = String.Format("Breakpoint {0} for task {1} already set", breakpointName, taskId);
          Log.Error(msg, null, LogEventTypes.OtherEvent);
          throw new InvalidOperationException(msg);
        }
        Monitor.Exit(_breakpoints);
        return;
      }
      if (RootContext is ITaskExecutionControl)
        ((ITaskExecutionControl) RootContext).AddBreakpoint(taskId, breakpointName);
    }

    public void RemoveBreakpoint(string taskId, string breakpointName)
    {
      var breakpointId = _GetFullBreakpointId(taskId, breakpointName);
      if (RootContext == null)
      {
        Monitor.Enter(_breakpoints);
        // Removing a breakpoint that is not set is ignored.
        if (_breakpoints.ContainsKey(breakpointId))
          _breakpoints.Remove(breakpointId);
        Monitor.Exit(_breakpoints);
        return;
      }
      if (RootContext is ITaskExecutionControl)
        ((ITaskExecutionControl) RootContext).RemoveBreakpoint(taskId, breakpointName);
    }

    public IList<string> Breakpoints
    {
      get
      {
        IList<string> breakpoints = null;
        // A local context returns a copy of its keys. If RootContext is set but is not an
        // ITaskExecutionControl, the result stays null.
        if (RootContext == null)
        {
          Monitor.Enter(_breakpoints);
          breakpoints = new List<string>(_breakpoints.Keys);
          Monitor.Exit(_breakpoints);
        }
        else if (RootContext is ITaskExecutionControl)
          breakpoints = ((ITaskExecutionControl) RootContext).Breakpoints;
        return breakpoints;
      }
    }

    public bool BreakpointIsSet(string taskId, string breakPointName)
    {
      var result = false;
      var breakpointId = _GetFullBreakpointId(taskId, breakPointName);
      // The result stays false when RootContext is set but is not an ITaskExecutionControl.
      if (RootContext == null)
      {
        Monitor.Enter(_breakpoints);
        result = _breakpoints.ContainsKey(breakpointId);
        Monitor.Exit(_breakpoints);
      }
      else if (RootContext is ITaskExecutionControl)
        result = ((ITaskExecutionControl) RootContext).BreakpointIsSet(taskId, breakPointName);
      return result;
    }

    #endregion

    [XmlIgnore]
    protected Dictionary<string, ContextVariable> ContextVariables
    {
      get { return _variables; }
    }

    protected override void SaveContent(XmlWriter writer, IXmlPersistenceContext persistenceContext)
    {
      if (_variables != null)
      {
        writer.WriteStartElement("Variables", "clr-namespace:Weldetec.TaskExecution");
        // Each ContextVariable writes itself through IXmlPersist inside one Variables element.
        foreach (var value in _variables.Values)
          (value as IXmlPersist).Save(writer, persistenceContext);
        writer.WriteEndElement();
      }
    }

    protected override void LoadContent(XPathNavigator itemNode, IXmlPersistenceContext persistenceContext)
    {
      // The prefix is registered before the XPath query because SaveContent writes the element in
      // this namespace.
      persistenceContext.NamespaceManager.AddNamespace("al", "clr-namespace:Weldetec.TaskExecution");
      var variables = itemNode.SelectSingleNode("al:Variables", persistenceContext.NamespaceManager);
      // Loaded variables are added to any that are already present; nothing is cleared first.
      if (variables != null && variables.MoveToFirstChild())
      {
        _LoadVariable(variables, persistenceContext);
        while (variables.MoveToNext())
          _LoadVariable(variables, persistenceContext);
      }
    }

    private void _LoadVariable(XPathNavigator varNode, IXmlPersistenceContext persistenceContext)
    {
      var variable = XmlPersist.LoadObject<ContextVariable>(varNode, persistenceContext);
      // Dictionary.Add throws if a loaded name already exists in this context.
      _variables.Add(variable.Name, variable);
      // Counted as a change so that the Variables snapshot is rebuilt.
      _modificationCount++;
    }

    private string _GetFullBreakpointId(string taskId, string breakpointName)
    {
      // Example: task "t1" and breakpoint "stop" give the key "t1|stop".
      return taskId + "|" + breakpointName;
    }

    private void _ParseBreakpointId(string breakpointId, out string taskId, out string breakpointName)
    {
      var tokens = breakpointId.Split('|');
      // Tokens after the second are dropped, so "t1|a|b" parses as task "t1" and breakpoint "a".
      if (tokens.Length >= 2)
      {
        taskId = tokens[0];
        breakpointName = tokens[1];
        return;
      }
      var msg = String.Format("Illegal breakpoint id: {0}", breakpointId);
      Log.Error(msg, null, LogEventTypes.OtherEvent);
      throw new InvalidOperationException(msg);
    }

    public Boolean HasLocalVariable(string varName)
    {
      Monitor.Enter(_variables);
      var result = _variables.ContainsKey(varName);
      Monitor.Exit(_variables);
      return result;
    }

    public object GetLocalVar(string varName)
    {
      // "this" is never looked up in the dictionary and always maps to the registered task.
      if (string.Equals(varName, "this"))
        return This;
      object value = null;
      Monitor.Enter(_variables);
      if (_variables.ContainsKey(varName))
        value = _variables[varName].Value;
      Monitor.Exit(_variables);
      return value;
    }

    public void SetLocalVar(string varName, object value)
    {
      // "this" is reserved for This, so storing a variable under that name is refused.
      if (string.Equals(varName, "this"))
        throw new ArgumentException("Context variable named 'this' can not be set");
      Monitor.Enter(_variables);
      // An existing ContextVariable is updated in place rather than replaced.
      if (_variables.ContainsKey(varName))
        _variables[varName].Value = value;
      else
        _variables.Add(varName, new ContextVariable(varName, value));
      _modificationCount++;
      Monitor.Exit(_variables);
    }

    public XmlSchema GetSchema()
    {
      return null;
    }

    protected override void ReadXmlContent(XmlReader reader)
    {
      // Steps past the context's start element before the base class reads its own content.
      reader.Read();
      base.ReadXmlContent(reader);
      while (reader.NodeType != XmlNodeType.EndElement)
      {
        if (reader.Name == "Var")
        {
          var varName = reader.GetAttribute("Name");
          // Resolves the assembly-qualified name written by WriteXmlContent. An unresolvable name
          // gives null, and the value is then skipped.
          var varType = System.Type.GetType(reader.GetAttribute("Type"));
          reader.Read();
          // Only primitive, enum, string and persistable values are created; other types are skipped.
          if (varType != null && (varType.IsPrimitive || varType.IsEnum || varType == typeof(string)
                                  || typeof(IXmlPersist).IsAssignableFrom(varType)))
            this[varName] = new XmlSerializer(varType).Deserialize(reader);
          else
            reader.Skip();
          // Consumes the Var end tag, then MoveToContent skips whitespace so that the loop tests
          // the next real node.
          reader.ReadEndElement();
          reader.MoveToContent();
        }
        else
          reader.ReadToFollowing("Var");
      }
      // Consumes the container's end tag that ended the loop.
      reader.ReadEndElement();
    }

    protected override void WriteXmlContent(XmlWriter writer)
    {
      base.WriteXmlContent(writer);
      foreach (var entry in _variables)
      {
        writer.WriteStartElement("Var");
        writer.WriteAttributeString("Name", entry.Key);
        // Every stored value must be non-null here, since its runtime type supplies both the Type
        // attribute and the serializer.
        writer.WriteAttributeString("Type", entry.Value.Value.GetType().AssemblyQualifiedName);
        // A new XmlSerializer is built for each value from its runtime type, matching how
        // ReadXmlContent rebuilds it from the Type attribute.
        new XmlSerializer(entry.Value.Value.GetType()).Serialize(writer, entry.Value.Value);
        writer.WriteEndElement();
      }
    }
  }
}
