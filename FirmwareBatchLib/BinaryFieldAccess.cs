/*
 * Gives subclasses field-level access to a byte array, where every address is relative to
 * baseOffset, so one field layout works wherever the structure starts. Multi-byte integers are
 * built or split one byte at a time in the order set by bigEndian, so results do not depend on the
 * host's byte order.
 */
using System;

namespace FirmwareBatchTools
{
	/// <summary>
	/// Provides helper methods for proper access of binary field areas out of a binary memory container.
	/// It handles endiness and byte field offsets
	/// </summary>
	internal class BinaryFieldAccess
	{
		protected byte[] binaryData;
		
		/// <summary>
		/// Added to every address; for example, baseOffset 64 makes field address 16 read array
		/// index 80.
		/// </summary>
		protected uint baseOffset = 0;
		
		/// <summary>
		/// False by default, so 16 and 32-bit fields are little-endian unless a subclass sets it.
		/// </summary>
		protected bool bigEndian = false;
		
		#region Byte Data Access
		protected byte GetByte(uint addr)
		{
			return binaryData[addr + baseOffset];
		}
		
		protected void SetByte(uint addr, byte value)
		{
			binaryData[addr + baseOffset] = value;
		}
		
		protected byte[] GetBytes(uint addr, uint length)
		{
			byte[] output = new byte[length];
			// Buffer.BlockCopy throws if the range runs past either array's end.
			Buffer.BlockCopy(binaryData, (int)(addr + baseOffset), output, 0, (int)length);
			return output;
		}
		
		protected void SetBytes(uint addr, byte[] data)
		{
			Buffer.BlockCopy(data, 0, binaryData, (int)(addr + baseOffset), data.Length);
		}
		#endregion
		
		#region Int Data Access
		protected ushort GetUInt16(uint addr)
		{
			addr += baseOffset;
			
			if(bigEndian)
				return (ushort)((binaryData[addr++] << 8) + binaryData[addr]);
			else
				return (ushort)(binaryData[addr++] + (binaryData[addr++] << 8));
		}
		
		protected void SetUInt16(uint addr, ushort value)
		{
			addr += baseOffset;
			
			if(bigEndian)
			{
                // >> binds tighter than &, so this stores bits 8 to 15, the high byte, first.
                binaryData[addr++] = (byte)(value >> 8 & 0xff);
                binaryData[addr] = (byte)(value & 0xff);
			}
			else
			{
                binaryData[addr++] = (byte)(value & 0xff);
                binaryData[addr] = (byte)(value >> 8 & 0xff);
			}
		}
		
		protected uint GetUInt32(uint addr)
		{
			addr += baseOffset;
			
			if(bigEndian)
				return (uint)((binaryData[addr++] << 24) + (binaryData[addr++] << 16) + (binaryData[addr++] << 8) + binaryData[addr]);
			else
				return (uint)(binaryData[addr++] + (binaryData[addr++] << 8) + (binaryData[addr++] << 16) + (binaryData[addr] << 24));
		}
		
		protected void SetUInt32(uint addr, uint value)
		{
			addr += baseOffset;
			
			if(bigEndian)
            {
                binaryData[addr++] = (byte)(value >> 24 & 0xff);
                binaryData[addr++] = (byte)(value >> 16 & 0xff);
                binaryData[addr++] = (byte)(value >> 8 & 0xff);
                binaryData[addr] = (byte)(value & 0xff);
            }
	        else
            {
                binaryData[addr++] = (byte)(value & 0xff);
                binaryData[addr++] = (byte)(value >> 8 & 0xff);
                binaryData[addr++] = (byte)(value >> 16 & 0xff);
                binaryData[addr] = (byte)(value >> 24 & 0xff);
            }
		}
		#endregion
	}
}
