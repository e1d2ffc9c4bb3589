/*
 * Static helpers that read and write values under HKEY_CLASSES_ROOT. Each method opens the given
 * subkey, closes it before returning on its normal paths, and turns exceptions into false or the
 * caller's default. Callers get no registry errors.
 */
using System;
using Microsoft.Win32;

namespace MELSALIO.Classes.Registry
{
	public class Registry
	{
	    public static bool IsKeyExists(string sKey)
	    {
	        // Try to open registry key
	        try {
		        // Opened read-only; a null result means the key does not exist.
		        RegistryKey KeyResult = Microsoft.Win32.Registry.ClassesRoot.OpenSubKey(sKey, false);
		        if (KeyResult != null) {
			        KeyResult.Close();
			        return true;
		        }
	        } catch {}
	        return false;
	    }
	    public static bool IsKeyValueExists(string sKey, string sValue)
	    {
	        // Try to open registry key
	        try {
		        RegistryKey KeyResult = Microsoft.Win32.Registry.ClassesRoot.OpenSubKey(sKey, false);
		        if (KeyResult == null)
			        return false;
		        // Start loop
		        string[] arValues = KeyResult.GetValueNames();
		        int nIndex;
		        string sKeyValue;
		        if (arValues != null && arValues.Length > 0) {
			        for (nIndex = 0; nIndex < arValues.Length; nIndex++) {
				        try {
						    // Compares the data of every value, not the names; a non-string value
						    // makes the cast throw, which the inner catch skips so the loop goes
						    // on.
						    sKeyValue = (string)KeyResult.GetValue(arValues[nIndex]);
						    if (sKeyValue == null || sKeyValue.Length < 1)
						        continue;
						    // Case-insensitive match on the data; the first match closes the key
						    // and returns true.
						    if (string.Compare(sValue, sKeyValue, true) == 0) {
						        KeyResult.Close();
							        return true;
						    }
					    } catch {}
				        
			        }
		        }
		        KeyResult.Close();
		        return false;
	        } catch {}
	        return false;
	    }
	    public static string GetValueString(string sKey, string sName, string sDefValue)
	    {
	        try {
		    RegistryKey KeyResult = Microsoft.Win32.Registry.ClassesRoot.OpenSubKey(sKey, false);
		    if (KeyResult == null)
		        return sDefValue;
		    object objValue = sDefValue;
		    try {
			    // GetValue hands back sDefValue itself when the name is missing from the key.
			    objValue = KeyResult.GetValue(sName, sDefValue);
		    } catch {
			    objValue = sDefValue;
		    }
		    KeyResult.Close();
		    // Non-string data makes this cast throw, and the outer catch then returns the default.
		    return (string)objValue;
	        } catch {}
	        return sDefValue;
	    }
	    public static bool SetValueString(string sKey, string sName, string sValue)
	    {
	        try {
		    // Opening for write can throw without access rights, which ends in false.
		    RegistryKey KeyResult = Microsoft.Win32.Registry.ClassesRoot.OpenSubKey(sKey, true); // Open for write too
		    if (KeyResult == null)
		        return false;
		    try {
			    // Write errors are swallowed, so true means the key opened, not that the value was
			    // stored.
			    KeyResult.SetValue(sName, sValue, RegistryValueKind.String);
		    } catch {}
		    KeyResult.Close();
		    return true;
	        } catch {}
	        return false;
	    }
	}
}
