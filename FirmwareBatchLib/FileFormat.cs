using System;

namespace FirmwareBatchTools
{
	/// <summary>
	/// Most basic abstract class for the handling of all
	/// implemented binary file formats.
	/// Derived classes should support further functionality
	/// </summary>
	public abstract class FileFormat
	{
		/// <summary>
		/// Indexes line up with FileTypes, so the matched index is cast straight to the enum.
		/// Entries have to stay in the same order as the enum.
		/// </summary>
		public static readonly string[] FileTypesString = {
			"UNDEFINED",
			"IHEX",
			"BIN"
		};
		
		public enum FileTypes {
			UNDEFINED,
			IHEX_FILE,
			BIN_FILE,
			S19_FILE,
			ELF_FILE
		}
		
		public static FileTypes GetFileType(string input)
		{
			// Matching is case-insensitive. Only the names in FileTypesString can match; anything
			// else gives UNDEFINED.
			input = input.ToUpper();
			
			for (int i = 0; i < FileTypesString.Length; i++) {
				if (FileTypesString[i].Equals(input)) {
					return (FileTypes)i;
				}
			}
			
			return FileTypes.UNDEFINED;
		}
		
		public abstract bool ReadFile(BinaryContainer dest, string fileName);
		public abstract bool WriteFile(BinaryContainer src, string fileName);
		#region Read/Write Window Handling
		
		/// <summary>
		/// Window limits apply only while their enable flag is set. Both limits are inclusive byte
		/// addresses.
		/// </summary>
		protected bool startWindowEnabled = false;
		protected bool endWindowEnabled = false;
		
		protected ulong startWindow = 0;
		protected ulong endWindow = 0;
		
		/// <summary>
		/// Info flag on whether the parser shall use the
		/// start window address specified in the class instance.
		/// </summary>
		public bool StartWindowEnabled
		{
			get{return startWindowEnabled;}
			set{startWindowEnabled = value;}
		}
		
		/// <summary>
		/// Info flag on whether the parser shall use the
		/// end window address specified in the class instance.
		/// </summary>
		public bool EndWindowEnabled
		{
			get{return endWindowEnabled;}
			set{endWindowEnabled = value;}
		}
		
		/// <summary>
		/// Start address where parsing and writing data shall
		/// start.
		/// </summary>
		public ulong StartWindow
		{
			get{return startWindow;}
			set{startWindow = value;}
		}
		
		/// <summary>
		/// End address where parsing and writing data
		/// should stop.
		/// </summary>
		public ulong EndWindow
		{
			get{return endWindow;}
			set{endWindow = value;}
		}
		#endregion
	}
}
