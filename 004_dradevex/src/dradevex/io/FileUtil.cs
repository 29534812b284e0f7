using System;
using System.Collections.Generic;
using System.IO;

namespace dradevex.io
{
	public class FileUtil
	{
		/// <summary>
		/// Get all files with an optional given extension list, recursive folder search (Extensions specified with the preceeding ".")
		/// </summary>
		/// <param name="dir"></param>
		/// <param name="file_extentions">one extension or more</param>
		/// <param name="result"></param>
		public static void getFiles(string dir, bool recursive, string[] file_extentions, int maxDepth, List<string> result)
		{
			getFiles(dir, recursive, file_extentions, maxDepth, false, result);
		}

		/// <summary>
		/// Get all files with an optional given extension list, recursive folder search (Extensions specified with the preceeding ".")
		/// When breakFolderAfterFirstFoundFile is true then no subfolders are analysed, when at least one file was found
		/// </summary>
		/// <param name="dir"></param>
		/// <param name="recursive">search in sub folders</param>
		/// <param name="file_extentions">one extension or more</param>
		/// <param name="breakFolderAfterFirstFoundFile">if false a folder is recursively checked until max recursion depth otherwhise e.g. search in a folder c:\ all file will be found, e.g. with filter *.DLL)</param>
		/// <param name="result"></param>
		public static void getFiles(string dir, bool recursive, string[] file_extentions, int maxDepth, bool breakFolderAfterFirstFoundFile, List<string> result)
		{
			if (maxDepth == 0)
			{
				return;
			}

			String[] dirlist = Directory.GetFiles(dir);
			
			bool foundFile = false;

			foreach (string file in dirlist)
			{
				bool fileExtensionFound = false;
				if (file_extentions == null)
				{
					fileExtensionFound = true;
				}
				else
				{
					foreach (string curExt in file_extentions)
					{
						// add new files
						if (curExt.ToLower() == Path.GetExtension(file).ToLower())
						{
							fileExtensionFound = true;
							if (breakFolderAfterFirstFoundFile)
							{
								foundFile = true;
							}
							else
							{
								break;
							}
							break;
						}
					}
				}
				if (fileExtensionFound)
				{
					result.Add(file);
				}

			}

			// search recursive for other drives in drives
			if (recursive && foundFile == false)
			{
				String[] dirlist2 = Directory.GetDirectories(dir);
				foreach (String file in dirlist2)
				{
					try
					{
						getFiles(file, recursive, file_extentions, maxDepth - 1, breakFolderAfterFirstFoundFile, result);
					}
					catch (UnauthorizedAccessException)
					{
					}
				}

			}
		}
	}
}
