namespace MiraTec.ZipLib.Zip
{
	/// <summary>
	/// This enum represents the known compression methods for entries
	/// Currently only Store and Deflate are supported
	/// </summary>
	public enum CompressionMethod
	{
		/// <summary>
		/// Compression method 'Stored' for uncompressed entries
		/// </summary>
		Stored =  0,
		/// <summary>
		/// Compression method 'Deflated' with inflation
		/// </summary>
		Deflated = 8
	}
}
