/* Stand-in for the Windows shell's Shell32.dll under Mono: SHChangeNotify does nothing, as there is no Explorer here to refresh. */

void SHChangeNotify(unsigned int wEventId, unsigned int uFlags, void *dwItem1, void *dwItem2)
{
}
