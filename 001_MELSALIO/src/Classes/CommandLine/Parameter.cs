using System;

namespace MELSALIO.Classes.CommandLine
{
	public class Parameter
	{
	    public string Name = "";
	    public string Value = "";
	    
	    /// <summary>
	    /// Reads value from string
	    /// </summary>
	    /// <param name="sValue"></param>
	    /// <returns></returns>
	    public bool FromString(string sValue)
	    {
	        // Parse string value
	        try {
	            // Check for value
	            if (sValue == null || sValue.Length < 1)
	                return false;
	            // Check for switch beginning
	            if (sValue.StartsWith("-") || sValue.StartsWith("/"))
	                sValue = sValue.Substring(1);
	            
		        // Only the first colon splits, so "lang:C:\x" gives Name "lang" and Value "C:\x".
		        int nPos = sValue.IndexOf(":");
		        if (nPos < 0) {
		            // A bare switch like "-v" gets the same text as name and value.
		            Name = Value = sValue;
		        } else {
			        Name = sValue.Substring(0, nPos);
			        Value = sValue.Substring(nPos + 1);
		        }
		        return true;
	        } catch {}
	        
	        // Done
	        return false;
	    }
	    public override string ToString()
	    {
	        return Name + "=" + Value;
	    }
	}
}
