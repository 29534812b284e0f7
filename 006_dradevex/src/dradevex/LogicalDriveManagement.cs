/*
 * Lists drive letters through System.IO.DriveInfo, optionally keeping only drives of the given
 * types that report free space for the caller, under a shared lock.
 */
using System;
using System.IO;

namespace dradevex
{
	public class LogicalDriveManagement
	{
		private static Object GlobalLock = new Object();

		public static uint SEM_FAILCRITICALERRORS = 0x0001;
		public static uint SEM_NOGPFAULTERRORBOX=0x0002;
		public static uint SEM_NOALIGNMENTFAULTEXCEPT=0x0004;
		public static uint SEM_NOOPENFILEERRORBOX=0x8000;


		public enum DriveType {
			DRIVE_UNKNOWN = 0,
			DRIVE_NO_ROOT_DIR = 1,
			DRIVE_REMOVABLE = 2,
			DRIVE_FIXED = 3,
			DRIVE_REMOTE = 4,
			DRIVE_CDROM = 5,
			DRIVE_RAMDISK  = 6,
			Removable = DRIVE_REMOVABLE,
			CD = DRIVE_CDROM
		};
		
		// Bit n stands for letter 'A'+n, as kernel32's GetLogicalDrives gave it.
		public static uint GetLogicalDrives()
		{
			uint drives = 0;
			foreach (DriveInfo d in DriveInfo.GetDrives())
				if (d.Name.Length >= 2 && d.Name[1] == ':' && char.IsLetter(d.Name[0]))
					drives |= 1u << (char.ToUpper(d.Name[0]) - 'A');
			return drives;
		}

		// System.IO.DriveType has the same values as the kernel32 drive types.
		public static LogicalDriveManagement.DriveType GetDriveType(string drive_root)
		{
			return (DriveType)new DriveInfo(drive_root).DriveType;
		}

		public static bool GetDiskFreeSpaceEx(string drive_root, ref UInt64 free_bytes_available, ref UInt64 total_bytes, ref UInt64 total_free_bytes)
		{
			DriveInfo d = new DriveInfo(drive_root);
			if (!d.IsReady) return false;
			free_bytes_available = (UInt64)d.AvailableFreeSpace;
			total_bytes = (UInt64)d.TotalSize;
			total_free_bytes = (UInt64)d.TotalFreeSpace;
			return true;
		}
		
		public static string drive2root(char drive)
		{
			return drive + ":\\";
		}
		
		public static DriveType getDriveType(char drive_letter)
		{
			return GetDriveType(drive2root(drive_letter));
			
		}

		public static string getDriveLetters()
		{
			uint drives = GetLogicalDrives();
			
			
			string letters = "";
			
			// bit 0 = A
			// bit 25 = Z
			
			// ignore A,B
			for(int bitL=2;bitL < 26;bitL++)
			{
				// Bit n of the mask stands for letter 'A'+n; a mask with bits 2 and 3 set gives
				// "CD".
				uint mask = 1u << bitL;
				
				if ((drives & mask) != 0)
				{
					char letter = (char)('A' + bitL);
					letters += letter;
				}
			}
			
			return letters;
		}

		public static string getDriveLetters(DriveType[] expected_drives_type, bool write_able)
		{
			string letters = "";

			lock (GlobalLock)
			{
				// List all available drive letters
				//
				string drives = getDriveLetters();
				
				//
				// Iterate all drives, keep those of the expected types
				// and see if it is writeable
				//
				for (int i = 0; i < drives.Length; i++)
				{
					DriveType dt = getDriveType(drives[i]);
					
					for (int j = 0; j < expected_drives_type.Length; j++)
					{
						if (dt == expected_drives_type[j])
						{
							// Try to obtain information about this drive
							//
							UInt64 av = 0;
							UInt64 total = 0;
							UInt64 total_av = 0;
							// The return value is ignored; if the call fails, av stays 0 and the
							// drive counts as having no writable space.
							GetDiskFreeSpaceEx(drive2root(drives[i]), ref av, ref total, ref total_av);
						
							// This check applies only when write_able is true; otherwise every
							// drive of a matching type is kept, with or without media.
							if (write_able && av == 0) { // probably no media or read-only media 
								break;
							} 
						
							letters += drives[i];
							// Leaves the type loop after the first match, so duplicate types in
							// expected_drives_type add a letter only once.
							break;
						}
					}
					
					
				}
				
			}
			
			return letters;
		}

		public static string getDriveLetters(DriveType expected_drive_type, bool write_able)
		{
			return getDriveLetters(new DriveType[] {expected_drive_type}, write_able);
		}

		public static string getDriveLetters(DriveType type1, DriveType type2, bool write_able)
		{
			return getDriveLetters(new DriveType[] {type1, type2}, write_able);
		}

	}

}
