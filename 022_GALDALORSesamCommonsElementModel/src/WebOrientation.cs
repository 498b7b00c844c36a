namespace GALDALOR.Sesam.Commons.ElementModel
{
	/// <summary>
	/// Direction of a web; Negative is the default zero value. Left and Right are the same
	/// directions by the names channel sections use.
	/// </summary>
	public enum WebOrientation
	{
		Negative = 0,
		Positive = 1,
		Left = Negative,
		Right = Positive
	}
}
