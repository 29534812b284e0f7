/*
 * Loads a device catalogue from an XML file into memory and lets callers look it up by name. The
 * DeviceList constructor parses the file and builds one Vendor for each vendor element under the
 * root. Each Vendor in turn builds one Device for each of its device elements. A Device keeps its
 * element and reads attributes and child nodes on each call rather than copying them. Lookups go
 * by name, first the vendor and then the device.
 */
using System.Collections;
using System.Collections.Generic;
using System.Xml;

namespace dradevex
{
	/// <summary>
	/// Managed side of the phone database: the vendors and their phones read from phones.xml
	/// (&lt;phones&gt;&lt;vendor name&gt;&lt;device name state screenwidth screenheight scale tilewidth tileheight&gt;
	/// with &lt;description name&gt; and &lt;capability name&gt; children).
	/// </summary>
	public partial class DeviceList
	{
		private List<Vendor> mVendors = new List<Vendor>();

		public DeviceList(string file)
		{
			XmlDocument doc = new XmlDocument();
			doc.Load(file);
			foreach (XmlElement v in doc.DocumentElement.SelectNodes("vendor"))
			{
				mVendors.Add(new Vendor(v));
			}
		}

		public ArrayList getVendorNames()
		{
			ArrayList ret = new ArrayList();
			// Names come back in document order; a vendor without a name attribute contributes an
			// empty string.
			mVendors.ForEach(v => ret.Add(v.getName()));
			return ret;
		}

		public Vendor getVendor(string name)
		{
			// List.Find returns the first vendor whose name matches exactly, or null when none
			// does, so callers must check the result.
			return mVendors.Find(v => v.getName() == name);
		}
	}

	public partial class Vendor
	{
		private string mName;
		private List<Device> mDevices = new List<Device>();

		internal Vendor(XmlElement e)
		{
			mName = e.GetAttribute("name");
			foreach (XmlElement d in e.SelectNodes("device"))
			{
				mDevices.Add(new Device(d));
			}
		}

		public string getName()
		{
			return mName;
		}

		public ArrayList getDeviceNames()
		{
			ArrayList ret = new ArrayList();
			mDevices.ForEach(d => ret.Add(d.getName()));
			return ret;
		}

		public Device getDev(string name)
		{
			return mDevices.Find(d => d.getName() == name);
		}
	}

	public partial class Device
	{
		private XmlElement mElement;

		internal Device(XmlElement e)
		{
			mElement = e;
		}

		private int number(string name)
		{
			int value;
			// A missing attribute reads as an empty string, which fails to parse, so both absent
			// and non-numeric values give 0.
			return int.TryParse(mElement.GetAttribute(name), out value) ? value : 0;
		}

		public string getName() { return mElement.GetAttribute("name"); }
		public int getDeviceState() { return number("state"); }
		public int getScreenWidth() { return number("screenwidth"); }
		public int getScreenHeight() { return number("screenheight"); }
		public int getScale() { return number("scale"); }
		public int getTileWidth() { return number("tilewidth"); }
		public int getTileHeight() { return number("tileheight"); }

		public string getDescription(string name)
		{
			// Only the first description child with that name attribute is used; null means no
			// such child exists.
			XmlNode n = mElement.SelectSingleNode("description[@name='" + name + "']");
			return n == null ? null : n.InnerText;
		}

		public string getCapability(string name)
		{
			XmlNode n = mElement.SelectSingleNode("capability[@name='" + name + "']");
			return n == null ? null : n.InnerText;
		}

		public override string ToString()
		{
			return getName();
		}
	}
}
