using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace FirmwareBatchTools
{
    public class KeysValues
    {
        protected bool unsavedChanges = false;
        protected String loggingModule = "KeysValues";

		/// <summary>
		/// Matching ignores case, but stored keys keep their original casing. A null key throws at
		/// ToLower.
		/// </summary>
		protected int FindKeyIndex(String key)
		{
            key = key.ToLower();
            for (int i = 0; i < keys.Count; ++i)
            {
                if (keys[i].ToLower().Equals(key)) return i;
            }
            return -1;
        }

        /// <summary>
        /// Removing the same index from both lists keeps keys and values aligned.
        /// </summary>
        public void DelKey(String key)
        {
            int index = FindKeyIndex(key);
            if (index < 0)
            {
                Logger.Log(Logger.LogLevel.WARNING, loggingModule + ".DelKey", key + " not found!");
            }
            else
            {
                keys.RemoveAt(index);
                values.RemoveAt(index);
            }
        }

        /// <summary>
        /// Get value for key. If key is not found, assigne defaultValue to key, save it in map and return defaultValue.
        /// </summary>
        /// <param name="key">Search this key and, if not found, assign defaultValue and return the assigned value.</param>
        /// <param name="defaultValue">Returned value, assigned to key, if key wasn't found in our map.</param>
        /// <returns>Value for key or defaultValue, if key was not found.</returns>
        public String GetString(String key, String defaultValue, bool notFoundWarning)
        {
            int index = FindKeyIndex(key);
            if (index < 0)
            {
                if (notFoundWarning) Logger.Log(Logger.LogLevel.WARNING, loggingModule + ".GetString", key + " defaults to \"" + defaultValue + "\"");
                // A missing key is stored with its default, so later lookups find it and
                // unsavedChanges becomes true.
                StoreString(key, defaultValue);
                return defaultValue;
            }
            else return values.ElementAt<String>(index);
        }

        /// <summary>
        /// Get value for key. If key is not bool, assigne defaultValue to key, save it in map and return converted defaultValue.
        /// </summary>
        /// <param name="key">Search this key and, if not found or cannot to parse, assign defaultValue and return the assigned value.</param>
        /// <param name="defaultValue">Returned value, assigned to key, if key wasn't found in our map.</param>
        /// <returns>Value for key or defaultValue, if key was not found uor cannot to parse.</returns>
        public bool GetBool(String key, bool defaultValue)
        {
            String str = GetString(key, defaultValue ? "true" : "false", true);
            // Only the exact lowercase words match. "True" or "1" is overwritten with the default.
            if (str.Equals("true")) return true;
            else if (str.Equals("false")) return false;
            else
            {
                Logger.Log(Logger.LogLevel.WARNING, loggingModule + ".GetInt32", key + "=\"" + str + "\" defaults to \"" + defaultValue + "\"");
                StoreBool(key, defaultValue);
                return defaultValue; 
            }
        }

        /// <summary>
        /// Wrapper for GetString.
        /// </summary>
        /// <param name="key">Search this key and, if not found or cannot to parse, assign defaultValue and return the assigned value.</param>
        /// <param name="defaultValue">Returned value, assigned to key, if key wasn't found in our map.</param>
        /// <returns>Value for key or defaultValue, if key was not found uor cannot to parse.</returns>
        public Int32 GetInt32(String key, Int32 defaultValue)
        {
            String str = GetString(key, "" + defaultValue, true);
            try
            {
                // Convert.ToInt32 reads decimal text only, so "0x10" falls back to the default.
                // The same holds for the other integer getters.
                return Convert.ToInt32(str);
            }
            catch (Exception)
            {
                Logger.Log(Logger.LogLevel.WARNING, loggingModule + ".GetInt32", key + "=\"" + str + "\" defaults to \"" + defaultValue + "\"");
                StoreInt32(key, defaultValue);
                return defaultValue; 
            }
        }

        /// <summary>
        /// Wrapper for GetString.
        /// </summary>
        /// <param name="key">Search this key and, if not found or cannot to parse, assign defaultValue and return the assigned value.</param>
        /// <param name="defaultValue">Returned value, assigned to key, if key wasn't found in our map.</param>
        /// <returns>Value for key or defaultValue, if key was not found uor cannot to parse.</returns>
        public UInt32 GetUInt32(String key, UInt32 defaultValue)
        {
            String str = GetString(key, "" + defaultValue, true);
            try
            {
                return Convert.ToUInt32(str);
            }
            catch (Exception)
            {
                Logger.Log(Logger.LogLevel.WARNING, loggingModule + ".GetUInt32", key + "=\"" + str + "\" defaults to \"" + defaultValue + "\"");
                StoreUInt32(key, defaultValue);
                return defaultValue;
            }
        }

        /// <summary>
        /// Wrapper for GetString.
        /// </summary>
        /// <param name="key">Search this key and, if not found, assign defaultValue and return the assigned value. If it cannot to parse, return defaultValue.</param>
        /// <param name="defaultValue">Returned value, assigned to key, if key wasn't found in our map.</param>
        /// <returns>Value for key or defaultValue, if key was not found uor cannot to parse.</returns>
        public Int64 GetInt64(String key, Int64 defaultValue)
        {
            String str = GetString(key, "" + defaultValue, true);
            try
            {
                return Convert.ToInt64(str);
            }
            catch (Exception)
            {
                Logger.Log(Logger.LogLevel.WARNING, loggingModule + ".GetInt64", key + "=\"" + str + "\" defaults to \"" + defaultValue + "\"");
                // Unlike the other typed getters, this one leaves an unparsable stored value as it
                // is and returns the default each time.
                return defaultValue;
            }
        }

        /// <summary>
        /// Wrapper for GetString.
        /// </summary>
        /// <param name="key">Search this key and, if not found or cannot to parse, assign defaultValue and return the assigned value.</param>
        /// <param name="defaultValue">Returned value, assigned to key, if key wasn't found in our map.</param>
        /// <returns>Value for key or defaultValue, if key was not found uor cannot to parse.</returns>
        public UInt64 GetUInt64(String key, UInt64 defaultValue)
        {
            String str = GetString(key, "" + defaultValue, true);
            try
            {
                return Convert.ToUInt64(str);
            }
            catch (Exception)
            {
                Logger.Log(Logger.LogLevel.WARNING, loggingModule + ".GetUInt64", key + "=\"" + str + "\" defaults to \"" + defaultValue + "\"");
                StoreUInt64(key, defaultValue);
                return defaultValue;
            }
        }

        /// <summary>
        /// Removing and then appending keeps keys and values as parallel lists with at most one
        /// entry per key, ignoring case. An updated key moves to the end and takes the casing of
        /// the new call.
        /// </summary>
        public void StoreString(String key, String value)
        {
           unsavedChanges = true;
           int index = FindKeyIndex(key);
           if (index >= 0)
           {
              keys.RemoveAt(index);
              values.RemoveAt(index);
           }
           keys.Add(key);
           values.Add(value);
        }

        /// <summary>
        /// Wrapper for StoreString.
        /// </summary>
        public void StoreBool(String key, bool value)
        {
            StoreString(key, value ? "true" : "false");
        }

        /// <summary>
        /// Wrapper for StoreString.
        /// </summary>
        public void StoreInt32(String key, Int32 value)
        {
            StoreString(key, "" + value);
        }

        /// <summary>
        /// Wrapper for StoreString.
        /// </summary>
        public void StoreUInt32(String key, UInt32 value)
        {
            StoreString(key, "" + value);
        }

        /// <summary>
        /// Wrapper for StoreString.
        /// </summary>
        public void StoreInt64(String key, Int64 value)
        {
            StoreString(key, "" + value);
        }

        /// <summary>
        /// Wrapper for StoreString.
        /// </summary>
        public void StoreUInt64(String key, UInt64 value)
        {
            StoreString(key, "" + value);
        }

        /// <summary>
        /// Analyse and replace "%"-pendants. Double "%%" will replaced by one "%". If we cannot to replace the "%"-pendants, we
        /// replace the unparsable pendant by an "%" one.
        /// </summary>
        /// <returns>replaced string; pendants that cannot be replaced are kept as they are</returns>
        public String InsertVariables(String source)
        {
            // After splitting on '%', odd-numbered segments lie between a pair of percent signs
            // and even ones are literal text. "change" tracks which kind the current segment is.
            // Example: "a%%b" splits into "a", "", "b" and gives "a%b".
            String[] split = source.Split('%');
            String result = split[0];
            bool change = true;
            Regex variableRegex = new Regex("^[a-zA-Z0-9]+$");

            for (int i = 1; i < split.Length; ++i)
            {
                if (change)
                {
                    // An inside segment that is also the last one means the text had an odd number
                    // of '%' characters. The text is kept with its '%' restored.
                    if (i == split.Length - 1)
                    {
                        Logger.Log(Logger.LogLevel.ERROR, loggingModule + ".InsertVariables", "Opening % without closing pendant. Use \"%%\" for escaping.");
                        result = result + "%" + split[i];
                    } 
                    else if (split[i].Length == 0)
                    {
                        result += "%";
                    }
                    else
                    {
                        if (variableRegex.IsMatch(split[i]))
                        {
                            int index = FindKeyIndex(split[i]);
                            if (index < 0)
                            {
                                Logger.Log(Logger.LogLevel.ERROR, loggingModule + ".InsertVariables", "Variable \"" + split[i] + "\" not found!");
                                // Unknown names are put back with both percent signs, so the text
                                // shows the placeholder unchanged.
                                result = result + "%" + split[i] + "%";
                            }
                            else if (insertingIndexes.Contains(index))
                            {
                                Logger.Log(Logger.LogLevel.ERROR, loggingModule + ".InsertVariables", "Variable \"" + split[i] + "\" refers to itself!");
                                result = result + "%" + split[i] + "%";
                            }
                            else
                            {
                                // Substituted values are expanded again, so a value may itself
                                // contain placeholders, but none that leads back to a variable
                                // being expanded.
                                insertingIndexes.Add(index);
                                result += InsertVariables(values.ElementAt<String>(index));
                                insertingIndexes.Remove(index);
                            }
                        }
                        else
                        {
                            Logger.Log(Logger.LogLevel.ERROR, loggingModule + ".InsertVariables", "Invalid formatted variable \"" + split[i] + "\"!");
                            result = result + "%" + split[i] + "%";
                        }
                    }
                    change = false;
                }
                else
                {
                    result += split[i];
                    change = true;
                }
            }
            return result;
        }

        public enum Operands
        {
            opPlus, opMinus, opTimes, opDiv, opMod, opPower, 
            opBinaryAnd, opBinaryOr, opBinaryXor
        };

        public long Calculate(string input)
        {
           // contains a bracked-expression?
           int openingBracket;
           // LastIndexOf finds the innermost opening bracket, and the first ')' after it closes
           // that same pair. The loop repeats until no '(' is left. Example: "(1+(2*3))" becomes
           // "(1+ 6 )" and then " 7 ".
           while ((openingBracket = input.LastIndexOf('(')) >= 0)
           {
              int closingBracket = input.Substring(openingBracket + 1, input.Length - openingBracket - 1).IndexOf(')') + openingBracket + 1;
              if (closingBracket <= openingBracket) throw new Exception("Opening bracket without closing bracket in partial expression \"" + input +"\"");

              // The inner result is padded with spaces so it stays a separate token. "2(3)"
              // becomes "2 3 ", and that is rejected because an operator is required between the
              // two numbers.
              input = input.Substring(0, openingBracket) + " " + Calculate(input.Substring(openingBracket + 1, closingBracket - openingBracket - 1)) + " " + input.Substring(closingBracket + 1, input.Length - closingBracket - 1);
           }
           // any other closing bracket?
           if (input.LastIndexOf(')') >= 0) throw new Exception("Closing bracket without opening bracket in partial expression \"" + input +"\"");
           
           // Lowercasing happens only after brackets are resolved, so "0X1F" and "0x1f" parse
           // alike.
           input = input.ToLower();
           List<long> numbers = new List<long>();
           List<Operands> operands = new List<Operands>();
           String activeNumber = "";
           bool either_operand_nor_digit = false;
           foreach (var ch in input)
           {
              // allows negative numbers
              if (!either_operand_nor_digit && activeNumber.Length == 0 && ch == '-')
              {
                 activeNumber = "-";
                 continue;
              }
              // The letters a to f and 'x' are collected as digit characters, so those letters can
              // never serve as operators. That is why mod and power use 'm' and 'p'. Only a "0x"
              // prefix is parsed as hex. A decimal token containing letters makes long.Parse
              // throw.
              if (!either_operand_nor_digit && ((ch >= '0' && ch <= '9') || ch == 'x' || (ch >= 'a' && ch <= 'f')))
              {
                  activeNumber += ch;
                  continue;
              }
              Operands operand;
              switch (ch)
              {
                case '+':
                  operand = Operands.opPlus;
                  break;
                case '-':
                  operand = Operands.opMinus;
                  break;
                case '*':
                  operand = Operands.opTimes;
                  break;
                case '/':
                  operand = Operands.opDiv;
                  break;
                case 'm':
                  operand = Operands.opMod;
                  break;
                case 'p':
                  operand = Operands.opPower;
                  break;
                case '&':
                  operand = Operands.opBinaryAnd;
                  break;
                case '|':
                  operand = Operands.opBinaryOr;
                  break;
                case '^':
                  operand = Operands.opBinaryXor;
                  break;
                case '\t':
                case '\n':
                case '\r':
                case ' ':
                  // Whitespace after a number closes it. A further digit before an operator then
                  // throws instead of being joined to the number, so "1 2" is an error, not 12.
                  if (activeNumber.Length > 0) either_operand_nor_digit = true;
                  continue;
                default: 
                  if (either_operand_nor_digit) throw new Exception("Operand required instead of '" + ch + "' in expression \"" + input + "\"");
                  else throw new Exception("Invalid character '" + ch + "' in expression \"" + input + "\"");
              }
              either_operand_nor_digit = false;
              // An operator with no number in front of it, as in "*3" or "1+*2", is rejected here.
              if (activeNumber.Length == 0) throw new Exception("Operand ('" + ch + "') out of order in expression \"" + input + "\"");
              if (activeNumber.StartsWith("0x")) numbers.Add(long.Parse(activeNumber.Substring(2, activeNumber.Length - 2), System.Globalization.NumberStyles.HexNumber));
              else numbers.Add(long.Parse(activeNumber));
              operands.Add(operand);
              activeNumber = "";              
           }
           // The last number has no operator after it, so it is parsed here. An expression ending
           // in an operator, or an empty one, throws.
           if (activeNumber.Length == 0) throw new Exception("Operand out of order in expression \"" + input + "\"");
           if (activeNumber.StartsWith("0x")) numbers.Add(long.Parse(activeNumber.Substring(2, activeNumber.Length - 2), System.Globalization.NumberStyles.HexNumber));
           else numbers.Add(long.Parse(activeNumber));
           // A well-formed expression alternates number and operator, so there is always one more
           // number than operators.
           if (numbers.Count != operands.Count + 1) throw new Exception("Malformatted input (\"" + input + "\") or something else went wrong! parsed numbers=" + numbers.Count + ", operands=" + operands.Count);
           // Precedence comes from the order of these passes. Operators of one level are reduced
           // together from left to right, so "10-2+3" gives 11 and "8/2*2" gives 8.
           CalcStep(numbers, operands, Operands.opPower);
           CalcStep(numbers, operands, Operands.opTimes, Operands.opDiv, Operands.opMod);
           CalcStep(numbers, operands, Operands.opPlus, Operands.opMinus);
           CalcStep(numbers, operands, Operands.opBinaryAnd);
           CalcStep(numbers, operands, Operands.opBinaryXor);
           CalcStep(numbers, operands, Operands.opBinaryOr);           
           if (numbers.Count != 1) throw new Exception("Something went wrong: More than one remaining result for expression \"" + input + "\"");
           Logger.Log(Logger.LogLevel.DEBUG, "KeysValues.Calculate", "\"" + input + "\" = " + numbers.ElementAt(0));
           return numbers.ElementAt(0);
        }

        /// <summary>
        /// Performs every occurrence of the active operands in numbers/operands and leaves the other
        /// operators in place. operands[i] sits between numbers[i] and numbers[i+1].
        /// </summary>
        private void CalcStep(List<long> numbers, List<Operands> operands, params Operands[] activeOperands)
        {
           for (int i = 0; i < operands.Count; ++i)
           {
              Operands activeOperand = operands.ElementAt(i);
              if (activeOperands.Contains(activeOperand))
              {                 
                 // Operators of one level are merged left to right. Each merge replaces two numbers
                 // and one operator with a single result at the same index.
                 long ergebnis = numbers.ElementAt(i);
                 long tempNumber = numbers.ElementAt(i + 1);
                 numbers.RemoveAt(i);
                 numbers.RemoveAt(i);
                 operands.RemoveAt(i);
                 switch (activeOperand)
                 {
                     case Operands.opPlus:
                         ergebnis += tempNumber;
                         break;
                     case Operands.opMinus:
                         ergebnis -= tempNumber;
                         break;
                     case Operands.opTimes:
                         ergebnis *= tempNumber;
                         break;
                     case Operands.opDiv:
                         // Integer division, which truncates toward zero. A zero divisor throws
                         // DivideByZeroException, and so does a zero divisor for mod.
                         ergebnis /= tempNumber;
                         break;
                     case Operands.opMod:
                         ergebnis %= tempNumber;
                         break;
                     case Operands.opPower:
                         // Math.Pow works in double and the result is cast back to long. Large
                         // results therefore lose precision or leave the long range.
                         ergebnis = (long)Math.Pow(ergebnis, tempNumber);
                         break;
                     case Operands.opBinaryAnd:
                         ergebnis &= tempNumber;
                         break;
                     case Operands.opBinaryOr:
                         ergebnis |= tempNumber;
                         break;
                     case Operands.opBinaryXor:
                         ergebnis ^= tempNumber;
                         break;
                     default:
                         throw new Exception("Operand " + activeOperand + " still unknown.");
                 }                                 
                 numbers.Insert(i, ergebnis);
                 // Step back so the operator that has just moved into slot i is checked on the
                 // next turn. Without this, "2*3*4" would skip the second '*'.
                 --i;
              }
           }
        }

        /// <summary>
        /// keys[i] and values[i] belong together. Every change must touch both lists at the same
        /// index.
        /// </summary>
        protected List<String> keys = new List<String>();
        protected List<String> values = new List<String>();
        /// <summary>
        /// Indexes of the variables InsertVariables is expanding at the moment.
        /// </summary>
        private List<int> insertingIndexes = new List<int>();
    }
}
