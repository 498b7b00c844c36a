/// <summary>
/// Contains a list of CrossCommunicationInterface::Axis types.
/// </summary>
public enum AxisTypeId
{
    /// <summary>
    /// An interval axis, which describes the start and end values, plus the step interval between the two.
    /// </summary>
    Interval,

    /// <summary>
    /// A labelled-value axis, which assigns a value to each of a list of name/comment labels.
    /// </summary>
    LabelledValue,

    /// <summary>
    /// A labelled-string axis, which assigns a string to each of a list of name/comment labels.
    /// </summary>
    LabelledString
};
