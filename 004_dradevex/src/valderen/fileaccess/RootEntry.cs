namespace valderen.fileaccess
{
	/// <summary>
	/// contains an dir (name) and a flag is the dir could be something else
	/// </summary>
	public class RootEntry
	{
		/// <summary>
		/// name of the dir
		/// </summary>
		public string Name { get; private set; }
		/// <summary>
		/// forexample some subdirs are no possible connected phone
		/// but the main root is onw
		/// </summary>
		public bool IsPossibleConnectedPhone { get; private set; }

		public RootEntry(string name, bool isPossibleConnectedPhone)
		{
			this.Name = name;
			this.IsPossibleConnectedPhone = isPossibleConnectedPhone;
		}

		// returns a fileentry with path
		public FileEntry getFileEntry()
		{
			FileEntry fe = new FileEntry(this.Name, true, 0, 0);
			fe.FullPathName = Name; // path to browse, eg. "1\\" for the first WPD device from the nokia phones with display size infos, usually wpdclient appends the serial number, usually the serial is needed to exactly identify the phone
			return fe;
		}
		
		public override string ToString()
		{
			return "RootEntry: \"" + Name + " \" possibleConnectedPhone: " + IsPossibleConnectedPhone;
		}
	}
}
