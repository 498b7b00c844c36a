
 /// <summary>
 /// Selects which of two axes is meant: the primary or secondary one.
 /// </summary>
 public enum AxisIdentifier {
  PrimaryAxis,
  SecondaryAxis
 }

