/*
 * Turns the value of a named variable into bytes and adds them as a blob at a computed address in
 * a binary container. LoadSpecificSettings and StoreSpecificSettings use the same keys under
 * settingsBase, so stored settings load back unchanged, except that an invalid integer size is
 * reset to 1. Run resolves the variable and the address through KeysValues. It then builds the
 * bytes either as UTF-8 text, optionally truncated or padded, or as an integer of 1, 2, 4 or 8
 * bytes in the chosen byte order. An exception anywhere in Run is logged and returned as FAILED
 * rather than thrown.
 */
using System;
using System.Text;

namespace FirmwareBatchTools
{
	public class TaskWriteVariable : Task
	{
		// ---------------------------------------------------------------------
		// member variables
		// ---------------------------------------------------------------------

		private string variableName = "";
		private string variableWriteAddress = "0";

		private bool textMode = true; // true=text, false=integer
		private bool textMaxBytesEnabled = false;
		private string textMaxBytes = "";
		private bool textFillByteEnabled = false;
		private string textFillByte = "0x00";

		/// <summary>
		/// Byte width of the written integer. LoadSpecificSettings accepts only 1, 2, 4 or 8, and
		/// Run rejects any other value.
		/// </summary>
		private uint integerSize = 1;
		private bool integerBigEndian = false;



		// ---------------------------------------------------------------------
		// public properties
		// ---------------------------------------------------------------------
		public string VariableName
		{
			get { return variableName; }
			set { variableName = value; }
		}

		public string VariableWriteAddress
		{
			get { return variableWriteAddress; }
			set { variableWriteAddress = value; }
		}


		public bool TextMode
		{
			get { return textMode; }
			set { textMode = value; }
		}

		public bool TextMaxBytesEnabled
		{
			get { return textMaxBytesEnabled; }
			set { textMaxBytesEnabled = value; }
		}

		public string TextMaxBytes
		{
			get { return textMaxBytes; }
			set { textMaxBytes = value; }
		}

		public bool TextFillByteEnabled
		{
			get { return textFillByteEnabled; }
			set { textFillByteEnabled = value; }
		}

		public string TextFillByte
		{
			get { return textFillByte; }
			set { textFillByte = value; }
		}


		public uint IntegerSize
		{
			get { return integerSize; }
			set { integerSize = value; }
		}

		public bool IntegerBigEndian
		{
			get { return integerBigEndian; }
			set { integerBigEndian = value; }
		}

		/// <summary>
		/// Builds three summary lines: task type, source variable and target address, and mode
		/// details. For example, text mode with both options enabled gives "Text mode (MaxBytes=16
		/// FillByte=0xFF)".
		/// </summary>
		public override string[] GetTaskInfoLines()
		{
			string[] lines =
			{
				"Task Type: " + Task.TaskTypesDisplay[(int)taskType],
				"Write %" + variableName + "% to " + variableWriteAddress,
				textMode
				? "Text mode (" + (textMaxBytesEnabled ? "MaxBytes=" + textMaxBytes : "") + (textFillByteEnabled ? " FillByte=" + textFillByte + ")" : ")")
				: "Integer mode (" + integerSize + "B, " + (integerBigEndian ? "BigEndian" : "LittleEndian") + ")"
			};
			return lines;
		}

		protected override bool LoadSpecificSettings()
		{
			variableName = projectFile.GetString(settingsBase + "/Variable.Name", "", true);
			variableWriteAddress = projectFile.GetString(settingsBase + "/Variable.WriteAddress", "0", true);

			textMode = projectFile.GetBool(settingsBase + "/Mode.Text", true);
			textMaxBytesEnabled = projectFile.GetBool(settingsBase + "/Text.MaxBytesEnabled", false);
			textMaxBytes = projectFile.GetString(settingsBase + "/Text.MaxBytes", "", true);
			textFillByteEnabled = projectFile.GetBool(settingsBase + "/Text.FillByteEnabled", false);
			textFillByte = projectFile.GetString(settingsBase + "/Text.FillByte", "", true);

			integerSize = projectFile.GetUInt32(settingsBase + "/Integer.Size", 1);
			// Any other width from the project file is replaced by 1 with a warning, so Run's
			// default case is reached only when IntegerSize is set directly.
			if (integerSize != 1 && integerSize != 2 && integerSize != 4 && integerSize != 8)
			{
				Logger.Log(Logger.LogLevel.WARNING, "TaskWriteVariable.LoadSpecificSettings", "integerSize=" + integerSize + " is invalid, will be set to 1");
				integerSize = 1;
			}
			integerBigEndian = projectFile.GetBool(settingsBase + "/Integer.BigEndian", false);

			return true;
		}

		protected override bool StoreSpecificSettings()
		{
			projectFile.StoreString(settingsBase + "/Variable.Name", variableName);
			projectFile.StoreString(settingsBase + "/Variable.WriteAddress", variableWriteAddress);

			projectFile.StoreBool(settingsBase + "/Mode.Text", textMode);
			projectFile.StoreBool(settingsBase + "/Text.MaxBytesEnabled", textMaxBytesEnabled);
			projectFile.StoreString(settingsBase + "/Text.MaxBytes", textMaxBytes);
			projectFile.StoreBool(settingsBase + "/Text.FillByteEnabled", textFillByteEnabled);
			projectFile.StoreString(settingsBase + "/Text.FillByte", textFillByte);

			projectFile.StoreUInt32(settingsBase + "/Integer.Size", integerSize);
			projectFile.StoreBool(settingsBase + "/Integer.BigEndian", integerBigEndian);

			return true;
		}


		/// <summary>
		/// Returns SUCCESS only after the blob has been added. Resolving, calculating or building
		/// can throw, and that path logs the message and yields FAILED.
		/// </summary>
		public override Task.RunResult Run(KeysValues variables, BinaryContainer binaryContainer)
		{
			try
			{
				//value to write from
				string valueToWrite = variables.InsertVariables("%" + variableName + "%");

				//where to write
				ulong writeAddress = (ulong)variables.Calculate(variables.InsertVariables(variableWriteAddress));


				byte[] buffer;

				if (textMode)
				{
					//convert value to data blocks
					uint maxBytes = 0;
					byte fillByte = 0;
					// The fill option also needs maxBytes, because it sets the padded length, so
					// the limit is calculated when either option is on.
					if (textMaxBytesEnabled || textFillByteEnabled)
						maxBytes = (uint)variables.Calculate(variables.InsertVariables(textMaxBytes));
					if (textFillByteEnabled)
						fillByte = (byte)variables.Calculate(variables.InsertVariables(textFillByte));

					// The length is counted in UTF-8 bytes, not characters, so "é" counts as 2
					// toward maxBytes.
					byte[] text = Encoding.UTF8.GetBytes(valueToWrite);

					int bytesToCopy = text.Length;
					// With the limit on, longer text is cut to its first maxBytes bytes, for
					// example "ABCDE" with maxBytes=3 gives 41 42 43. Shorter text is not padded
					// unless fill is also enabled.
					if (textMaxBytesEnabled && text.Length > maxBytes)
					{
						bytesToCopy = (int)maxBytes;
						buffer = new byte[maxBytes];
					}
					else if (textFillByteEnabled)
					{
						// When the text is not longer than maxBytes, the buffer is padded to
						// maxBytes. For example, "AB" with maxBytes=4 and fill 0xFF gives 41 42 FF
						// FF. A longer text is written whole.
						buffer = new byte[Math.Max(maxBytes, (uint)text.Length)];
					}
					else
					{
						buffer = new byte[text.Length];
					}

					// The whole buffer is filled first, then the text is copied over its start, so
					// only the bytes after the text keep the fill value.
					if (textFillByteEnabled) BinaryContainer.ArraySet(buffer, fillByte);

					Buffer.BlockCopy(text, 0, buffer, 0, bytesToCopy);
				}
				else
				{
					// In integer mode the variable's value is evaluated as an expression, not
					// written as text.
					long value = variables.Calculate(valueToWrite);
					buffer = new byte[integerSize];
					switch (integerSize)
					{
						case 1:
							// Casting keeps only the low byte, so 0x1FF is written as FF.
							buffer[0] = (byte)value;
							break;

						case 2:
							// Bytes are taken by shifting and masking the 64-bit value. 0x1234
							// gives 12 34 in big endian and 34 12 in little endian, and -1 gives
							// FF FF either way.
							if (integerBigEndian)
							{
								buffer[0] = (byte)((value >> 8) & 0xff);
								buffer[1] = (byte)((value >> 0) & 0xff);
							}
							else
							{
								buffer[0] = (byte)((value >> 0) & 0xff);
								buffer[1] = (byte)((value >> 8) & 0xff);
							}
							break;

						case 4:
							if (integerBigEndian)
							{
								buffer[0] = (byte)((value >> 24) & 0xff);
								buffer[1] = (byte)((value >> 16) & 0xff);
								buffer[2] = (byte)((value >> 8) & 0xff);
								buffer[3] = (byte)((value >> 0) & 0xff);
							}
							else
							{
								buffer[0] = (byte)((value >> 0) & 0xff);
								buffer[1] = (byte)((value >> 8) & 0xff);
								buffer[2] = (byte)((value >> 16) & 0xff);
								buffer[3] = (byte)((value >> 24) & 0xff);
							}
							break;

						case 8:
							if (integerBigEndian)
							{
								buffer[0] = (byte)((value >> 56) & 0xff);
								buffer[1] = (byte)((value >> 48) & 0xff);
								buffer[2] = (byte)((value >> 40) & 0xff);
								buffer[3] = (byte)((value >> 32) & 0xff);

								buffer[4] = (byte)((value >> 24) & 0xff);
								buffer[5] = (byte)((value >> 16) & 0xff);
								buffer[6] = (byte)((value >> 8) & 0xff);
								buffer[7] = (byte)((value >> 0) & 0xff);
							}
							else
							{
								buffer[0] = (byte)((value >> 0) & 0xff);
								buffer[1] = (byte)((value >> 8) & 0xff);
								buffer[2] = (byte)((value >> 16) & 0xff);
								buffer[3] = (byte)((value >> 24) & 0xff);

								buffer[4] = (byte)((value >> 32) & 0xff);
								buffer[5] = (byte)((value >> 40) & 0xff);
								buffer[6] = (byte)((value >> 48) & 0xff);
								buffer[7] = (byte)((value >> 56) & 0xff);
							}
							break;

						// The catch below turns this into a logged FAILED result.
						default:
							throw new Exception("Invalid integerSize (" + integerSize + ")");
					}
				}

				// The blob starts at writeAddress and its length is the buffer length chosen
				// above.
				Blob blob = new Blob(writeAddress, buffer);
				binaryContainer.AddBlob(blob);
			}
			catch (Exception ex)
			{
				Logger.Log(Logger.LogLevel.ERROR, "TaskWriteVariable.Run", ex.Message);
				return Task.RunResult.FAILED;
			}
			return Task.RunResult.SUCCESS;
		}

		/// <summary>
		/// No follow-up work is done after a run, whatever the result.
		/// </summary>
		public override void RunComplete(Task.RunResult result)
		{
			Logger.Log(Logger.LogLevel.DEBUG, "TaskWriteVariable.RunComplete", "Nothing to do.");
		}


	}
}
