using System;
using System.Windows.Forms;
using System.Drawing;
using MELSALIO.Classes.CommandLine;
using MELSALIO.Classes.Localization;
using MELSALIO.Classes.SingleInstance;

namespace MELSALIO.CodecInstaller
{
	/// <summary>
	/// Command line parameters:
	///     -cx:X - X. screen position of target element
	///     -cy:Y - Y. screen position of target element
	///     -lang:NAME - name of the language to show
	/// </summary>
	internal static class Program
	{
	    [STAThread]
        static void Main(string[] arParams)
        {
	        // This is main entry point of the application
            try {
	            // Enable XP visual styles
		        Application.EnableVisualStyles();
		        // Must run before any window is created, or Windows Forms throws.
		        Application.SetCompatibleTextRenderingDefault(false);
			
			    // Check so that only single instance is allowed
		        if (Detector.IsInstanceFirst() == false)
			        return;
			
			    // Get parameters
			    Parameters clParams = new Parameters(arParams);
			
			    // Load the languages and select the one named
			    string sLang = clParams.GetString("lang", "");
			    // int.MinValue marks a missing or unparsable coordinate; both must be present to
			    // position manually.
			    int nX = clParams.GetInt("cx", int.MinValue), nY = clParams.GetInt("cy", int.MinValue);
			    if (sLang.Length > 0)
			        Localizer.LoadLanguages(sLang);
			
				// Create form
				FormCodecs frmCodecs = new FormCodecs();
				
				// Position form
				if (nX != int.MinValue && nY != int.MinValue) {
			        // Reposition window in the point calculated before
			        frmCodecs.StartPosition = FormStartPosition.Manual;
			        frmCodecs.WindowState = FormWindowState.Normal;
			        // Centres the form on the given point, e.g. cx:800 with a 400 wide form gives
			        // Left 600.
			        frmCodecs.Location = new Point(
			            nX - (frmCodecs.Bounds.Width / 2),
			            nY - (frmCodecs.Bounds.Height / 2)
			            );
				} else {
				    // Center window
				    frmCodecs.StartPosition = FormStartPosition.CenterScreen;
				    frmCodecs.WindowState = FormWindowState.Normal; 
				}
				
				// Show form
	            Application.Run(frmCodecs);
	        } catch {}
        }
	}
}
