using System;
using System.Collections.Generic;

namespace MELSALIO.Classes.Localization
{
    /// <summary>
    /// A collection of phrase containers
    /// </summary>
    public class LangNodes : List<LangNode>
    {
        /// <summary>
        /// Finds index of the container by its fullname
        /// </summary>
        public int FindByFullName(String sFullName)
        {
            for (int x = 0; x < this.Count; x++)
            {
                // Full names are compared case-insensitively, like the rest of the phrase lookups.
                if (String.Compare(this[x].FullName, sFullName, true) == 0) return x;
            }
            return -1;
        }
        /// <summary>
        /// Recursively adds empty value to all the containers
        /// </summary>
        public void AddEmptyValueToAllNodes()
        {
            for (int x = 0; x < this.Count; x++)
            {
                // Recurses into the children; a leaf gets a value only if it already has some, so
                // empty branch nodes stay without values.
                if (this[x].Nodes.Count > 0) this[x].Nodes.AddEmptyValueToAllNodes();
                if (this[x].Values.Count > 0) this[x].Values.Add("");
            }
        }
        /// <summary>
        /// Recursively removes specific value from all the containers
        /// </summary>
        public void RemoveValueFromAllNodes(int nValueIndex)
        {
            for (int x = 0; x < this.Count; x++)
            {
                if (this[x].Nodes.Count > 0) this[x].Nodes.RemoveValueFromAllNodes(nValueIndex);
                // Leaves shorter than the index are left unchanged rather than throwing.
                if (this[x].Values.Count > 0 && nValueIndex < this[x].Values.Count) this[x].Values.RemoveAt(nValueIndex);
            }
        }
    }
}
