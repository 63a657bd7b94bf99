/*
 * Describes a report to run: its name and caption, a list of name-value parameters alongside
 * SetParameter, and whether to show parameter prompts.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace Welvirel.Eaf.Core.Model
{
    public interface ReportInfoIfc
    {
        string ReportName { get; set; }
        string Caption { get; set; }
        IList<KeyValuePair<string, object>> ParameterList { get; }
        bool ShowParameterPrompts { get; set; }

        void SetParameter(string parameterName, object value);

        string ToString();
    }
}
