namespace GALDALOR.Commons.IO
{
	using System.IO;

	public abstract class FileSystem
	{
		/// <summary>
		/// Must be assigned before use; nothing here sets a default.
		/// </summary>
		public static FileSystem Local { get; set; }

		public enum FileOpenFlags
		{
			/// Open for reading only.
			ReadOnly,

			/// Open for reading and writing.
			ReadWrite
		} ;

		public abstract Stream OpenFile(string path, FileOpenFlags flags);
	}
}
