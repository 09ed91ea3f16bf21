using System;

namespace FirmwareBatchTools
{
	/// <summary>
	/// A run of bytes placed at a start address. Length is always taken from Data.
	/// </summary>
	public class Blob
	{
		ulong addr;
		byte[] data;
		
		public ulong Addr
		{
			get{return addr;}
			set{addr = value;}
		}
		
		public byte[] Data
		{
			get{return data;}
			set{data = value;}
		}
		
		public uint Length
		{
			get{return (uint)data.Length;}
		}
		
		public Blob()
		{
			data = new byte[0];
			addr = 0;
		}
		
		public Blob(ulong newAddr, byte[] newData)
		{
			data = newData;
			addr = newAddr;
		}

		public bool Merge(Blob input)
		{
			ulong newAddr;
			uint resultOffset;
			uint otherOffset;

			// Blobs that only touch are merged too. For 0x100 with length 0x10 and input at 0x110,
			// the check passes.
			if (addr < input.Addr)
			{
				if (addr + (uint)data.Length < input.Addr)
					return false;
				newAddr = addr;
				resultOffset = 0;
				otherOffset = (uint)(input.Addr - addr);
			}
			else
			{
				if (input.Addr + input.Length < addr)
					return false;
				newAddr = input.Addr;
				resultOffset = (uint)(addr - input.Addr);
				otherOffset = 0;
			}
			// The size covers both ranges from the lower start address to whichever end is higher.
			byte[] merged = new byte[addr + (uint)data.Length < input.Addr + input.Length
				? otherOffset + input.Length
				: resultOffset + (uint)data.Length];
			Buffer.BlockCopy(data, 0, merged, (int)resultOffset, data.Length);
			// The input is copied last, so where the ranges overlap the input bytes replace the
			// existing ones.
			Buffer.BlockCopy(input.Data, 0, merged, (int)otherOffset, (int)input.Length);
			addr = newAddr;
			data = merged;
			return true;
		}
		
		public byte[] GetPartialData(ulong outputAddr, uint outputLength, byte fillByte)
		{
			byte[] output = new byte[outputLength];
		    uint begin = 0;
		    uint copyoffinput = 0;
		    uint copylength = 0;
		
			/* set the beginning of the reault data to standard pad value */
			if (outputAddr < addr)
			{
				// Leading bytes before the blob start are padded. The cast to uint limits this to
				// gaps under 4 GiB.
				begin = ((uint)(addr - outputAddr));

				// reduce if bigger than the requested output length
				if (begin > outputLength)
					begin = outputLength;

				for (uint i = 0; i < begin; output[i++] = fillByte);
		    }

			// The requested range ends before the blob, so the output is all fill bytes.
			if (begin >= outputLength)
				return output;

            // Set final address were first byte should be set:
            // Interesect between outputAddr and Blob addr

            //  /-----------------------\      
            //  |   copyoffinput        |<->|--------> Length
            //  \-----------------------/<->|
            //  |   offset              |<->|
            // addr outputAddr        highAddr
		
			/* Offset in input image */
            if (addr < outputAddr)
                copyoffinput = (uint)(outputAddr - addr);
            // A request starting past the data copies nothing and is all fill bytes.
            if (copyoffinput > data.Length)
                copyoffinput = (uint)data.Length;
			/* Actual number of bytes to copy */
			// outputLength = remaining number of data bytes
			copylength = outputLength - begin;
			
			// Be careful not to exceed data size of data to be written
			if (copyoffinput + copylength > data.Length)
				copylength = (uint)data.Length - copyoffinput;
			
			/* write actual data to resulting Image */
			Buffer.BlockCopy(data, (int)copyoffinput, output, (int)begin, (int)copylength);
			
			begin += copylength;
			
			// Trailing bytes after the blob end are padded with the fill byte.
			for (; begin < outputLength; output[begin++] = fillByte);
			
			return output;
		}
	}
}
