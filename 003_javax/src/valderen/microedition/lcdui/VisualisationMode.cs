using System;

namespace valderen.microedition.lcdui {
	public class VisualisationMode : java.lang.ObjectJava
	{
		public static VisualisationMode Default = null;
		public static VisualisationMode TransparentOverlay = new VisualisationMode("TransparentOverlay");
		public static VisualisationMode DisplayAsWidget = new VisualisationMode("DisplayAsWidget");
		
		// activity is able to change the visualisation mode
		public const int ALLOW_CHANGE_VIEW = 1 << 7;
		
		// activity has got a main menu
		public const int WITH_MENU = 1 << 6;
		
		// activity viewer can be closed (by key input)
		public const int HIDEABLE = 1 << 5;
		
		public string mInfo;
		public int mFlags = 0;
		
		// if non-null the instance create by using withFlags() - method
		public VisualisationMode mRootVisualisationMode;
		
		public virtual VisualisationMode withFlags(int flags) {
			if (flags == 0)
				return this;
			return new VisualisationMode(null) {
				mRootVisualisationMode = this.getRootVisualiationMode(),
				mFlags = flags
			};
		}
		
		public virtual bool isEqual(VisualisationMode other) {
			if (other == null)
				return false;
			return getRootVisualiationMode() == other.getRootVisualiationMode();
		}
		
		public virtual bool hasFlag(int flag) {
			return (mFlags & flag) == flag;
		}
		
		public override string ToString() {
			if (mRootVisualisationMode != null)
				return mRootVisualisationMode.ToString() + "#Flags: " + mFlags;
			
			return "#visualisation: " + mInfo;
		}
		
		internal VisualisationMode(string info) {
			this.mInfo = info;
		}
		
		public virtual VisualisationMode getRootVisualiationMode() {
			if (mRootVisualisationMode != null)
				return mRootVisualisationMode;
			return this;
		}
	}
}
