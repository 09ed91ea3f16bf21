using System;

namespace FirmwareBatchTools
{
    public static class Logger
    {
        /// <summary>
        /// When null, output goes to the console and CurrentLogContent reads an in-memory buffer.
        /// </summary>
        public static LogTarget logTarget = null;
        public enum LogLevel { ERROR, WARNING, INFO, TEXT, DEBUG, RAW };

        /* Module name based error queries groups */
        private static string logErrorModules = "*";
        private static string logWarningModules = "*";
        private static string logInfoModules = "*";
        private static string logTextModules = "*";
        private static string logDebugModules = "*"; 
        private static string currentLogContent = "";
       
        public static string LogErrorModules
        {
            // Filters are stored in lower case to match the lowered module names. "*" allows every
            // module; any other value is checked by substring match.
            set { logErrorModules = value.ToLower(); }
        }
        
        public static string LogWarningModules
        {
            set { logWarningModules = value.ToLower(); }
        }
        
        public static string LogInfoModules
        {
            set { logInfoModules = value.ToLower(); }
        }
        
        public static string LogTextModules
        {
            set { logTextModules = value.ToLower(); }
        }
        
        public static string LogDebugModules
        {
            set { logDebugModules = value.ToLower(); }
        }

        /// <summary>
        /// Gets current log line
        /// </summary>
        public static string CurrentLogContent
        {
            get
            {
                if (logTarget == null)
                {
                    string curr = currentLogContent;
                    // Reading the content empties the buffer, so a second read returns an empty
                    // string.
                    currentLogContent = "";
                    return curr;
                }
                else
                    return logTarget.GetCurrentLogContent();
            }
            
        }

        /// <summary>
        /// Log file with timestamp, module name and log text
        /// </summary>
        /// <param name="logLevel">Parameter determines type of log message (ERROR, WARNING, TEXT, INFO, DEBUG)</param>
        /// <param name="module">Name of calling module"</param>
        /// <param name="text">Final text to be logged</param>
        public static void Log(LogLevel logLevel, string module, string text)
        {
            string level;

            // DEBUG / INFO / TEXT are stripped away if their module name is not within the module list to be logged
            switch (logLevel)
            {
                case LogLevel.ERROR:
                    if (!((logErrorModules.Equals("*")) || (logErrorModules.Contains(module.ToLower()))))
                        return;
                    level = "ERROR";
                    break;

                case LogLevel.WARNING:
                    if (!((logWarningModules.Equals("*")) || (logWarningModules.Contains(module.ToLower()))))
                        return;
                    level = "WARN ";
                    break;

                case LogLevel.INFO:
                    if (!((logInfoModules.Equals("*")) || (logInfoModules.Contains(module.ToLower()))))
                        return;
                    level = "INFO ";
                    break;

                case LogLevel.TEXT:
                // Unknown levels are logged as TEXT.
                default:
                    if (!((logTextModules.Equals("*")) || (logTextModules.Contains(module.ToLower()))))
                        return;
                    level = "TEXT ";
                    break;

                case LogLevel.DEBUG:
                    if (!((logDebugModules.Equals("*")) || (logDebugModules.Contains(module.ToLower()))))
                        return;
                    level = "DEBUG";
                    break;
                    
                // RAW skips module filtering and writes the text without a timestamp.
                case LogLevel.RAW:
                	if (logTarget == null)
                	{
	                	Console.WriteLine(text);
	                	currentLogContent += text + "\r\n";
                	}
                	else
                	{
                		logTarget.WriteRawLine(text);
                	}
                	return;
            }

            /* Add current time stamp */
            DateTime curr = DateTime.Now;
            // Date fields are not zero-padded.
            string currDateStr = curr.Day + "." + curr.Month + "." + curr.Year + "  " + curr.Hour + ":" + curr.Minute + ":" + curr.Second;

            // Either Log-App has hooked up a common logging- and feedback register
            // or we just write everything onto std::cout
            if (logTarget == null)
            {
                Console.WriteLine(currDateStr+"  "+level+"  "+module+"  "+text);
                currentLogContent += currDateStr+"  "+level+"  "+module+"  "+text+"\r\n";
            }
            else
                logTarget.WriteLogLine(currDateStr, level, module, text, logLevel == LogLevel.ERROR);
        }
    }
}
