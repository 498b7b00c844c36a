namespace GALDALOR.Sesam.Commons.ElementModel
{
	/// <summary>
	/// Direction of a web; Negative is the default zero value.
	/// </summary>
	public enum WebOrientation
	{
		Negative = 0,
		Positive = 1
	}
}
