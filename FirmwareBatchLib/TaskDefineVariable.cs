/*
 * Task that sets a named variable for the tasks that run after it. Its settings are the alias, the
 * content and a calculate flag, stored under settingsBase. Run inserts the current variables into
 * the content, optionally evaluates the result, logs it and stores it under the alias.
 */
using System;
using System.Text;

namespace FirmwareBatchTools
{
    /// <summary>
    /// Task that defines a variable for the following tasks, from text with other variables
    /// inserted or from a calculated expression.
    /// </summary>
    public class TaskDefineVariable : Task
    {
        public String Alias { get { return @alias; } set { alias = value; } }
        public String Content { get { return content; } set { content = value; } }
        public bool CalculateExpression { get { return calculateExpression; } set { calculateExpression = value; } }

        public override String[] GetTaskInfoLines()
        {
            String[] info = new String[3];
            info[0] = "Task Type: " + TaskTypesDisplay[(int)taskType];
            // Shows the content as stored, before any variables are inserted.
            info[1] = "Variable: %" + alias + "%=" + content;
            info[2] = calculateExpression ? "Calculated expression." : "Text.";
            return info;
        }

        protected override bool LoadSpecificSettings()
        {
            alias = projectFile.GetString(settingsBase + "/Variable.Alias", "", true);
            content = projectFile.GetString(settingsBase + "/Variable.Content", "", true);
            // The calculate flag defaults to false, so content is plain text unless the project
            // says otherwise.
            calculateExpression = projectFile.GetBool(settingsBase + "/Variable.Calculate", false);
            return true;
        }

        protected override bool StoreSpecificSettings()
        {
            projectFile.StoreString(settingsBase + "/Variable.Alias", alias);
            projectFile.StoreString(settingsBase + "/Variable.Content", content);
            projectFile.StoreBool(settingsBase + "/Variable.Calculate", calculateExpression);
            return true;
        }

        public override RunResult Run(KeysValues variables, BinaryContainer binaryContainer)
        {
            try
            {
                // Insertion comes first, so content "%SN%+1" with SN set to "5" becomes "5+1".
                String value = variables.InsertVariables(content);
                if (calculateExpression)
                    value = "" + variables.Calculate(value);
                Logger.Log(Logger.LogLevel.INFO, "TaskDefineVariable.Run", "%" + alias + "% = \"" + value + "\"");
                // The alias is stored without percent signs; later content refers to it as
                // %alias%.
                variables.StoreString(alias, value);
            }
            catch (Exception e)
            {
                Logger.Log(Logger.LogLevel.ERROR, "TaskDefineVariable.Run", e.Message);
                // A failed insertion or calculation leaves the variable unset and fails the run.
                return RunResult.FAILED;
            }
            return RunResult.SUCCESS;
        }

        public override void RunComplete(RunResult result)
        {
            Logger.Log(Logger.LogLevel.DEBUG, "TaskDefineVariable.RunComplete", "Nothing to do.");
        }

        // Internal variables
        String alias = "";
        String content = "";
        bool calculateExpression = false;
    }
}
