/*
 * Turns an argument array into a list of Parameter entries and answers lookups by name, with typed
 * conversion and defaults. The constructor trims and parses each argument and keeps only those
 * FromString accepts. GetInt, GetDouble and GetBool all read through GetString, which uses
 * FindByName, so every typed read shares one case-insensitive, first-match lookup.
 */
using System;
using System.Collections.Generic;
using System.Globalization;

namespace MELSALIO.Classes.CommandLine
{
	public class Parameters : List<Parameter>
	{
		public Parameters(string[] arValues) : base()
		{
		    // Check parameters
		    if (arValues == null || arValues.Length < 1)
		        return;
		    // Initialize
		    for (int nIndex = 0; nIndex < arValues.Length; nIndex++) {
		        Parameter prmParam = new Parameter();
		        // Trimming comes first, so an argument of only spaces becomes empty and is not
		        // added.
		        if (prmParam.FromString(arValues[nIndex].Trim()))
				    Add(prmParam);
			}
		}
		public int FindByName(string sName)
		{
		    // Find parameter by name
		    for (int nIndex = 0; nIndex < Count; nIndex++) {
		        // Case-insensitive match; with duplicate names, the earliest argument wins.
		        if (string.Compare(this[nIndex].Name, sName, true) == 0)
		            return nIndex;
		    }
		    // Not found
		    return -1;
		}
		public string GetString(string sName, string sDefValue)
		{
		    // Get parameter by name
		    int nIndex = FindByName(sName);
		    if (nIndex < 0)
		        return sDefValue; // Not found
		    // Return value
		    return this[nIndex].Value;
		}
		public int GetInt(string sName, int nDefValue)
		{
		    // Get string value of the parameter
		    string sValue = GetString(sName, "");
		    // A missing parameter and one given with an empty value both fall back to the default
		    // here.
		    if (sValue.Length < 1)
		        return nDefValue;
		    try { return int.Parse(sValue, NumberStyles.Number, NumberFormatInfo.InvariantInfo); } catch { return nDefValue; }
		}
		public double GetDouble(string sName, double dDefValue)
		{
		    // Get string value of the parameter
		    string sValue = GetString(sName, "");
		    if (sValue.Length < 1)
		        return dDefValue;
		    try { return double.Parse(sValue, NumberStyles.Number, NumberFormatInfo.InvariantInfo); } catch { return dDefValue; }
		}
		public bool GetBool(string sName, bool bDefValue)
		{
	        // 2 marks absent or unparsable, so only exactly 1 is true: "-x:1" gives true, "-x:0"
	        // or "-x:5" false, "-x:2" the default.
	        int nVal = GetInt(sName, 2);
	        if (nVal == 2)
	            return bDefValue;
	        return (nVal == 1);
		}
	}
}
