using System.Collections.Generic;
using System.Xml;
using System.Linq;
using System;

namespace dradevex.map
{
	/// <summary>
	/// XML representation of a list
	/// </summary>
	public class MapListSerializer
	{
		/// <summary>
		/// Loads a file from disk
		/// </summary>
		/// <param name="filename">Filename</param>
		/// <returns>Object</returns>
		public MapList load(string filename)
		{
			XmlDataDocument doc = null;
			
			using (XmlReader reader = XmlReader.Create(filename))
			{
				doc = new XmlDataDocument();
				doc.Load(reader);
			}
			{
				MapList ret = new MapList();
				foreach (XmlElement element in doc.DocumentElement.ChildNodes.OfType<XmlElement>())
				{
					ret.Root = create(null, element);
				}
				return ret;
			}
		}
		
		/// <summary>
		/// Creates an entry from the given element
		/// </summary>
		/// <param name="parent">Parent entry to assign this entry to</param>
		/// <param name="element">Element data</param>
		/// <returns>Created entry</returns>
		private TreeEntry create(TreeEntry parent, XmlElement element)
		{
			int type = Convert.ToInt32((element.SelectSingleNode("Type/Id")).InnerText);
			string typeName = element.GetAttribute("type");
			Type actualType = TreeEntryType.convertToType(type);
			if (!string.IsNullOrEmpty(typeName))
			{
				actualType = Type.GetType(typeName);
			}
			if (actualType != null && !typeof(TreeEntry).IsAssignableFrom(actualType))
			{
				throw new InvalidCastException("Type is not a tree entry: " + actualType.FullName);
			}

			TreeEntry ret = (TreeEntry)Activator.CreateInstance(actualType);
			ret.fill(element);
			foreach (XmlElement child in (element.SelectSingleNode("Childs")).OfType<XmlElement>())
			{
				create(ret, child);
			}
			if (parent != null)
			{
				if (parent.Childs == null)
				{
					parent.Childs = new List<TreeEntry>();
				}
				parent.Childs.Add(ret);
				ret.Parent = parent;
			}
			return ret;
		}
	}
}
