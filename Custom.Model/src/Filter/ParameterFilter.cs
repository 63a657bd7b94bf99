/*
 * Turns a flat list of alternating parameter names and values into a semicolon-separated text
 * block that keeps only the parameters belonging to one board. Each concrete filter first collects
 * the pairs into a dictionary and skips any pair whose name is "OK". It then writes
 * "name;value;\r" for each allowed name and closes the block with "OK;\r". Subclasses of
 * FilterBase supply the allowed-name test.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO.Ports;

namespace Custom.Model.Filter
{
  public interface FilterIfc
  {
    string DoFilter(string[] dataFields);
  }

	/// <summary>
	/// Base for filters. Calling DoFilter on a type that does not override it throws
	/// NotImplementedException.
	/// </summary>
	public abstract class FilterBase : FilterIfc
	{
		public virtual string DoFilter(string[] dataFields)
		{
			throw new System.NotImplementedException();
		}
	}

  public class ParameterFilterControlBoard : FilterBase
  {
    public override string DoFilter(string[] dataFields)
    {
      Dictionary<string, string> parameters = new Dictionary<string, string>();
      // Reads fields two at a time, as name then value, so the array must hold complete pairs. An
      // "OK" name still consumes the slot after it. Dictionary.Add throws ArgumentException if the
      // same name appears twice.
      for (int i = 0; i < dataFields.Length; i += 2)
      {
        if (!dataFields[i].Equals("OK"))
        {
          parameters.Add(dataFields[i], dataFields[i + 1]);
        }
      }

      StringBuilder data = new StringBuilder();
      foreach (KeyValuePair<string, string> para in parameters)
      {
        // Example: fields {"VMV01","5","XYZ01","2","OK",""} yield "VMV01;5;\rOK;\r", because XYZ01
        // is not in this list.
        if (para.Key.Equals("VMV01") || para.Key.Equals("VMV02") || // Measurements and Valves
          para.Key.Equals("VMW01") || para.Key.Equals("VMW02") ||
          para.Key.Equals("VPM01") || para.Key.Equals("VPM02") ||
          para.Key.Equals("VPM03") || para.Key.Equals("VPM04") ||
          para.Key.Equals("VPM05") || para.Key.Equals("VPM06") ||
          para.Key.Equals("VPM07") || para.Key.Equals("VPM08") ||
          para.Key.Equals("VPS01") || para.Key.Equals("VPS02") ||
          para.Key.Equals("VPS03") || para.Key.Equals("VPS05") ||
          para.Key.Equals("VPS07") || para.Key.Equals("VPS08") ||
          para.Key.Equals("VPD01") || para.Key.Equals("VPC01") || // "Mineraalbad" control
          para.Key.Equals("VPC02") || para.Key.Equals("VPC03") ||
          para.Key.Equals("VPC04") || para.Key.Equals("VPC05") ||
          para.Key.Equals("VPC06") || para.Key.Equals("VPS09") ||
          para.Key.Equals("VPS10") ||
          para.Key.Equals("VLM00") || para.Key.Equals("VCL01") || // Cleaning
          para.Key.Equals("VCL02"))                               // End of control board Settings      
        {
          data.Append(para.Key);
          data.Append(";");
          data.Append(para.Value);
          data.Append(";");
          data.Append("\r");
        }
      }
      // The trailer is written even when no name matched, so an input with no allowed names gives
      // just "OK;\r".
      data.Append("OK;\r");

      return data.ToString();
    }
  }

  public class ParameterFilterDisplayBoard : FilterBase
  {
    public override string DoFilter(string[] dataFields)
    {
      Dictionary<string, string> parameters = new Dictionary<string, string>();
      for (int i = 0; i < dataFields.Length; i += 2)
      {
        if (!dataFields[i].Equals("OK"))
        {
          parameters.Add(dataFields[i], dataFields[i + 1]);
        }
      }

      StringBuilder data = new StringBuilder();
      foreach (KeyValuePair<string, string> para in parameters)
      {
        // Any name beginning with an uppercase "R" passes, in addition to the listed names.
        if (para.Key.StartsWith("R") || 
          para.Key.Equals("VIC00") || para.Key.Equals("VIC01") || 
          para.Key.Equals("VMF01") || para.Key.Equals("VMK01") || 
          para.Key.Equals("VMR00") || para.Key.Equals("VMR01") || 
          para.Key.Equals("VRT01") || para.Key.Equals("VUL01") || 
          para.Key.Equals("VVO01"))
        {
          data.Append(para.Key);
          data.Append(";");
          data.Append(para.Value);
          data.Append(";");
          data.Append("\r");
        }
      }
      data.Append("OK;\r");

      return data.ToString();
    }
  }
}
