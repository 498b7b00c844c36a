namespace Weldetec.TaskExecution
{
	using System;
	using System.Collections.Generic;
	using System.Collections.ObjectModel;

	/// <summary>
	/// Strictlty for use by <see cref="CompositeTask"/>. Provides indexed access, effeciency, and KeyValuePairs.
	/// </summary>
	public class TaskCollection : Collection<ITask>
	{
		//
		// data members
		//

		// If set (by parent), bind parent task to all children so that 
		// events propagate from task through child up to root,
		// to the initial responder or trap.
		private ITask _parentTask;

		// for each child task set, create a backing store for weights.
		private Dictionary<ITask, Double> _weights;

		/// <summary>
		/// Constructs empty task collection.
		/// </summary>
		public TaskCollection() 
		: base()
		{
			_weights = new Dictionary<ITask, Double>();
		}

		/// <summary>
		/// Copy constructor.
		/// </summary>
		public TaskCollection(TaskCollection collection) 
		: base()
		{
			_weights = new Dictionary<ITask, Double>();
			foreach (ITask t in collection)
			{
				// No parent is set in this constructor, so InsertItem sets each copied task's
				// ParentTask to null.
				base.Add(t);
				_weights[t] = collection.GetEstimatedDuration(t);
			}
		}

		/// <summary>
		/// Member initializing constructor.
		/// </summary>
		public TaskCollection(ITask parent) 
		: base()
		{
			_parentTask = parent;
			_weights = new Dictionary<ITask, Double>();
		}

		/// <summary>
		/// Member initializing constructor.
		/// </summary>
		public TaskCollection(ITask parent, IEnumerable<ITask> tasks) 
		: base()
		{
			_parentTask = parent;
			_weights = new Dictionary<ITask, Double>();
			if (tasks is TaskCollection)
			{
				TaskCollection tasksAsTaskCollection = tasks as TaskCollection;
				foreach (ITask t in tasksAsTaskCollection)
				{
					// Weights are copied before the tasks are added, since adding a task does not
					// record a weight.
					_weights[t] = tasksAsTaskCollection.GetEstimatedDuration(t);
				}
			}
			foreach (ITask t in tasks)
			{
				t.ParentTask = _parentTask;
				base.Add(t);		
			}
		}

		/// <summary>
		/// Adds a child task to this task collection.
		/// </summary>
		/// <param name="c">A <see cref="TaskCollection"/> instance.</param>
		/// <param name="p">An <see cref="ITask"/> instance.</param>
		/// <returns>A TaskCollection instance.</returns>
		public static TaskCollection operator +(TaskCollection c, ITask p)
		{
			// The weight is 1.0, and the same instance is modified and returned, so c += t changes
			// c in place.
			c.Add(p, 1.0);
			return c;
		}
		/// <summary>
		/// Removes a child task from this task collection.
		/// </summary>
		/// <param name="c">A <see cref="TaskCollection"/> instance.</param>
		/// <param name="p">An <see cref="ITask"/> instance.</param>
		/// <returns>A TaskCollection instance.</returns>
		public static TaskCollection operator -(TaskCollection c, ITask p)
		{
			c.Remove(p);
			return c;
		}
		/// <summary>
		/// Implicit conversion of an array to a task collectioln.
		/// </summary>
		/// <param name="c">Array of tasks.</param>
		/// <returns>New <see cref="TaskCollection"/> instance.</returns>
		public static implicit operator TaskCollection(ITask[] c)
		{
			// The result has no parent, so every task in the array has its ParentTask set to null.
			return (new TaskCollection(null, c));
		}

		/// <summary>
		/// Returns an indexable Dictionary of weights indexed by ITask.
		/// </summary>
		/// <returns>Indexable Dictionary of non iterative elapsed time estimates in seconds.</returns>
		/// <remarks>
		/// Getting an elapsed time estimate for a child task that has no value set is the semantic equivalent of not having one at all, and therefore
		/// returns an estimate of 1.0.
		/// </remarks>
		/// <seealso cref="GetEstimatedDuration"/>
		public Dictionary<ITask, Double> GetTaskWeights() { return _weights; }

		/// <summary>
		/// Adds a task to this collection.
		/// </summary>
		/// <param name="item">An ITask to be added.</param>
		/// <param name="estimatedDuration">Non iterative elapsed time estimate in seconds.</param>
		new public void Add(ITask item, Double estimatedDuration)
		{
			base.Add(item);
			// Re-adding a task already in the collection lists it again and overwrites its single
			// weight entry.
			if (_weights.ContainsKey(item))
			{
				_weights[item] = estimatedDuration;
			}
			else
			{
				_weights.Add(item, estimatedDuration);
			}
		}

		/// <summary>
		/// Gets an estimate of task duration.
		/// </summary>
		/// <param name="childTask">An ITask.</param>
		/// <returns>Non iterative elapsed time estimate in seconds.</returns>
		public Double GetEstimatedDuration(ITask childTask)
		{
			if (_weights.ContainsKey(childTask) == true)
			{
				return _weights[childTask];
			}
			return (1.0);
		}

		/// <summary>
		/// For internal use only.
		/// </summary>
		/// <param name="index">Ignored</param>
		/// <param name="item">An ITask.</param>
		protected override void SetItem(int index, ITask item)
		{
			base.SetItem (index, item);
			// A replacement task gets weight 1.0 unless it already has a weight. SetItem does not
			// go through InsertItem, so the task's ParentTask is not changed.
			if (_weights.ContainsKey(item) == false)
			{
				_weights.Add(item, 1.0);
			}
		}
		
		/// <summary>
		/// For internal use only.
		/// </summary>
		/// <param name="index">Ignored</param>
		protected override void RemoveItem(int index)
		{
			if (index >= 0 && index < this.Count)
			{
				ITask t = base[index];
				base.RemoveItem (index);
				if (_weights.ContainsKey(t) == true)
				{
					_weights.Remove(t);
				}
			}
		}

		/// <summary>
		/// At insertion, sets the parent task or nullifies if this collection has no parent task. 
		/// </summary>
		/// <param name="index">Ignored</param>
		/// <param name="item">Task being inserted.</param>
		protected override void InsertItem(int index, ITask item)
		{
			// The parent is assigned before insertion. A collection without a parent clears the
			// ParentTask of every task inserted into it.
			item.ParentTask = _parentTask;
			base.InsertItem (index, item);
		}
	}
}
