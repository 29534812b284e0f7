/*
 * Filters what a shell folder view shows. The shell calls ShouldShow for each item: folders are
 * always shown, and files are shown only when their parsing name ends in one of the ValidExtension
 * entries. GetEnumFlags asks the shell to enumerate both folders and non-folders. ValidExtension
 * must be set before the shell calls in.
 */
using System;
using ShellLib;
using System.Security;
using System.Runtime.InteropServices;



namespace ShellLib
{
    [Guid("3766C955-DA6F-4fbc-AD36-311E342EF180")]
    [System.Runtime.InteropServices.ComVisible(true)]
    public class FilterByExtension:IFolderFilter
    {
        
        /// <summary>
        /// Extensions are given without the dot and compared case-insensitively, so "txt" matches
        /// "C:\a\B.TXT". If this is left null, any non-folder item throws in ShouldShow.
        /// </summary>
        public String[] ValidExtension; 

        public int ShouldShow(Object psf, IntPtr pidlFolder, IntPtr pidlItem)
        {
       		IShellFolder folder = (IShellFolder)psf;

            ShellApi.STRRET pName;
        	// SHGDN_FORPARSING gives the item's full parsing path, so the suffix test sees the
        	// real file extension rather than a friendly display name.
        	folder.GetDisplayNameOf(pidlItem, ShellApi.SHGNO.SHGDN_FORPARSING, out pName);
            
            String file;
            ShellApi.StrRetToBSTR(ref pName, IntPtr.Zero, out file);
            
            IntPtr[] pidl = new IntPtr[1];
            pidl[0] = pidlItem;

            // The attribute word is in/out: it requests only the folder bit, and GetAttributesOf
            // leaves that bit set only if the item is a folder.
            UInt32 att = ShellApi.SFGAO.SFGAO_FOLDER;

            int res = folder.GetAttributesOf(1, pidl, ref att);
            if ((att & ShellApi.SFGAO.SFGAO_FOLDER) == ShellApi.SFGAO.SFGAO_FOLDER)
            {
                return 0; //S_OK: show always folders
            }
            else
            {
                for (int i = 0; i < ValidExtension.Length; i++)
                {
                    if (file.ToUpper().EndsWith("." + ValidExtension[i].ToUpper())) return 0; //S_OK: show only the given extensions
                }
            }

            return 1; //S_FALSE: hide
    	
        }

        public int GetEnumFlags(Object psf, IntPtr pidlFolder, IntPtr phwnd, out UInt32 pgrfFlags)
        {
            pgrfFlags = 0x20 | 0x40; //SHCONTF_FOLDERS | SHCONTF_NONFOLDERS
            return 0;
        }

    }
}
