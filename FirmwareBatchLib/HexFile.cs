using System;
using System.Collections.Generic;
using System.IO;

namespace FirmwareBatchTools
{
	/// <summary>
	/// Class that supports writing and reading an intel
	/// split Hex File.
	/// This file sorts all byte information in six kinds
	/// of chunks:
	/// - Data Info (Data to be written) (00)
	/// - End Of File Info (EOF) (01)
	/// - Extended Address Info for 8086 (02)
	/// - Extended Address info for CS:IP (03)
	/// - Address Info for Byte >16 bit (04)
	/// - Start execution Address Info (05)
	/// Every record has a strict format:
	/// ":", length of payload, low address byte, high address byte,
	/// type, payload, checksum.
	/// 
	/// </summary>
	public class HexFile : FileFormat
	{
		/// <summary>
		/// Values are the Intel HEX record type bytes. A record holds the byte count, two address
		/// bytes, the type, the data and a checksum.
		/// </summary>
		private enum RecordType
		{
			mData = 0,
			mLastRec = 1,
			mAdress8086 = 2,
			mAdress_CSIP = 3,
			mAdress_Upper16 = 4,
			mRunstart = 5,
		};
		/// <summary>
		/// Data records carry at most 16 bytes each.
		/// </summary>
		private const int BytesPerHexLine = 16;

		public static byte[] ConvertToByteArray(string hexString)
	    {
            // Two hex characters make one byte. Convert.ToByte throws on a character that is not
            // hex, which ReadFile catches.
            byte[] b = new byte[hexString.Length / 2];
            for (int i = 0; i < b.Length; i++)
            {
                b[i] = Convert.ToByte(hexString.Substring(i * 2, 2), 16);
            }
            return b;
	    }

		public override bool ReadFile(BinaryContainer dest, string fileName)
		{
			ulong currBaseAddr = 0;
			uint currLine = 1;

			try
			{
				using (StreamReader sr = new StreamReader(fileName))
				{
					// Temporarily store parsed lines here
					byte[] hexLine;
					byte checksum;
					
					while (!sr.EndOfStream)
					{
						String line = sr.ReadLine();
						
						// Ignore empty lines
						if (line.Trim().Equals(""))
							continue;

						// Check if line has strict file format
						if (!line.StartsWith(":") || (line.Length < 6) || (line.Length % 2 == 0))
						{
							Logger.Log(Logger.LogLevel.ERROR, "HexFile.ReadFile",
							           "Unknown or invalid file format in \""+fileName+"\" line "+currLine+"!");
							return false;
						}
						
						// convert text information to byte array
	                    hexLine = ConvertToByteArray(line.Substring(1, line.Length - 1));
						
						// Calculate checksum for record
	                    checksum = 0;
						for (uint i = 0; i < hexLine.Length; i++)
							checksum += hexLine[i];
						
						// Length has to be the same as
						// readout length
                        byte length = hexLine[0];
						// Every byte, including the checksum, must sum to 0 modulo 256. The length
						// byte must equal the byte count minus 5: length, two address bytes, type
						// and checksum.
						if (checksum != 0 || length != (hexLine.Length - 5)) {
							Logger.Log(Logger.LogLevel.ERROR, "HexFile.ReadFile",
							           "Unknown or invalid file format in \""+fileName+"\" line "+currLine+"!");
							return false;
						}

						// Check for record type
						switch((RecordType)hexLine[3])
						{
							case RecordType.mData:
								// set data offset (last 16bit) into current address
								currBaseAddr = (currBaseAddr & 0xffff0000) | (uint)(hexLine[1] << 8 | hexLine[2]);
								// Keep only the bytes inside the read window
								ulong firstAddr = currBaseAddr;
								ulong endAddr = currBaseAddr + length;
								if (startWindowEnabled && firstAddr < startWindow)
									firstAddr = startWindow;
								if (endWindowEnabled && endAddr > endWindow + 1)
									endAddr = endWindow + 1;
								if (firstAddr >= endAddr)
									break;
	                            byte[] blobPayload = new byte[endAddr - firstAddr];
                                System.Buffer.BlockCopy(hexLine, 4 + (int)(firstAddr - currBaseAddr), blobPayload, 0, blobPayload.Length);
                           	
								// Create new blob with parsed payload
	                            Blob inputData = new Blob(firstAddr, blobPayload);
	                            dest.AddBlob(inputData);
								break;

							case RecordType.mLastRec:
								// Anything after the end-of-file record is ignored.
								sr.Close();
								return true;

							case RecordType.mAdress_Upper16:
                            	// Check for appendable payload vector
								if(length < 2) {
									Logger.Log(Logger.LogLevel.ERROR, "HexFile.ReadFile",
									           "Invalid payload length in \""+fileName+"\" line "+currLine+"!");
									return false;
								}

								// A type 04 record replaces the upper 16 bits of the base address.
								// For payload 08 00, data records then land at 0x0800xxxx.
								currBaseAddr = (currBaseAddr & 0x0000ffff) | (uint)(hexLine[4] << 24 | hexLine[5] << 16);
								break;

							case RecordType.mRunstart:
								Logger.Log(Logger.LogLevel.WARNING, "HexFile.ReadFile", "Record " + RecordType.mRunstart + " ignored for now. *TODO*");
								break;

							default:
								Logger.Log(Logger.LogLevel.ERROR, "HexFile.ReadFile",
								           "Unsupported record type in \""+fileName+"\" line "+currLine+"!");
	                            return false;
						}
						// The line counter used in errors only advances for non-empty lines, so
						// reported numbers can lag the file after blank lines.
						currLine++;
					}
					sr.Close();
				}
			}
			catch (Exception e)
			{
				Logger.Log(Logger.LogLevel.ERROR, "HexFile.ReadFile", e.Message);
	            return false;
			}
			return true;
		}
		
		/// <summary>
		/// Creates a string of one hex style write record
		/// </summary>
		/// <param name="type">Record type</param>
		/// <param name="addr">Address written into the record</param>
		/// <param name="payload">Record data, only used for data records</param>
		/// <returns>Formatted record line</returns>
		private string GetHexEntry(RecordType type, ulong addr, byte[] payload)
		{
			byte[] start    = new byte[4];
			byte[] checksum = new byte[1];
			
			// Payload Length, high and low byte of the 16bit address, record type
			start[3] = (byte)type;
			
			switch(type)
			{
				case RecordType.mData:
                    // Only the low 16 address bits go into a data record; the upper bits need a
                    // preceding type 04 record.
                    start[0] = (byte)payload.Length;
                    start[1] = (byte)((addr >> 8) & 0xff);
					start[2] = (byte)(addr & 0xff);
					break;
				case RecordType.mLastRec:
					start[0] = 0x00;
					payload = new byte[0];
					break;
				case RecordType.mAdress_Upper16:
                    start[0] = 0x02;
                    start[1] = 0x00;
                    start[2] = 0x00;
                    payload = new byte[2];
                    payload[0] = (byte)((addr >> 24) & 0xff);
                    payload[1] = (byte)((addr >> 16) & 0xff);
					break;
				case RecordType.mRunstart:
                    start[0] = 0x04;
                    payload = new byte[4];
                    payload[0] = (byte)((addr >> 24) & 0xff);
                    payload[1] = (byte)((addr >> 16) & 0xff);
                    payload[2] = (byte)((addr >> 8)  & 0xff);
                    payload[3] = (byte)(addr & 0xff);
					break;
				default:
					throw new Exception("Record Type "+type+" not supported!");
			}

            // Calculate checksum
            for (uint i = 0; i < start.Length; i++)
                checksum[0] -= start[i];
            for (uint i = 0; i < payload.Length; i++)
                checksum[0] -= payload[i];

            // BitConverter gives upper-case hex. The single checksum byte has no '-' to remove.
            return ":" + BitConverter.ToString(start).Replace("-", "") + BitConverter.ToString(payload).Replace("-", "") + BitConverter.ToString(checksum);
		}
		
		/// <summary>
		/// Writes all chunks of the container as Intel hex records
		/// </summary>
		/// <param name="src">Container to be written</param>
		/// <param name="fileName">Output file</param>
		/// <returns>true on success</returns>
		public override bool WriteFile(BinaryContainer src, string fileName)
		{
			/* Determine where to start a blob and where to end
             * We move the first address forward by 2 and start with a new base address block*/
            ulong baseAddr = 0;
            // baseAddr starts at 0, so data below 0x10000 gets no type 04 record; readers assume
            // an upper part of 0.
            ulong addr = 0;
			List<Blob> chunks = src.Chunks;
			
			try
			{
				using(StreamWriter sw = new StreamWriter(fileName))
				{
					// Write all datablocks to imagestream
					// Split written data into records of desired size
					// seperate with baseAdr records in order to avoid 16bit address overflow
					foreach (Blob chunk in chunks)
					{
						// Stop at chunks behind the write window
						if (endWindowEnabled && chunk.Addr > endWindow)
							break;
						
						Blob outChunk = null;
						
						// Cut off data in front of the write window
						if (startWindowEnabled)
						{
							if (chunk.Addr < startWindow)
							{
								if (chunk.Addr + chunk.Length <= startWindow)
									continue;
								
								outChunk = new Blob();
								outChunk.Addr = startWindow;
								// Keeps only the bytes from startWindow onward. For a chunk at
								// 0x100 with length 0x20 and startWindow 0x110, 0x10 bytes are
								// kept.
								byte[] cutData = new byte[chunk.Length - (startWindow - chunk.Addr)];
								Buffer.BlockCopy(chunk.Data, (int)(startWindow - chunk.Addr), cutData, 0, cutData.Length);
								outChunk.Data = cutData;
							}
						}
						
						if (outChunk == null)
							outChunk = chunk;
						
						uint dataSize = outChunk.Length;
						addr = outChunk.Addr;
						// Cut off data behind the write window
						if (endWindowEnabled && addr + dataSize > endWindow + 1)
							dataSize = (uint)(endWindow + 1 - addr);
						uint dataOffset = 0;

						//output the hex-records to the image file
						while (dataSize != 0)
						{
							/* Take the next 16 byte for the next HEX line. */
							uint sectionSize = dataSize;

							/* The number of bytes for the next HEX line is
							   smaller than 16 for the final line. */
							if (sectionSize > BytesPerHexLine)
								sectionSize = BytesPerHexLine;

							// Write base record: Address, Upper 16 bit
							if ((addr & 0xffff0000) != (baseAddr & 0xffff0000)) {
								sw.WriteLine(GetHexEntry(RecordType.mAdress_Upper16, addr, null));
								baseAddr = addr;
							}

							//create a section of Data for the next HEX line and write it to the file
							byte[] sectionBytes = new byte[sectionSize];
							Buffer.BlockCopy(outChunk.Data, (int)dataOffset, sectionBytes, 0, (int)sectionSize);

                            sw.WriteLine(GetHexEntry(RecordType.mData, addr, sectionBytes));

							//prepare for the next line
							dataSize -= sectionSize;
							addr += sectionSize;
							dataOffset += sectionSize;
						}
					}

					//all segments have been written to, so mark the end of the Hex file.
					sw.WriteLine(GetHexEntry(RecordType.mLastRec, 0, null));
				}
			}
			catch (Exception e)
			{
				Logger.Log(Logger.LogLevel.ERROR, "HexFile.WriteFile", e.Message);
	            return false;
			}
			
			return true;
		}

	}
}
