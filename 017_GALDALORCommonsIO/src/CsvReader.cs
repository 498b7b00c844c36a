/*
 * Reads separator-delimited lines as string arrays and consumes the first line as the header
 * during construction. Fields are split only on the separator character, with no quote handling.
 */
namespace GALDALOR.Commons.IO
{
	using System.IO;

	public class CsvReader : StreamReader
	{
		private int lineNumber;

		public CsvReader(Stream s)
			: base(s)
		{
			this.Separator = ',';
			this.Initialize();
		}

		public CsvReader(Stream s, char separator)
			: base(s)
		{
			this.Separator = separator;
			this.Initialize();
		}

		private void Initialize()
		{
			this.lineNumber = 0;
			if (!this.EndOfStream)
			{
				this.Header = this.ReadRecord();
			}
		}


		public char Separator { get; private set; }

		public int CurrentLineNumber
		{
			get { return this.lineNumber; }
		}

		public string[] Header { get; private set; }


		public string[] ReadRecord()
		{
			if (this.EndOfStream)
			{
				return null;
			}

			var line = this.ReadLine();

			// The header counts as a line, so this is 1 after construction unless the stream was
			// empty.
			this.lineNumber ++;

			return line.Split(this.Separator);
		}
	}
}
