using System.Collections.Generic;
using MELSALIO.IO.Info.Extended;

namespace MELSALIO.IO.Info {
	/// <summary>
	/// File details as named groups ("Product", "File", ...) of name/value pairs, in the order added.
	/// </summary>
	public class FileInformation : List<FileInformation.Group> {

		public class Group : List<ExtendedInfo> {
			public string Name = "";
			public Group(string sName) {
				Name = sName;
			}
		};

		/// <summary>
		/// Adds a pair to the group of that name; the group is created on first use.
		/// </summary>
		public void Add(string sName, string sValue, string sGroup) {
			Group oGroup = Find(delegate(Group g) { return g.Name == sGroup; });
			if(null == oGroup) {
				oGroup = new Group(sGroup);
				Add(oGroup);
			}
			oGroup.Add(new ExtendedInfo(sName, sValue));
		}

		/// <summary>
		/// Reads "key|name|value" triples, as the core library returns them, into one unnamed group.
		/// A trailing group of fewer than three fields is ignored.
		/// </summary>
		public void AddFromString(string sValues, char cSeparator) {
			string[] sFields = sValues.Split(cSeparator);
			for(int i = 2; i < sFields.Length; i+=3)
				Add(sFields[i - 1], sFields[i], "");
		}
	}
}
