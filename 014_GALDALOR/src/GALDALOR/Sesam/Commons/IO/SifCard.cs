namespace GALDALOR.Sesam.Commons.IO
{
	/// <summary>
	/// A formatted SIF card: an ident of up to 8 characters followed by numeric fields.
	/// </summary>
	public class SifCard
	{
		public SifCard(string id)
		{
			this.Ident = id;
			this.Data = new double[0];
		}

		public string Ident { get; private set; }

		/// <summary>
		/// The numeric fields, the first field after the ident at index 0.
		/// </summary>
		public double[] Data { get; private set; }

		/// <summary>
		/// The number of numeric fields.
		/// </summary>
		public int Length
		{
			get { return this.Data.Length; }
		}

		/// <summary>
		/// The line of the file the card starts on, 0 when it was not read from a file.
		/// </summary>
		public int LineNumber { get; set; }

		public double this[int index]
		{
			get { return this.Data[index]; }
			set { this.Data[index] = value; }
		}

		public void SetData(params double[] data)
		{
			this.Data = data;
		}

		public virtual void Write(SifWriter writer)
		{
			writer.WriteCard(this.Ident, this.Data);
		}
	}
}
