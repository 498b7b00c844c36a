/*
 * A SIF card that also holds text lines, written after its numeric line.
 */
namespace GALDALOR.Sesam.Commons.IO
{
	public class SifTextCard : SifCard
	{
		public SifTextCard(string id)
			: base(id)
		{
		}

		public string Text { get; set; }

		public override void Write(SifWriter writer)
		{
			writer.WriteTextCard(this.Ident, this.Text, this.Data);
		}
	}
}
