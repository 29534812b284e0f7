/*
 * Stands in for the start of the desktop map program that MapTree was made for (that program isn't
 * here): opens the map search for Kompass, Alpenverein and Swiss maps with the profile "Apemap" (its map
 * folders and cache under the user's application data). Start: Apemap.exe
 */
using System;
using System.Windows.Forms;
using dradevex;

static class Program
{
	[STAThread]
	static void Main()
	{
		Properties.createInstance("Apemap");
		Application.Run(new MapTree(MapTree.MapVendor_t.eMapVendorKompass | MapTree.MapVendor_t.eMapVendorAlpenverein | MapTree.MapVendor_t.eMapVendorSwiss));
	}
}
