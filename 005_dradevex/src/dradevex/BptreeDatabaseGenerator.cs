/*
 * Writes a sorted record set to disk as a fixed three-level tree of files: one root node, up to 31
 * second-level nodes and up to 31 leaves under each. Every file is addressed by a 32-bit pointer
 * whose bit fields give both its place in the tree and its file path. store pulls records from a
 * sorted enumeration and fills one leaf after another. After each child file is written, its last
 * key and pointer go into the parent's buffer, so a node is written only after all its children.
 * Leaves carry previous/next leaf pointers, and properties are written last as key=value text.
 */
using System;
using System.Collections;
using System.IO;

namespace dradevex {
	/// <summary>
	/// Lazily created single instance that records the decimal separator used by the current
	/// culture.
	/// </summary>
	public class Systeminfo {
		static Systeminfo mInst=null;
		public char DecimalSeparator;
		
		public Systeminfo() {
			// Formatting 0.5 gives "0.5" or "0,5" depending on culture, so character 1 is the
			// separator.
			string floatStr=0.5.ToString();
			DecimalSeparator=floatStr[1];
		}

		public static Systeminfo me() {
			if (mInst==null) {
				mInst=new Systeminfo();
			}
			return mInst;
		}
	}

	public class BptreeDatabase {
		/*********************************************************************
		 * BEGIN DEFINITIONS MUST BE IN SYNC WITH JAVA CODE ******************
		 *********************************************************************/
		public static int FIRST_LEVEL_BITS  = 1;
		public static int SECOND_LEVEL_BITS = 5;
		public static int THIRD_LEVEL_BITS  = 5;

		/// <summary>
		/// These shifts place the one-bit first field at bit 31, the five-bit second field at bits
		/// 26-30 and the five-bit third field at bits 21-25.
		/// </summary>
		public static int FIRST_LEVELSHIFT  = 32 - FIRST_LEVEL_BITS;
		public static int SECOND_LEVELSHIFT = FIRST_LEVELSHIFT  - SECOND_LEVEL_BITS;
		public static int THIRD_LEVELSHIFT  = SECOND_LEVELSHIFT  - THIRD_LEVEL_BITS;

		/// <summary>
		/// With the values above the masks are 0x80000000, 0x7C000000 and 0x03E00000; each lower
		/// mask removes the higher fields by XOR.
		/// </summary>
		public static int FIRST_LEVEL_POINTER_MASK	= unchecked((int)0xffffffff) << FIRST_LEVELSHIFT;
		public static int SECOND_LEVEL_POINTER_MASK = (unchecked((int)0xffffffff) << SECOND_LEVELSHIFT) ^ FIRST_LEVEL_POINTER_MASK;
		public static int THIRD_LEVEL_POINTER_MASK  = ((unchecked((int)0xffffffff) << THIRD_LEVELSHIFT) ^ SECOND_LEVEL_POINTER_MASK) ^ FIRST_LEVEL_POINTER_MASK;

		/// <summary>
		/// Node capacity 31 is the largest value a five-bit field holds, and field value 0 is left
		/// for the root and for non-leaf pointers; leaf capacity can be raised by store.
		/// </summary>
		public static int MAXENTRIES_LEAF = 127;
		public static int MAXENTRIES_NODE =  31;

		/*********************************************************************
		 * END MUST BE IN SYNC WITH JAVA CODE ********************************
		 *********************************************************************/

		public delegate bool DelPraeprocessRecord(string key, byte[] data);
		public delegate void DelRecordStored(int record_nr, int max_record_nr);

		private String mBaseDir;
		private int mRecordCount;
		private int mMaxRecordCount;

		/// <summary>
		/// Optional hook: returning false drops the record from its leaf.
		/// </summary>
		public DelPraeprocessRecord PraeprocessRecord;
		public event DelRecordStored RecordStored;

		/// <summary>
		/// Written to X.bin by writeProperties at the end of store.
		/// </summary>
		Hashtable mProperties=new Hashtable();

		public BptreeDatabase(String base_dir) {
			mBaseDir = base_dir;
		}

		public void setProperty (string name, string value) {
			mProperties[name]=value;
		}

		/// <summary>
		/// Replaces the whole table, discarding earlier setProperty values; null is ignored.
		/// </summary>
		public void setProperties (Hashtable props) {
			if (props != null) {
				mProperties=props;
			}
		}

		/// <summary>
		/// Writes one key=value line per property into X.bin in the base directory, overwriting any
		/// existing file.
		/// </summary>
		private void writeProperties () {
			string destfile = Path.Combine(mBaseDir, "X.bin");
			using (StreamWriter dout=new StreamWriter(destfile)) {
				foreach (String key in mProperties.Keys) {
					dout.WriteLine(key + "=" +mProperties[key]);
				}
			}
		}

		/// <summary>
		/// Needs at least one record; the sorting wrapper yields keys in order, so each index
		/// entry's key is the largest key of its child.
		/// </summary>
		public void store(IBptreeDatabaseRecordEnumeration records) {
			BptreeDatabaseRecordEnumerationSorted enumer = new BptreeDatabaseRecordEnumerationSorted(records);

			IBptreeDatabaseRecord data = null;

			if (enumer.getRecordCount()==0) {
				throw new System.Exception("No Records found!");
			}
				
			mMaxRecordCount=enumer.getRecordCount();
			// With 31*31 = 961 leaves available, 200000 records give 200000/961+1 = 209 per leaf,
			// which raises the static MAXENTRIES_LEAF for this and every later store; 100000
			// records give 105 and keep 127.
			int rec_per_file=(mMaxRecordCount/(MAXENTRIES_NODE*MAXENTRIES_NODE))+1;
			if (rec_per_file>MAXENTRIES_LEAF) {
				MAXENTRIES_LEAF=rec_per_file;
			}

			MemoryStream bout = new MemoryStream();
			string lastwrittenkey = null;
			string lastkey        = null;

			// Pointer 0 is the root node, stored as 0.bin.
			int noneP=0;

			int i;
			for (i=0;i<MAXENTRIES_NODE;i++) {
				// level 2 node datei
				
				int second_level_pointer=noneP | ((i+1) << SECOND_LEVELSHIFT);

				// For i = 0 the node pointer is 1 << 26, stored as 1.bin; bout2 gathers its
				// entries so the count can be written ahead of them.
				MemoryStream bout2 = new MemoryStream();
				int previous_leaf_node_ptr=-1;
				int curr_leaf_node_ptr=-1;
				int next_leaf_node_ptr=-1;
				int j;
				for (j=0;j<MAXENTRIES_NODE;j++) {
					// level3 node datei

					curr_leaf_node_ptr=second_level_pointer | ((j+1) << THIRD_LEVELSHIFT);
					// Leaf i=0, j=2 has pointer (1<<26)|(3<<21) and file 1/3.bin; neighbours are
					// computed arithmetically, so the first leaf gets previous -1, and the next
					// pointer is set to -1 when the data runs out.
					previous_leaf_node_ptr=getPreviousPointer(curr_leaf_node_ptr);
					next_leaf_node_ptr=getNextPointer(curr_leaf_node_ptr);


					MemoryStream bout3 = new MemoryStream();
					int k;
					// lastkey is reset for each slot, so after this loop it is null exactly when
					// the enumeration ended inside this leaf and non-null when the leaf filled up.
					for (k=0;k<MAXENTRIES_LEAF;k++) {					
						// level4 node datei
						lastkey=null;

						data=enumer.moveNext();
						if (data==null) {
							// no more data, finish at next_node_ptr
							next_leaf_node_ptr=-1;
							break;
						}

						lastkey=StringEx.encodeString(data.getKey());
						// lastwrittenkey outlives each leaf and node, so an entry written after an
						// exhausted leaf still carries the last real key.
						lastwrittenkey=lastkey;
						byte[] data_bytes=data.getBytes();
						if (!writeRecord(lastkey, data_bytes, bout3)) {
							// rejected by the pre-process hook: not in this leaf's count
							k--;
						}
					}
					// Leaf layout: previous pointer, record count k, records as UTF key plus int
					// length plus bytes, then next pointer.
					using (Stream dout2 = openFile (curr_leaf_node_ptr)) {
						DataStreamHelper.writeInt(dout2,previous_leaf_node_ptr);
						DataStreamHelper.writeInt(dout2,k);
						dout2.Write(bout3.GetBuffer(), 0, (int)bout3.Length);
						DataStreamHelper.writeInt(dout2,next_leaf_node_ptr);
					}
					bout3.Close();

					DataStreamHelper.writeUTF(bout2, lastwrittenkey);
					DataStreamHelper.writeInt(bout2,curr_leaf_node_ptr);

					// The break skips the loop's own increment, so j++ is what counts this final
					// leaf in the node's entry count.
					if (lastkey==null) {
						// there was no data at all ... finish
						j++;
						break;
					}
				}
				// Node layout: -1, entry count j, entries of UTF key plus child pointer, -1; nodes
				// have no neighbours.
				using (Stream dout = openFile(second_level_pointer)) {
					DataStreamHelper.writeInt(dout,-1);
					DataStreamHelper.writeInt(dout,j);
					dout.Write(bout2.GetBuffer(), 0, (int)bout2.Length);
					DataStreamHelper.writeInt(dout,-1);
				}
				bout2.Close();

				DataStreamHelper.writeUTF(bout, lastwrittenkey);
				DataStreamHelper.writeInt(bout,second_level_pointer);

				if (lastkey==null) {
					// there was no data at all ... finish
					i++;
					break;
				}
			}
			// The root is written last and lists i second-level nodes.
			using (Stream dout=openFile(noneP)) {
				DataStreamHelper.writeInt(dout,-1);
				DataStreamHelper.writeInt(dout,i);
				dout.Write(bout.GetBuffer(), 0, (int)bout.Length);
				DataStreamHelper.writeInt(dout,-1);
			}
			bout.Close();
			writeProperties();
		}

		/// <summary>
		/// Returns false only when the hook rejects the record; otherwise it counts it, writes UTF
		/// key, length and bytes, and raises RecordStored with the running and total counts. An
		/// IOException is logged and the result is still true.
		/// </summary>
		private bool writeRecord(string key, byte[] bytes, Stream dout) {
			try {
				if (PraeprocessRecord!=null && !PraeprocessRecord(key, bytes)) {
					return false;
				}
				mRecordCount++;
				DataStreamHelper.writeUTF(dout,key);
				DataStreamHelper.writeInt(dout,bytes.Length);
				dout.Write(bytes, 0, bytes.Length);
				if (RecordStored != null) {
					RecordStored(mRecordCount,mMaxRecordCount);
				}
			} catch (IOException e){
				Log.logErrorNoUi(""+e);
			}
			return true;
		}

		/// <summary>
		/// Leaf files live in per-node subdirectories, so the directory is created first;
		/// FileMode.Create truncates an existing file.
		/// </summary>
		private Stream openFile(int pointer) {
			String name = getFilePath (pointer);
			string basedir = Path.GetDirectoryName (name);
			if (!Directory.Exists(basedir)) {
				Directory.CreateDirectory(basedir);
			}
			return new FileStream(name, FileMode.Create);
		}

		public void store(IBptreeDatabaseRecord record) {
			throw new System.Exception("Not Implemented!");
		}

		/// <summary>
		/// True when the third-level field is nonzero; the root (0) and second-level pointers have
		/// it zero.
		/// </summary>
		public static bool isLeafNodePointer(int pointer) {
			if ((pointer & THIRD_LEVEL_POINTER_MASK)!=0) {
				return true;
			}
			return false;
		}

		// int 2 hex!
		public static string int2hex(int v) {
			// Uppercase hex without padding, e.g. 26 gives "1A".
			return String.Format("{0:X}", v);
		}

		/// <summary>
		/// Leaf pointers map to baseDir/&lt;second field&gt;/&lt;third field&gt;.bin and others to
		/// baseDir/&lt;pointer &gt;&gt; 26&gt;.bin, so the root is 0.bin and the first node is
		/// 1.bin.
		/// </summary>
		public string getFilePath(int pointer) {
			string name=null;
			if (isLeafNodePointer(pointer)) {
				int hex1=(pointer & SECOND_LEVEL_POINTER_MASK) >> SECOND_LEVELSHIFT;
				int hex2=(pointer & THIRD_LEVEL_POINTER_MASK) >> THIRD_LEVELSHIFT;
				name = Path.Combine(Path.Combine(mBaseDir, int2hex(hex1)), int2hex(hex2) + ".bin");
			} else {
				int hex1=(pointer >> SECOND_LEVELSHIFT);
				name = Path.Combine(mBaseDir,int2hex(hex1) + ".bin");
			}
			return(name);
		}

		/// <summary>
		/// Example: second 1, third 31 wraps to second 2, third 1; stepping past second 31 gives
		/// -1.
		/// </summary>
		public static int getNextPointer(int pointer) {
			int next=-1;

			int second_level=(pointer & SECOND_LEVEL_POINTER_MASK) >> SECOND_LEVELSHIFT;
			int third_level =(pointer & THIRD_LEVEL_POINTER_MASK) >> THIRD_LEVELSHIFT;
			third_level++;
			if (third_level>MAXENTRIES_NODE) {
				third_level=1;
				second_level++;
			}

			next = (second_level << SECOND_LEVELSHIFT) | (third_level << THIRD_LEVELSHIFT);

			if (second_level>MAXENTRIES_NODE) {
				next=-1;
			}

			return next;
		}

		/// <summary>
		/// Mirrors getNextPointer: second 2, third 1 gives second 1, third 31, and the first leaf
		/// (1,1) gives -1.
		/// </summary>
		public static int getPreviousPointer(int pointer) {
			int prev=-1;

			int second_level=(pointer & SECOND_LEVEL_POINTER_MASK) >> SECOND_LEVELSHIFT;
			int third_level =(pointer & THIRD_LEVEL_POINTER_MASK) >> THIRD_LEVELSHIFT;
			third_level--;
			if (third_level<1) {
				third_level=MAXENTRIES_NODE;
				second_level--;
			}

			prev = (second_level << SECOND_LEVELSHIFT) | (third_level << THIRD_LEVELSHIFT);

			if (second_level<1) {
				prev=-1;
			}

			return prev;
		}
	}
}
