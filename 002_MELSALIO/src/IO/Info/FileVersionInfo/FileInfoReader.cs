using System;

namespace MELSALIO.IO.Info.FileVersionInfo {
	public class FileInfoReader {

		#region Static Methods

		public static FileInformation GetFileInfo(string strFilePath) {
		
			FileInformation oFileInfo = new FileInformation();
			try {

				System.Diagnostics.FileVersionInfo oVersionInfo = System.Diagnostics.FileVersionInfo.GetVersionInfo(strFilePath);
				
				oFileInfo.Add("Product Name", oVersionInfo.ProductName, "Product");
				oFileInfo.Add("Product Version", oVersionInfo.ProductVersion, "Product");
				oFileInfo.Add("Copyright", oVersionInfo.LegalCopyright, "Product");
				oFileInfo.Add("Legal Trademarks", oVersionInfo.LegalTrademarks, "Product");
				oFileInfo.Add("Language", oVersionInfo.Language, "Product");
				oFileInfo.Add("Company", oVersionInfo.CompanyName, "Product");

				oFileInfo.Add("Original Filename", oVersionInfo.OriginalFilename, "File");
				oFileInfo.Add("Internal Name", oVersionInfo.InternalName, "File");
				oFileInfo.Add("File Version", oVersionInfo.FileVersion, "File");
				oFileInfo.Add("File Description", oVersionInfo.FileDescription, "File");

				oFileInfo.Add("Comments", oVersionInfo.Comments, "Advanced");

			} catch {
			
				// On any failure, such as a missing file, the partly filled result is emptied.
				// Callers then get an empty object rather than null or a partial set.
				oFileInfo.Clear();
			
			}

			return oFileInfo;

		}


		#endregion

	}
}
