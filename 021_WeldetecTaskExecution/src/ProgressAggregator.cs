/*
 * Keeps the latest progress value and status message for each item in two dictionaries, each
 * guarded by its own lock, and remembers the item whose progress changed most recently.
 * ProgressMessage reports that item's stored status.
 */
namespace Weldetec.TaskExecution
{
  using System.Collections.Generic;

  public class ProgressAggregator : IExecutionProgressAggregator
  {
    private Dictionary<object, double> _progressTable;
    private Dictionary<object, string> _statusTable;
    private object _item;
    private string _message = "";

    public ProgressAggregator()
    {
      // Reset replaces both tables but leaves _item and _message as they were.
      Reset();
    }

    public void Reset()
    {
      _progressTable = new Dictionary<object, double>();
      _statusTable = new Dictionary<object, string>();
    }

    public void UpdateProgress(object item, double progress, string message)
    {
      lock (_progressTable)
      {
        // Only progress updates move _item. UpdateStatus alone never changes which item
        // ProgressMessage reports.
        _item = item;
        if (!_progressTable.ContainsKey(item))
          _progressTable.Add(item, progress);
        else
          _progressTable[item] = progress;
      }

      lock (_statusTable)
      {
        _message = message;
        if (!_statusTable.ContainsKey(item))
          _statusTable.Add(item, message);
        else
          _statusTable[item] = message;
      }
    }

    public void UpdateProgress(object item, double progress)
    {
      lock (_progressTable)
      {
        _item = item;
        if (!_progressTable.ContainsKey(item))
          _progressTable.Add(item, progress);
        else
          _progressTable[item] = progress;
      }
    }

    public void UpdateStatus(object item, string message)
    {
      lock (_statusTable)
      {
        _message = message;
        if (!_statusTable.ContainsKey(item))
          _statusTable.Add(item, message);
        else
          _statusTable[item] = message;
      }
    }

    public double GetProgress(object item)
    {
      // An unknown item reads as 0 progress, and GetStatus returns an empty string for it.
      if (!_progressTable.ContainsKey(item))
        return 0.0f;
      return _progressTable[item];
    }

    public string GetStatus(object item)
    {
      if (!_statusTable.ContainsKey(item))
        return string.Empty;
      return _statusTable[item];
    }

    public string ProgressMessage
    {
      // After Reset, LastUpdatedItem still returns the old item while this property yields an
      // empty string, because the new table has no entry for it.
      get { return _item != null ? GetStatus(_item) : string.Empty; }
    }

    public object LastUpdatedItem
    {
      get { return _item; }
    }
  }
}
