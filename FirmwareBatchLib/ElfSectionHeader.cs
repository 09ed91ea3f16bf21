/*
 * Declares a section header type that inherits byte and endian-aware field access.
 */
namespace FirmwareBatchTools
{
	internal class ElfSectionHeader : BinaryFieldAccess
	{
		public ElfSectionHeader()
		{
		}
	}
}
