
 /// <summary>
 /// Lists three axis kinds: interval, labelled value, or labelled string.
 /// </summary>
 public enum AxisType {
  Interval,
  LabelledValue,
  LabelledString
 }

