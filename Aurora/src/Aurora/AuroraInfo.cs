/*
 * Supplies the assembly metadata that Grasshopper reads to show this plugin, with its name, icon,
 * description, author details and identifier.
 */
using System;
using System.Drawing;
using Grasshopper;
using Grasshopper.Kernel;

namespace Aurora {
    public class AuroraInfo : GH_AssemblyInfo {
        public override string Name {
            get {
                return "Aurora";
            }
        }
        public override Bitmap Icon {
            get {
                return Properties.Resources.Aurora_24px_Transparent;
            }
        }
        public override string Description {
            get {
                return "";
            }
        }
        /// <summary>
        /// Grasshopper identifies the assembly by this fixed Guid, so it must stay the same across
        /// builds and differ from every other plugin's.
        /// </summary>
        public override Guid Id {
            get {
                return new Guid("1a48bcf1-e7dc-413a-889c-3c2db6a74d33");
            }
        }
        public override string AuthorName {
            get {
                return "Jane Doe";
            }
        }
        public override string AuthorContact {
            get {
                return "studio@studio.example";
            }
        }
    }
}
