using System.Collections.Generic;
using System.IO;
using System.Linq;
using System;

namespace FirmwareBatchTools
{
	/// <summary>
	/// This file format only supports one binary chunk and
	/// associates the first file byte with base address 0x0.
	/// </summary>
	internal class BinFile : FileFormat
	{
		public override bool ReadFile(BinaryContainer dest, string fileName)
		{
			try
			{
				using (FileStream input = new FileStream(fileName, FileMode.Open, FileAccess.Read))
	            {
	                BinaryReader inReader = new BinaryReader(input);
	
	                ulong inputLength = (ulong)input.Length;
					
					// An empty file adds nothing and still counts as success.
					if (inputLength == 0)
						return true;
	                
	                // Set default start address to beginning of file
	                ulong startAddr = 0;
	                
	                // Set default end address to last available byte in the
	                // binary file
	                ulong endAddr = inputLength - 1;
	                
	                // See if user wanted to change the read read window
	                // Check that start address in inside the file
	                if (startWindowEnabled)
	                {
	                    if (startWindow > endAddr)
	                    {
	                        Logger.Log(Logger.LogLevel.ERROR, "BinFile.ReadFile", "Desired read start address (" + startWindow
	                            + ") is bigger than the last byte address (" + endAddr + ")");
	                        return false;
	                    }
	                    startAddr = startWindow;
	                }
	                
	                if (endWindowEnabled)
	                {
	                    // The window must lie inside the file. endWindow is inclusive and may not
	                    // exceed the last byte index.
	                    if ((endWindow > endAddr))
	                    {
	                        Logger.Log(Logger.LogLevel.ERROR, "BinFile.ReadFile", "Desired read end address (" + endWindow
	                            + ") is bigger than the last byte address (" + endAddr + ")");
	                        return false;
	                    }
	                    endAddr = endWindow;
	                }
	
	                // Tell over the address from where this file was initialized
	                // First jump to the start address of the binary data, so that the desired next read operation
	                // will output the first byte at position "startAddr"
	                input.Seek((long)startAddr, SeekOrigin.Begin);
					
	                // The first file byte is address 0, so the bytes keep their place in the file.
	                Blob currBlob = new Blob(startAddr, inReader.ReadBytes((int)(endAddr-startAddr+1)));
					dest.AddBlob(currBlob);
	                
	                inReader.Close();
	            }
			}
			catch (Exception e)
			{
				Logger.Log(Logger.LogLevel.ERROR, "BinFile.ReadFile", e.Message);
	            return false;
			}
        	
			return true;
		}

		public override bool WriteFile(BinaryContainer src, string fileName)
		{
			List<Blob> chunks = src.Chunks;
			
			// Set domain to be written to file
			ulong startAddr = 0;
			ulong endAddr = 0;
			
			if (chunks.Count > 0)
			{
				startAddr = chunks.ElementAt(0).Addr;
				Blob lastChunk = chunks.ElementAt(chunks.Count - 1);
				// End is inclusive: the address of the last byte of the last chunk.
				endAddr = lastChunk.Addr + lastChunk.Length - 1;
			}
			
			// Reduce to the desired write window
			if (startWindowEnabled)
				startAddr = startWindow;
			// Windows replace the chunk range rather than only narrowing it, so output can extend
			// past the data and be padded with the fill byte.
			if (endWindowEnabled)
				endAddr = endWindow;
			
			// With no chunks and no windows, start and end are both 0 and one fill byte is
			// written.
			if (endAddr < startAddr)
			{
				Logger.Log(Logger.LogLevel.ERROR, "BinFile.WriteFile", "Calculated start address (" + startAddr
					+ ") is bigger than the end address (" + endAddr + ")");
				return false;
			}
			
			// Unset memory areas are filled with the fill byte
			byte[] output = src.ReadMemArea(startAddr, (uint)(endAddr - startAddr + 1));
			
			try
			{
				File.WriteAllBytes(fileName, output);
			}
			catch (Exception e)
			{
				Logger.Log(Logger.LogLevel.ERROR, "BinFile.WriteFile", e.Message);
				return false;
			}
			
			return true;
		}
	}
}
