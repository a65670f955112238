/*
 * Reads soft and ap overrides from the process name. The name is either given or taken from the
 * "exename" entry, then split on "__" with the first part skipped.
 */
using System;
using System.Linq;

namespace VelmeLio.Components
{
    public class ProcessNameParser
    {
        private readonly AppConfiguration Config;
        public ProcessNameParser(AppConfiguration config)
        {
            Config = config;
        }

        public void Parse(string processName = "")
        {
            if (string.IsNullOrEmpty(processName))
            {
                processName = Config.App["exename"];
            }
            // For "Setup__[123x__456", the part "[123x" sets soft to "123". The part "456" sets
            // ap, but only while ap is absent or still equal to the built-in default.
            var strForParce = processName.Split(new string[] { "__" }, StringSplitOptions.RemoveEmptyEntries).Skip(1);
            foreach (var a in strForParce)
            {
                if (a.StartsWith("["))
                {
                    Config.App["soft"] = new string(a.Skip(1).TakeWhile(c => char.IsDigit(c)).ToArray());
                }
                else if (!Config.App.Contains("ap") || Config.App["ap"].Equals(AppConfig.Config["ap"]))
                {
                    if (char.IsDigit(a.First()))
                        Config.App["ap"] = a;
                }
            }
        }
    }
}
