/*
 * Attribute usable only on classes, carrying a name, a location and two flags; the constructor
 * fills those four, while DockLayoutManager stays null unless set through its property.
 */
using System;

namespace TELNERIX.MCS.UI.UIEntity
{
    [AttributeUsage(AttributeTargets.Class)]
    public class UserControlAttribute : Attribute
    {
        /// <summary>
        /// Both flags default to false when omitted.
        /// </summary>
        public UserControlAttribute(string name, string location, bool allowClose = false, bool isOptionEntry = false)
        {
            this.Name = name;
            this.Location = location;
            this.AllowClose = allowClose;
            this.IsOptionEntry = isOptionEntry;
        }
        public string DockLayoutManager { get; set; }
        public string Name { get; set; }
        public string Location { get; set; }

        public bool AllowClose { get; set; }

        public bool IsOptionEntry { get; set; }
    }
}
