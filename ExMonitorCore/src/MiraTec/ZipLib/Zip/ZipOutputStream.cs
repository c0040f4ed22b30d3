using System.IO;
using System.IO.Compression;

namespace MiraTec.ZipLib.Zip
{
	/// <summary>
	/// Writes entries into a zip file; the compression is the framework's (System.IO.Compression).
	/// </summary>
	public class ZipOutputStream
	{
		private ZipArchive archive;
		private ZipEntry pendingEntry;
		private Stream entryStream;
		private int level = 6;

		public ZipOutputStream(Stream baseOutputStream)
		{
			archive = new ZipArchive(baseOutputStream, ZipArchiveMode.Create);
		}

		public void PutNextEntry(ZipEntry entry)
		{
			CloseEntry();
			pendingEntry = entry;
		}

		/// <summary>
		/// Sets the level from 0 (stored) to 9 (best); the entry is opened at its first write, so
		/// a level set after PutNextEntry still applies to that entry. (Mono's System.IO.Compression
		/// deflates at one level whatever it is given.)
		/// </summary>
		public void SetLevel(int level)
		{
			this.level = level;
		}

		public void Write(byte[] buffer, int offset, int count)
		{
			OpenEntry();
			entryStream.Write(buffer, offset, count);
		}

		public void Finish()
		{
			OpenEntry();
			CloseEntry();
		}

		public void Close()
		{
			Finish();
			if (archive != null)
			{
				archive.Dispose();
				archive = null;
			}
		}

		private void OpenEntry()
		{
			if (pendingEntry == null)
			{
				return;
			}
			CompressionLevel compression = level == 0 ? CompressionLevel.NoCompression : level < 6 ? CompressionLevel.Fastest : CompressionLevel.Optimal;
			entryStream = archive.CreateEntry(pendingEntry.Name, compression).Open();
			pendingEntry = null;
		}

		private void CloseEntry()
		{
			if (entryStream != null)
			{
				entryStream.Close();
				entryStream = null;
			}
		}
	}
}
