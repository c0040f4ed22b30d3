namespace MiraTec.ZipLib.Checksums
{
	/// <summary>
	/// Interface to compute a data checksum used by checked input/output streams.
	/// A data checksum can be updated by one byte or with a byte array. After each
	/// update the value of the current checksum can be returned by calling
	/// getValue. The complete checksum object can also be reset so it can be
	/// used again with new data.
	/// </summary>
	public interface IChecksum
	{
		/// <returns> The current checksum value.
		/// </returns>
		long Value 
		{
			// The value is kept in a long so that an unsigned 32-bit checksum fits without turning
			// negative.
			get;
		}
		
		/// <summary> Resets the checksum to its initial value.</summary>
		void  Reset();
		
		/// <summary> Updates the checksum with the specified byte (the byte is taken as the lower 8 bits of val).
		/// 
		/// </summary>
		/// <param name="">bval the byte is taken as the lower 8 bits of val and used to update the checksum.
		/// </param>
		void  Update(int bval);
		
		/// <summary> Adds the specified byte array to the checksum.<p>
		/// 
		/// If the the byte array is null, the checksum value will remain unchanged.</p>
		/// 
		/// </summary>
		/// <param name="">buf the buffer which contains the data
		/// </param>
		void  Update(byte[] buffer);
		
		/// <summary> Updates the checksum with the bytes from the specified array.<p>
		/// 
		/// If the buffer is null the checksum remains unchanged.</p>
		/// <p>
		/// If <code>off</code> is less than zero or <code>off</code> plus
		/// <code>len</code> is bigger that the length of the buffer an
		/// ArrayOutOfBoundsException is thrown
		/// </p>
		/// 
		/// </summary>
		/// <param name="buf the source of the data">
		/// </param>
		/// <param name="off offset to start at in the source buffer">
		/// </param>
		/// <param name="len how many bytes to use from the source buffer">
		/// </param>
		void  Update(byte[] buf, int off, int len);
	}
}
