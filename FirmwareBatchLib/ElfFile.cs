/*
 * Declares an empty ElfFile type with only a parameterless constructor.
 */
namespace FirmwareBatchTools
{
	internal class ElfFile
	{
		public ElfFile()
		{
		}
	}
}
