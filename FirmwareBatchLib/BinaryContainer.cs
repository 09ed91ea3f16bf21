using System.Collections.Generic;
using System.Linq;
using System;

namespace FirmwareBatchTools
{
	/// <summary>
	/// Holds image data as a list of chunks kept sorted by ascending address. ReadMemArea and
	/// DelMemArea stop early on the first chunk past the area, so that order has to hold.
	/// </summary>
	public class BinaryContainer
	{
		List<Blob> chunks = new List<Blob>();
		private byte fillByte = 0xFF;

		public byte FillByte
		{
			get{return fillByte;}
			set{fillByte = value;}
		}
		
		public List<Blob> Chunks {
			// Returns a shallow copy of the list. Callers can reorder it without harm, but the
			// Blob objects are shared, so changing Addr or Data on one changes the container.
			get{return new List<Blob>(chunks);}
		}
		
		/// <summary>
		/// Adds a block blob to the common blob list.
		/// This blob can either be a new blob inserted at
		/// the right position within this blos list or
		/// existing blobs are extended or merged.
		/// The order from lowest to highest blob address is non changeable
		/// and will be taken care about.
		/// </summary>
		/// <param name="data">Blob to be added/merged</param>
		public void AddBlob(Blob data)
		{
			// When list is empty, just add the blob to the list
			if (chunks.Count == 0) {
				chunks.Add(data);
				return;
			}
			// Walks from the highest chunk down. Appends at high addresses, the common case for
			// files read in order, then end after a single comparison.
			for (int i = chunks.Count - 1; i >= 0; i--) {
				
				// Current blob in list
				Blob tmp = chunks.ElementAt(i);
				
				// Touching counts as overlap: a blob starting exactly at tmp.Addr + tmp.Length
				// merges instead of being inserted. For example, tmp at 0x100 with length 0x10
				// absorbs a blob at 0x110.
				if (data.Addr > tmp.Addr + tmp.Length) {
					// insert new data blob in list after current blob
					chunks.Insert(i + 1, data);
					return;
				}
				else if (data.Addr >= tmp.Addr && data.Addr <= tmp.Addr + tmp.Length) {
					// Just merge data with current blob 
					tmp.Merge(data);
					return;
				}
				else if (tmp.Addr >= data.Addr && tmp.Addr <= data.Addr + data.Length) {
					// merge new input data into the current tmp blob
					tmp.Merge(data);
					// jump into the next blob block comparison with another
					// existing blob to make sure that the newly added
					// blob does not isn't reaching further.
					data = tmp;
					// The merged chunk is removed and carried on as data, so the next lower chunk
					// is checked against the widened range. A blob that bridges several chunks
					// ends up as one chunk.
					chunks.Remove(tmp);
				}
				else if (data.Addr + data.Length <= tmp.Addr) {
					// Inserts only when the previous chunk ends strictly before the new blob.
					// Otherwise the loop goes on so the lower chunk can merge it.
					if (i > 0 && chunks.ElementAt(i-1).Addr + chunks.ElementAt(i-1).Length < data.Addr) {
						chunks.Insert(i, data);
						return;
					}
				}
			}
			// Blob lies before or reaches over the first stored blob
			chunks.Insert(0, data);
		}
		
		/// <summary>
		/// Deletes a chunk from the selection of available chunks
		/// If chunk is not available function returns false
		/// </summary>
		/// <param name="data">Blob<ref> input</param>
		/// <returns>Returns success value</returns>
		public bool DelChunk(ref Blob data)
		{
			return chunks.Remove(data);
		}
		
		/// <summary>
		/// Deletes a memory area on the currently stored blob chunks
		/// All affected blob chunks will be patched and replaced by an equvialent
		/// blob chunk
		/// </summary>
		/// <param name="addr">Start address of the memory area to be removed</param>
		/// <param name="length">Length of the memory area to be removed</param>
		public void DelMemArea(ulong addr, uint length)
		{
			// i is adjusted by hand when a chunk is removed, so a foreach cannot be used here.
			for (int i = 0; i < chunks.Count; i++)
			{
				Blob tmp = chunks[i];
				ulong chunkAddr = tmp.Addr;
				uint chunkLength = tmp.Length;
				ulong chunkEndAddr = chunkAddr + chunkLength;
				ulong memEndAddr = addr + length;
				
				// Chunks are sorted, so no later chunk can overlap the area either.
				if (chunkAddr >= memEndAddr)
					// chunks behind the memory area - do not modify
					return;
				
				if ((memEndAddr > chunkAddr) && (chunkEndAddr > addr))
				{
					// Part of data should be discarded, create new blob
					// for the created blob data
					byte[] mem;
					
					// A lower remainder exists. For chunk 0x100..0x120 and area 0x108..0x110, mem
					// holds the 8 bytes from 0x100 to 0x107.
					if (addr > chunkAddr) {
						// Create new blob through the already allocated buffer of tmp
						mem = new byte[addr-chunkAddr];
						Buffer.BlockCopy(tmp.Data, 0, mem, 0, mem.Length);
						
						if (chunkEndAddr > memEndAddr) {
							// data below and above the deleted memory area
							// create a new chunk and insert it into the stored chunks
							// higher data chunk will be done below so that a insert into the chunk will
							// be enough to proceed
							Blob newBlob = new Blob(chunkAddr, mem);
							// The lower part goes in as a new chunk before tmp, which then becomes
							// the upper part below. The list stays ordered, with tmp now at index
							// i+1.
							chunks.Insert(i, newBlob);
						}
						else {
							// only data below the deleted memory area remains
							tmp.Data = mem;
						}
					}
					
					if (chunkEndAddr > memEndAddr) {
						// data above the deleted memory area chunk
						mem = new byte[chunkEndAddr-memEndAddr];
						// The offset is taken in the original tmp.Data, which is why tmp.Data is
						// only replaced after the copy when a lower part was split off.
						Buffer.BlockCopy(tmp.Data, (int)(memEndAddr-chunkAddr), mem, 0, mem.Length);
						
						// hight chunk becomes the current chunk but with adapted base addr and data
						tmp.Addr = memEndAddr;
						tmp.Data = mem;
						// An upper remainder means the area ends inside this chunk, so no later
						// chunk can be affected.
						return;
					}
					else if (addr <= chunkAddr) {
						// chunk lies completely inside the deleted memory area
						chunks.RemoveAt(i);
						// Undoes the loop increment so the chunk that moved into slot i is checked
						// as well.
						i--;
					}
				}
			}
		}
		
		/// <summary>
		/// Efficiently sets all entries of an array to the input value
		/// </summary>
		/// <param name="array">Array to be filled</param>
		/// <param name="elem">Value to be written into all array cells</param>
		/// <typeparam name="T">Data type</typeparam>
		public static void ArraySet<T>(T[] array, T elem)
		{
			// storage array length
			int arrayLength = array.Length;

		    // Empty arrays return here because the code below writes array[0].
		    if (arrayLength == 0) return;

			// initialize first array element manually,
			// since there is no faster way to copy it over
		    array[0] = elem;

			// index of the first unused array cell
		    int unfilled = 1;

			// array size counter
		    int fill;
			
			// While we have not yet passed the second half of the array
		    while (unfilled <= arrayLength/2) {

				// Number of already filled array cells
		        fill = unfilled;

				// Copy the filled part directly behind itself
		        Array.Copy(array, 0, array, unfilled, fill);
    
				// Filled part has doubled
		        unfilled += fill;
		    }
    
		    // Copies the remaining tail, which is always no more than the filled prefix. For
		    // length 10 the filled part grows 1, 2, 4, 8, then 2 more bytes are copied.
		    Array.Copy(array, 0, array, unfilled, arrayLength - unfilled);
		}
		
		/// <summary>
		/// Reads a memory area out of the chunk block
		/// </summary>
		/// <param name="addr">Address where memory should start at</param>
		/// <param name="length">Total number of bytes</param>
		/// <returns>Returned byte chunk</returns>
		public byte[] ReadMemArea(ulong addr, uint length)
		{
			// Bytes not covered by any chunk keep fillByte.
			byte[] output = new byte[length];
			
			// Initialize output with fillByte
			ArraySet(output, fillByte);
			
			foreach (Blob tmp in chunks)
			{
				ulong chunkAddr = tmp.Addr;
				uint chunkLength = tmp.Length;
				ulong chunkEndAddr = chunkAddr + chunkLength;
				// addr + length can wrap for addresses near ulong.MaxValue.
				ulong memEndAddr = addr + length;
				
				// Is chunk out of desired memory area?
				// Works under the assumption that chunk lists are always
				// ascending ordered!
				if (chunkAddr >= memEndAddr)
					break;
				
				// only enter if chunk is an element of the desired memory area
				if ((memEndAddr > chunkAddr) && (chunkEndAddr > addr))
				{
					int blobStart;
					// The casts to int assume chunks and the requested area stay below 2 GiB.
					int totalBlobLength = (int)chunkLength;
					int outputStart;
					
					// Calcualte start offset
					if (chunkAddr > addr) {
						// Is area in the middle
						blobStart = 0;
						outputStart = (int)(chunkAddr - addr);
					}
					else {
						blobStart = (int)(addr - chunkAddr);
						outputStart = 0;
						totalBlobLength -= blobStart;
					}
					
					// Calculate total number of bytes to be copied
					if (chunkEndAddr > memEndAddr) {
						// Trims the end of the chunk that lies past the requested area, after the
						// start trim above.
						totalBlobLength -= (int)(chunkEndAddr-memEndAddr);
					}
					
					// Copy chunk over
					Buffer.BlockCopy(tmp.Data, blobStart, output, outputStart, totalBlobLength);
				}
			}
			
			return output;
		}
		
		/// <summary>
		/// Merges another container into this one.
		/// Currently all of the other containers data will
		/// be appended to this container.
		/// </summary>
		/// <param name="inputContainer">Input file</param>
		/// <returns>true on success</returns>
		/// <remarks>Data is only copied in the general Blob structure. Source send content
		/// should not be altered</remarks>
		public bool Merge(BinaryContainer inputContainer)
		{
			// Container consits of a list of blobs. These
			// blobs will be added to our own chunk list
			List<Blob> chunkList = inputContainer.Chunks;
			for (int i = 0; i < chunkList.Count; i++) {
				Blob chunk = chunkList.ElementAt(i);
				// A new Blob is added, so merging into or shifting this container leaves the
				// chunks of inputContainer as they are.
				AddBlob(new Blob(chunk.Addr, chunk.Data));
			}
			
			// Always returns true.
			return true;
		}
		
		
		/****** Value manipulation methods ******/
		/// <summary>
		/// Shifts container address by the offset.
		/// Performs a bundle operation on all stored chunks
		/// </summary>
		/// <param name="offset">Container Address offset</param>
		/// <returns>true, if successful; false otherwise</returns>
		public bool Shift(int offset)
		{
			// The negative case widens to long before negating, so int.MinValue does not overflow.
			ulong offsetAbs;
			
			if (offset < 0)
				offsetAbs = (ulong)(-(long)offset);
			else
				offsetAbs = (ulong)offset;

			// On failure, chunks handled before the error keep their shifted addresses, so the
			// container is left partly shifted.
			foreach (Blob chunk in chunks)
			{
				ulong addr = chunk.Addr;
				
				if (offset < 0) {
					if (offsetAbs > addr) {
                    	Logger.Log(Logger.LogLevel.ERROR, "BinaryContainer.Shift():", "Address underflow: "+addr+" - "+offsetAbs+" = "+(addr-offsetAbs));
						return false;
					}
					addr -= offsetAbs;
				}
				else {
					addr += offsetAbs;
					// Unsigned addition wraps on overflow. A result smaller than the start shows
					// that it wrapped.
					if (addr < chunk.Addr) {
                    	Logger.Log(Logger.LogLevel.ERROR, "BinaryContainer.Shift():", "Address overflow: "+chunk.Addr+" + "+offsetAbs+" = "+addr);
						return false;
					}
				}
				
				chunk.Addr = addr;
			}
			
			return true;
		}
	}
}
