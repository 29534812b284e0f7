/*
 * Defines fixed kinds of tree nodes, each with an icon file, a numeric id, an optional info page
 * and a folder flag. Instances are equal when their ids match. convert maps any instance back to
 * the shared static one with that id, and convertToType picks the entry class to use for an id.
 */
using System;

namespace dradevex.map {
        /// <summary> An entry for the tree control </summary>
    public class TreeEntryType {
        public static TreeEntryType Root = new TreeEntryType("map24.png", 0, null, true);
        public static TreeEntryType Directory = new TreeEntryType("folder24.png", 1, null, false);
        public static TreeEntryType Map = new TreeEntryType("map24.png", 2, null, false);
        public static TreeEntryType Kompass = new TreeEntryType("kompass24.png", 3, "map_kompass.html", true);
        public static TreeEntryType Alpenverein = new TreeEntryType("av24.png", 4, "map_av.html", true);
        public static TreeEntryType Swissmap = new TreeEntryType("swiss24.png", 5, "map_swissmap.html", true);
        public static TreeEntryType Apemap = new TreeEntryType("apemap24.png", 6, "index.html", true);
        public static TreeEntryType Overview =  new TreeEntryType("map24.png", 7, null, false);
        public static TreeEntryType FreeMaps = new TreeEntryType("osm24.png", 8, "map_osm.html", true);
        public static TreeEntryType Kuemmerly = new TreeEntryType("kuemmerly24.png", 9, "map_kuemmerly.html", true);
        public static TreeEntryType Online = new TreeEntryType("apemap24.png", 10, "index.html", true);
        
        /// <summary>
        /// Static initializers run in textual order, so this array must stay below the fields it
        /// lists or it would hold nulls.
        /// </summary>
        private static TreeEntryType[] AllTypes = { Root, Directory, Map, Kompass, Alpenverein, Swissmap, Apemap, Overview, FreeMaps, Kuemmerly, Online };
        
        public string ImageName { get; set; }
        public string HtmlInfoPageName { get; set; }
        /// <summary>Unique id to identify the type of the TreeViewNode </summary>
        public int Id { get; set; }
        public bool IsFolder { get; set; }

        public TreeEntryType() {}

        public TreeEntryType(string imagename, int id, string htmlinfopage, bool isFolder) {
            this.ImageName = imagename;
            this.Id = id;
            this.HtmlInfoPageName = htmlinfopage;
            this.IsFolder = isFolder;
        }
        
        /// <summary>
        /// Only Id is compared; image name, page and folder flag are ignored.
        /// </summary>
        public override bool Equals(object obj) {
            TreeEntryType other = obj as TreeEntryType;
            if (other == null) { return false; }
            return this.Id == other.Id;
        }
        
        public override int GetHashCode() {
            return base.GetHashCode();
        }

        /// <summary>
        /// The argument must not be null; an id found in no static instance, such as 42, returns
        /// the argument itself.
        /// </summary>
        public static TreeEntryType convert(TreeEntryType type) {
            foreach(TreeEntryType t in AllTypes) {
                if (t.Id == type.Id) {
                    return t;
                }
            }
            return type;
        }

        /// <summary>
        /// Id 2 yields MapEntry; id 1 and the folder ids 0, 3-6 and 8-10 yield GroupEntry; id 7,
        /// which is neither, and unknown ids fall through to TreeEntry.
        /// </summary>
        public static Type convertToType(int id) {
            foreach(TreeEntryType t in AllTypes) {
                if (t.Id == id) {
                    if (t.Id == Map.Id) {
                        return typeof(MapEntry);
                    }
                    if (t.IsFolder || t.Id == Directory.Id) {
                        return typeof(GroupEntry);
                    }
                }
            }
            return typeof(TreeEntry);
        }
    }
}
