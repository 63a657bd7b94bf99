/*
 * Parses a program's command line through an NDesk OptionSet and decides whether the program may
 * start. Init first lets DefineArguments register the options and then parses m_args. Arguments
 * that no option claims go to SetUnmatchedArguments; any argument left unsupported, and any parse
 * exception, becomes a message in m_parseMessageList. Derived classes extend the three virtual
 * hooks to add options, accept free arguments and report required ones as missing. Init must run
 * before PreventAppStart, DebugLevel, ShowHelp or GetHelpMessage reflect the options.
 */
namespace Welvirel.Eaf.Model
{
    using Welvirel.Eaf.Core.Diagnostics;
    using Welvirel.Eaf.Core.Helpers.NDesk;
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Reflection;

    /// <summary>
    /// Basisklasse für Kommandozeilenargumental von Programmen
    /// </summary>
    [Logging]
    public class ArgumentsBase
    {
        /// <summary>Argumente</summary>
        protected string[] m_args;

        /// <summary>Name des Ausführungsprogramms</summary>
        protected string m_entryAssemblyName;

        /// <summary>Optionen</summary>
        protected OptionSet m_optionSet;
        /// <summary>Parse Message</summary>
        protected IList<string> m_parseMessageList;

        /// <summary>Debug Level</summary>
        protected int m_debugLevel;

        /// <summary>Hilfe zeigen</summary>
        protected bool m_showHelp;

        /// <summary>
        /// Konstruktor
        /// </summary>
        /// <param name="args">Argumentenliste</param>
        public ArgumentsBase(string[] args)
        {
            // The arguments are stored as given; nothing is parsed until Init.
            m_args = args;
            m_optionSet = new OptionSet();
            m_parseMessageList = new List<string>();
        }

        /// <summary>
        /// Argumente parsen
        /// </summary>
        public void Init()
        {
            // Options must be registered before Parse runs, because Parse returns unregistered
            // ones as unmatched.
            DefineArguments();

            try
            {
                // Parse runs the callback of each matching option and returns the arguments it
                // could not assign.
                var unmatchedArgumentList = m_optionSet.Parse(m_args);
                if (unmatchedArgumentList.Count > 0)
                {
                    foreach (var arg in unmatchedArgumentList)
                    {
                        // An unmatched argument equal to the first element of m_args is ignored.
                        // This index is only reached when something was unmatched, so m_args is
                        // not empty here.
                        if (arg != m_args[0])
                        {
                            // An argument is reported only when the derived hook also rejects it,
                            // and the base hook rejects everything.
                            if (!SetUnmatchedArguments(arg))
                            {
                                m_parseMessageList.Add(string.Format("Argument '{0}' wird nicht unterstützt", arg));
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // This also catches exceptions from option callbacks, such as int.Parse on a
                // non-numeric debug level like "-d=x". Parsing stops at that point, so later
                // arguments are not applied.
                m_parseMessageList.Add("Fehler beim Parsen der Argumente: " + ex.Message);
            }

            // Evaluation short-circuits: HasMissingArguments is only called when help was not
            // requested and no message was recorded.
            PreventAppStart = ShowHelp || m_parseMessageList.Count > 0 || HasMissingArguments();
        }

        /// <summary>
        /// Hilfe holen
        /// </summary>
        /// <returns>Hilfe</returns>
        public string GetHelpMessage()
        {
            var sw = new StringWriter();
            sw.WriteLine("Verwendung: " + EntryAssemblyName + " [OPTIONS]");
            sw.WriteLine();
            sw.WriteLine("Options:");
            // Lists every option registered in DefineArguments together with its description.
            m_optionSet.WriteOptionDescriptions(sw);

            return sw.ToString();
        }

        /// <summary>
        /// Name des Ausführungsprogramms
        /// </summary>
        public string EntryAssemblyName
        {
            get
            {
                // The name is looked up once and cached for later calls.
                if (m_entryAssemblyName == null)
                {
                    var assemblyName = Assembly.GetEntryAssembly().GetName();
                    m_entryAssemblyName = assemblyName.Name;
                }
                return m_entryAssemblyName;
            }
        }

        /// <summary>
        /// Verhindere dass das Programm startet
        /// </summary>
        public bool PreventAppStart { get; private set; }

        /// <summary>
        /// Debug Level
        /// </summary>
        public int DebugLevel { get { return m_debugLevel; } private set { m_debugLevel = value; } }

        /// <summary>
        /// Hilfe zeigen
        /// </summary>
        public bool ShowHelp { get { return m_showHelp; } private set { m_showHelp = value; } }

        /// <summary>
        /// Parse-Meldung
        /// </summary>
        public IList<string> ParseMessageList { get { return m_parseMessageList; } }

        /// <summary>
        /// Argumente definieren
        /// </summary>
        protected virtual void DefineArguments()
        {
            // The trailing "=" makes the value required, and the value is parsed as an integer;
            // for example, "-d=5" sets DebugLevel to 5.
            m_optionSet.Add("d=|DebugLevel=", "{DEBUGLEVEL} definiert den Grad der Debug Funktionalitäten wie z. B. Logging (0=keine Details ... 9=alle Details).", (arg) => DebugLevel = int.Parse(arg));
            // A flag without a value; ShowHelp becomes true whenever the callback value is
            // non-null.
            m_optionSet.Add("h|Help", "Zeigt diese Meldung an.", (arg) => ShowHelp = arg != null);
        }

        /// <summary>
        /// Nicht zugewiesene Argumente setzen
        /// </summary>
        /// <param name="arg">Argument</param>
        /// <returns>True wenn Argument gesetzt</returns>
        protected virtual bool SetUnmatchedArguments(string arg)
        {
            return false;
        }

        /// <summary>
        /// Hat fehlende Argumente
        /// </summary>
        /// <returns>True wenn fehlende Argumente</returns>
        protected virtual bool HasMissingArguments()
        {
            return false;
        }
    }
}
