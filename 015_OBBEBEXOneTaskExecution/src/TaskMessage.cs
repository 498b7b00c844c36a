/*
 * Carries a task across data-contract serialization by storing it as XmlSerializer output along
 * with its type's full name. On serializing, the live ITask is written if present, otherwise the
 * IExecutableTask. On the receiving side the Task and ExecutableTask getters rebuild the object on
 * first use. Progress subscriptions made before the task exists are queued and replayed when it is
 * rebuilt.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.Serialization;
using System.Xml;
using System.Xml.Serialization;

using Weldetec.TaskExecution;

using OBBEBEX.One.TaskExecution.ExecutionModel;

namespace OBBEBEX.One.TaskExecution
{
  [DataContract]
  internal class TaskMessage
  {
    private bool _deserializedTask = false;
    private ITask _task = null;
    private List<TaskExecutionJob> _notifications = null;
    private IExecutableTask _executableTask = null;

    [DataMember] public bool SingleThreaded;
    [DataMember] private XmlElement TaskElement;
    [DataMember] private string TypeId;

    /// <summary>
    /// DataContractSerializer does not run constructors, so on a deserialized message
    /// _notifications starts null; this initialization applies only to locally created instances.
    /// </summary>
    internal TaskMessage()
    {
      _task = null;
      SingleThreaded = false;
      _notifications = new List<TaskExecutionJob>();
    }

    internal TaskMessage(ITask task, bool isSingleThreaded)
    {
      _task = task;
      TaskElement = null;
      SingleThreaded = isSingleThreaded;
      _notifications = new List<TaskExecutionJob>();
    }

    public ITask Task
    {
      get
      {
        // A null field triggers the lazy rebuild; an unresolvable or non-task payload leaves it
        // null.
        if (_task == null)
          _DeserializeTask();

        return _task;
      }

      set
      {
        _task = value;
      }
    }

    public IExecutableTask ExecutableTask
    {
      get
      {
        if (_executableTask == null)
          _DeserializeTask();
        return _executableTask;
      }
      set
      {
        _executableTask = value;
      }
    }

    [OnSerializing]
    private void OnSerializing(StreamingContext streamingContext)
    {
      // Serializing the task
      if (_task != null)
      {
        // The full name carries no assembly and is resolved later by _GetTaskType; _task takes
        // priority, so only one of the two objects is written per call.
        TypeId = _task.GetType().FullName;
        Stream stream = new MemoryStream();
        XmlSerializer xmlSerializer = new XmlSerializer(_task.GetType());
        xmlSerializer.Serialize(stream, _task);
        stream.Seek(0, SeekOrigin.Begin);
        XmlDocument document = new XmlDocument();
        document.Load(stream);
        stream.Close();
        TaskElement = document.DocumentElement;
      }
      else if (_executableTask != null)
      {
        TypeId = _executableTask.GetType().FullName;
        Stream stream = new MemoryStream();
        XmlSerializer xmlSerializer = new XmlSerializer(_executableTask.GetType());
        xmlSerializer.Serialize(stream, _executableTask);
        stream.Seek(0, SeekOrigin.Begin);
        XmlDocument document = new XmlDocument();
        document.Load(stream);
        stream.Close();
        TaskElement = document.DocumentElement;
      }
    }

    [OnDeserialized]
    private void OnDeserialized(StreamingContext streamingContext)
    {
    }

    internal void SubscribeForProgressNotification(TaskExecutionJob job)
    {
      // Reads the field rather than the Task property, so this call never triggers
      // deserialization; without a task, the job is queued for replay in _DeserializeTask.
      ITask task = this._task;
      if (task != null)
      {
        task.NotifyProgress(new TaskExecutionProgressNotification(job.ProgressUpdate), job.JobContext);
        return;
      }
      if (this._notifications == null)
      {
        this._notifications = new List<TaskExecutionJob>();
      }
      this._notifications.Add(job);
    }

    private void _DeserializeTask()
    {
      // Deserializing the task
      if (_deserializedTask) return;

      // The done flag is set whenever XML is present, even if the type cannot be resolved, so a
      // failed resolution is not retried.
      if (TaskElement != null)
      {
        Type type = _GetTaskType();
        if (type != null)
        {
          MemoryStream stream = new MemoryStream();
          XmlWriter writer = XmlWriter.Create(stream);
          TaskElement.WriteTo(writer);
          writer.Close();
          stream.Seek(0, SeekOrigin.Begin);
          XmlSerializer xmlSerializer = new XmlSerializer(type);
          object obj = xmlSerializer.Deserialize(stream);
          _task = obj as ITask;
          _executableTask = obj as IExecutableTask;

          // Queued subscriptions reach only an ITask; otherwise the list is reset to empty.
          if (_notifications != null && _task != null)
          {
            foreach (var job in _notifications)
            {
              _task.NotifyProgress(new TaskExecutionProgressNotification(job.ProgressUpdate), job.JobContext);
            }
          }
          else
          {
            _notifications = new List<TaskExecutionJob>();
          }
        }
        _deserializedTask = true;
      }
    }

    private Type _GetTaskType()
    {
      Type taskType = null;
      if (!string.IsNullOrEmpty(TypeId))
      {
        // Type.GetType with a name lacking an assembly searches only the calling assembly and the
        // core library, so the loop then tries each loaded assembly and keeps the first match.
        taskType = Type.GetType(TypeId);
        if (taskType == null)
        {
          foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
          {
            taskType = assembly.GetType(TypeId);
            if (taskType != null)
              break;
          }
        }
      }
      // A resolved type implementing neither ITask nor IExecutableTask is discarded, so no
      // deserialization is attempted for it.
      if (taskType != null && !typeof(ITask).IsAssignableFrom(taskType) && !typeof(IExecutableTask).IsAssignableFrom(taskType))
        taskType = null;
      return taskType;
    }
  }
}
