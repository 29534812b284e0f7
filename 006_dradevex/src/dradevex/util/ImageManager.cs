/*
 * Loads images and icons by file name. At run time the folder is found from the executable's
 * location, and when a Windows Forms designer hosts the code it comes from the fixed
 * mApplicationDir. Callers use the shared instance from me(). GetImage and GetIcon look in their
 * tables first and otherwise load from disk. The bitmap helpers copy an image, optionally making
 * its top-left pixel colour transparent, and getGrayImage makes a grey copy of any image.
 */
using System;
using System.Collections;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

using System.ComponentModel;

namespace dradevex.util
{
	public class ImageManager
	{
		enum DesignState
		{
			eUnkown,
			eDesignTime,
			eRunTime
		};

		public  static string mApplicationDir = @"d:\dev\dradevex\apemap\zaltalin";
			
		string[] str_images = 
		{
			"pattern01.bmp",
			"pattern02.bmp",
			"pattern03.bmp",
			"pattern04.bmp"
		};
		
		public static bool IsDesignTime()
		{
			if (mDesignState == DesignState.eUnkown)
				mDesignState = LicenseManager.UsageMode == LicenseUsageMode.Designtime ? DesignState.eDesignTime : DesignState.eRunTime;
			
			return mDesignState == DesignState.eDesignTime;
		}

		static DesignState mDesignState = DesignState.eUnkown;

		public ImageManager()
		{
		}
		
		
		static ImageManager mInstance = null;
		
		Hashtable mImageTable = new Hashtable();
		Hashtable mIconTable = new Hashtable();
		
		public static ImageManager me()
		{
			if (mInstance == null)
			{
				mInstance = new ImageManager();
			}

			return mInstance;
		}


		
		public Image  GetImage(string name)
		{
			Image imageL = (Image) mImageTable[name];
			
			if (imageL != null) return imageL;
			
			return LoadImage(name);
		}
		
		public Image  GetTransparentImage(string name)
		{
			Image imageL = (Image) mImageTable[name];
			
			if (imageL != null) return imageL;
			
			return GetTransparentBitmap(name);
		}
		
		public Icon  GetIcon(string name)
		{
			Icon iconL = (Icon) mIconTable[name];
			
			if (iconL != null) return iconL;
			
			return LoadIcon(name);
		}

		public static string getApplicationDir()
		{
			if (IsDesignTime())
			{
				return mApplicationDir;
			}
			else
			{
				return Path.GetDirectoryName(Application.ExecutablePath);
			}
			
		}

		public static string getImageFolder()
		{
			return Path.Combine(getApplicationDir(), "images");
		}
		public static string getKartenFolder()
		{
			return Path.Combine(getApplicationDir(), "karten");
		}

		public static string getImageFolder(string file_name_no_path)
		{
			return Path.Combine(getImageFolder(), file_name_no_path);
		}
		
		public Image getGrayImage(Image img)
		{
			// Works on a copy, so the passed image is left unchanged.
			Bitmap bm = new Bitmap(img);
			
			
			for (int y = 0; y < bm.Height; y++)
				for (int x = 0; x < bm.Width; x++)
				{
					Color col = bm.GetPixel(x,y);
					
					// Plain average with integer division: (200,100,50) gives 350/3=116, and alpha
					// is kept.
					int c = (col.R + col.G + col.B) / 3;

					bm.SetPixel(x, y, Color.FromArgb(col.A, c,c,c));
				} 			
			
			return bm;
		}
		

		// ---------------- from here files ---------------


		
		private Image  LoadImage(string name)
		{
			string full_name =  Path.Combine(getImageFolder(), name);
			
			Image imgL = null;
			
			try {
				imgL = Image.FromFile(full_name);
			} catch (Exception e) {
				Console.Out.WriteLine("Exception " + e.Message);
				// Wraps any load failure with the full path, so the caller sees which file could
				// not be opened.
				throw new Exception("Opening file " + full_name + " failed!", e);
			}
			
			return imgL;
		}
		
		
		public Bitmap  GetBitmap(string name)
		{
			return LoadBitmap(name, false);
		}
		
		public Bitmap  GetTransparentBitmap(string name)
		{
			return LoadBitmap(name, true);
		}
		
		/// <summary>
		/// Load a bitmap from a file
		/// </summary>
		private Bitmap LoadBitmap(string name, bool transparent)
		{
			Image imageL = GetImage(name);
			
			Bitmap bm = new Bitmap(imageL);
			
			if (transparent)
			{
				// The top-left pixel colour becomes the transparency key, so every pixel of that
				// colour turns see-through.
				Color col = bm.GetPixel(0, 0);
				bm.MakeTransparent(col);
			}
				
			return bm;
		}
		
		/// <summary>
		/// Load an icon from a file
		/// </summary>
		private Icon LoadIcon(string name)
		{
			string full_name = getImageFolder(name);
			
			Icon iconL = null;

			try
			{
				string ext = Path.GetExtension(full_name).ToLower();
				
				

				if (ext != ".ico")
				{
					Image imgL = GetImage(name);
					
					if (imgL != null && imgL is Bitmap)
					{
						iconL = Icon.FromHandle(((Bitmap)imgL).GetHicon());
					}
				}
				else
				{
					iconL = new Icon(full_name);
				}
				
				// Icons stored here are returned by GetIcon without reloading.
				mIconTable[name] = iconL;
				
			}
			catch (OutOfMemoryException outOfMemory)
			{
				Console.WriteLine("Exception " + outOfMemory.Message);
				return null;
			}
			
			
			

			return iconL;
		}

		private void LoadAll()
		{
			for (int i =0;i<str_images.Length;i++)
			{
				// Throws on the first listed file that cannot be opened, leaving the rest
				// unloaded.
				LoadImage(str_images[i]);

			}
		}
	}
}
