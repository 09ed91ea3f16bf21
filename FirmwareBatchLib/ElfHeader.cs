/*
 * Maps ELF header fields onto inherited byte access: 16 ident bytes at offset 0, type at 16.
 */
namespace FirmwareBatchTools
{
	internal class ElfHeader : BinaryFieldAccess
	{
		private const int EI_NIDENT = 16;
		
		
		public byte[] e_ident
		{
			get{return GetBytes(0, EI_NIDENT);}
			set{SetBytes(0, value);}
		}
		
		public ushort e_type
		{
			get{return GetUInt16(16);}
			set{SetUInt16(16, value);}
		}
	}
}
