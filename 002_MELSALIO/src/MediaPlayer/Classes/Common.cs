using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace MELSALIO.MediaPlayer.Classes {
	/// <summary>
	/// Time, size, search and file type helpers shared by the views, the strips and the loaders.
	/// </summary>
	public class Common {
		private const string c_sFilterPlaylist	= MELSALIO.Controls.MediaPlayer.Players.MediaPlayer.c_sFilterPLAYLIST;
		private const string c_sFilterSwf		= MELSALIO.Controls.MediaPlayer.Players.MediaPlayer.c_sFilterSWF;
		private const string c_sFilterFlv		= MELSALIO.Controls.MediaPlayer.Players.MediaPlayer.c_sFilterFLV;
		private const string c_sFilterDvd		= MELSALIO.Controls.MediaPlayer.Players.MediaPlayer.c_sFilterDVD;
		private const string c_sFilterAudio		= MELSALIO.Controls.MediaPlayer.Players.MediaPlayer.c_sFilterAUDIO;
		private const string c_sFilterVideo		= MELSALIO.Controls.MediaPlayer.Players.MediaPlayer.c_sFilterVIDEO;

		/// <summary>
		/// Milliseconds passed since the given DateTime ticks; a start of 0 gives a huge value.
		/// </summary>
		public static long GetTimeDelta(long nStartTicks) {
			return (DateTime.Now.Ticks - nStartTicks) / TimeSpan.TicksPerMillisecond;
		}

		/// <summary>
		/// 90,000 ms gives "01:30"; from one hour on the hours lead: 3,725,000 ms gives "01:02:05".
		/// </summary>
		public static string GetTimeString(double dMilliseconds) {
			TimeSpan oTime	= TimeSpan.FromMilliseconds(Math.Max(0, dMilliseconds));
			if (oTime.TotalHours >= 1)
				return ((int) oTime.TotalHours).ToString("00") + ":" + oTime.Minutes.ToString("00") + ":" + oTime.Seconds.ToString("00");
			return ((int) oTime.TotalMinutes).ToString("00") + ":" + oTime.Seconds.ToString("00");
		}

		/// <summary>
		/// Reads "hh:mm:ss", "mm:ss" or plain seconds (fractions allowed) back into milliseconds;
		/// -1 when the text cannot be read.
		/// </summary>
		public static double GetTimeMilliseconds(string sTime) {
			try {
				double	dSeconds	= 0;
				foreach (string sPart in sTime.Trim().Split(':'))
					dSeconds	= dSeconds * 60 + double.Parse(sPart, NumberStyles.Float, CultureInfo.InvariantCulture);
				return dSeconds * 1000;
			} catch {
			}
			return -1;
		}

		/// <summary>
		/// The type follows the file's extension, ignoring case; extensions in no list give Unknown.
		/// </summary>
		public static MediaTypes GetFileMediaType(string sPath) {
			string	sExt	= "*" + Path.GetExtension(sPath).ToLower() + ";";
			if (c_sFilterPlaylist.IndexOf(sExt) >= 0)	return MediaTypes.Playlist;
			if (c_sFilterSwf.IndexOf(sExt) >= 0)		return MediaTypes.Swf;
			if (c_sFilterFlv.IndexOf(sExt) >= 0)		return MediaTypes.Flv;
			if (c_sFilterDvd.IndexOf(sExt) >= 0)		return MediaTypes.Dvd;
			if (c_sFilterAudio.IndexOf(sExt) >= 0)		return MediaTypes.Audio;
			if (c_sFilterVideo.IndexOf(sExt) >= 0)		return MediaTypes.Video;
			return MediaTypes.Unknown;
		}

		/// <summary>
		/// Splits a filter text into its words; an empty text gives an empty list.
		/// </summary>
		public static List<string> GetSearchParts(string sText) {
			List<string>	arParts	= new List<string>();
			if (null != sText)
				arParts.AddRange(sText.Split(new char[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries));
			return arParts;
		}

		/// <summary>
		/// 3,407,872 gives "3.25 MB" and with bShowBytes "3.25 MB (3,407,872 bytes)". bKilobytes is
		/// not read.
		/// </summary>
		public static string FileSizeToLongString(long nSize, bool bKilobytes, bool bShowBytes) {
			NumberFormatInfo	oFormat	= NumberFormatInfo.InvariantInfo;
			string	sText;
			if (nSize < 1024)				sText	= nSize.ToString(oFormat) + " bytes";
			else if (nSize < 1048576)		sText	= (nSize / 1024D).ToString("0.00", oFormat) + " KB";
			else if (nSize < 1073741824)	sText	= (nSize / 1048576D).ToString("0.00", oFormat) + " MB";
			else							sText	= (nSize / 1073741824D).ToString("0.00", oFormat) + " GB";
			if (bShowBytes && nSize >= 1024)
				sText	+= " (" + nSize.ToString("#,0", oFormat) + " bytes)";
			return sText;
		}
	}
}
