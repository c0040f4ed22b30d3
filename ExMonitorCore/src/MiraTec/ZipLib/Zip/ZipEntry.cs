namespace MiraTec.ZipLib.Zip
{
	/// <summary>
	/// An entry of a zip file, named as it is stored in the archive.
	/// </summary>
	public class ZipEntry
	{
		private string name;

		/// <summary>
		/// A zip name uses forward slashes and has no drive letter nor leading slash, so a full
		/// path such as C:\temp\a.txt is stored as temp/a.txt.
		/// </summary>
		public ZipEntry(string name)
		{
			name = name.Replace('\\', '/');
			if (name.Length > 1 && name[1] == ':')
			{
				name = name.Substring(2);
			}
			this.name = name.TrimStart('/');
		}

		public string Name
		{
			get { return name; }
		}
	}
}
