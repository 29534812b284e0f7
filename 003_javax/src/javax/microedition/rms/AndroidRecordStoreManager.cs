/*
 * Keeps record stores as private files of an Android activity, each named from the package name, a
 * dot, the store name and the ".rs" suffix. openRecordStore loads a store from its file, or, when
 * allowed, creates and saves an empty one. It then marks the store open, attaches the shared
 * listener and remembers it by file name. deleteRecordStore refuses to delete a store that the
 * table shows as still open. saveChanges rewrites a store's whole file, and an optional
 * ExtendedRecordListener receives open and delete events with a timestamp.
 */
namespace javax.microedition.rms
{    
    using android.app;
    using android.content;
    using java.io;
    using java.lang;
    using java.util;

    public class AndroidRecordStoreManager : java.lang.ObjectJava, RecordStoreManager
    {
        public const string RECORD_STORE_SUFFIX = ".rs"; 

		public Activity activity;
		/// <summary>
		/// Maps each file name to the most recently opened RecordStoreImpl. Entries are only added
		/// here, never removed, so a closed store stays in the table and is judged by isOpen.
		/// </summary>
		public Hashtable testOpenRecordStores;
		/// <summary>
		/// Added to each store opened while it is set, and told of open and delete events. Null
		/// disables both.
		/// </summary>
		public ExtendedRecordListener recordListener = null;

        /// <summary>
        /// Resets the table and the listener. The constructor calls it before storing the activity.
        /// </summary>
        internal void initMembers()
        {
            testOpenRecordStores = new Hashtable();
            recordListener = null;
        }

        public AndroidRecordStoreManager(Activity context)
        {
            initMembers();
            activity = context;
        }

        public virtual string getName()
        {
            return "Android record store";
        }

        public virtual string getSuiteName()
        {
            // The package name prefixes every file name, which keeps the stores of different
            // packages apart.
            return activity.getComponentName().getPackageName();
        }

        public virtual void deleteRecordStore(string recordStoreName)
        {
            // For example, package app.pkg and store scores give the file name app.pkg.scores.rs.
            string fileName = getSuiteName() + "." + recordStoreName + RECORD_STORE_SUFFIX;

            RecordStoreImpl testOpenRecordStore =
                (RecordStoreImpl) testOpenRecordStores.get(fileName);

            // Only a store opened through this manager and still open blocks deletion, which then
            // throws RecordStoreException.
            if (testOpenRecordStore != null && testOpenRecordStore.isOpen())
            {
                throw new RecordStoreException();
            }

            // Failures from deleteFile are swallowed, so deleting a store that does not exist
            // still returns normally and fires the delete event.
            try
            {
				activity.deleteFile(fileName);
            }
            catch (System.Exception e)
            {
            }

			fireRecordStoreListener(ExtendedRecordListenerImpl.RECORDSTORE_DELETE, recordStoreName);
        }

        public virtual RecordStore openRecordStore(string recordStoreName, bool createIfNecessary)
        {
            RecordStoreImpl recordStore;
			string recordStoreFileName = getSuiteName() + "." + recordStoreName + RECORD_STORE_SUFFIX;

            try
            {												
				// Any failure while loading, not only a missing file, takes the create-or-throw
				// path below. With createIfNecessary, a file that fails to load is therefore
				// replaced by an empty store.
				recordStore = loadFromDisk(recordStoreFileName);
            }
            catch (System.Exception e)
            {
                if (createIfNecessary == false) {
                    throw new RecordStoreNotFoundException(recordStoreName);
                }
				else {
					recordStore = new RecordStoreImpl(this, recordStoreName);					
					// The new empty store is written at once, so its file exists before the store
					// is returned.
					saveToDisk(getSuiteName() + "." + recordStoreName + RECORD_STORE_SUFFIX, recordStore);					         
				}              
            }

            // The open flag, listener and table entry are set on both the loaded path and the
            // newly created path.
            recordStore.setOpen(true);
			if (recordListener != null) {
				recordStore.addRecordListener(recordListener);
			}
			// Replaces any earlier entry for the same file, so the table holds the latest instance
			// for each name.
			testOpenRecordStores.put(recordStoreFileName, recordStore);
			fireRecordStoreListener(ExtendedRecordListenerImpl.RECORDSTORE_OPEN, recordStoreName); 

            return recordStore;
        }

        public virtual string[] listRecordStores()
        {
            // fileList returns all of the activity's private files. The filter keeps only those
            // with this package's prefix and the store suffix.
            string[] recordStoreNames = activity.fileList();

            if (recordStoreNames != null)
            {
                recordStoreNames = System.Array.FindAll(recordStoreNames, name => name.StartsWith(getSuiteName() + ".") && name.EndsWith(RECORD_STORE_SUFFIX));
                if (recordStoreNames.Length == 0)
                {
                    // When no store matches, the result is null rather than an empty array.
                    // deleteStores checks for this.
                    recordStoreNames = null;
                }
                else
                {
                    for (int i = 0; i < recordStoreNames.Length; i++)
                    {
                        // Computes a start just after the package name and its dot, and an end
                        // just before the suffix. For example, for "app.pkg.scores.rs" these are 8
                        // and 14, which bound "scores".
                        recordStoreNames[i] = System.StringEx.substring(recordStoreNames[i], System.StringEx.Length(getSuiteName()) + 1,
                            System.StringEx.Length(recordStoreNames[i])
                            - System.StringEx.Length(RECORD_STORE_SUFFIX));
                    }
                }
            }

            return recordStoreNames;
        }

        public virtual void saveChanges(RecordStoreImpl recordStoreImpl)
        {
            // Rewrites the whole store file from the in-memory store, using the same naming as
            // openRecordStore.
            saveToDisk(getSuiteName() + "." + recordStoreImpl.getName() + RECORD_STORE_SUFFIX,
                recordStoreImpl);
        }

        public virtual void init()
        {
        }

        public virtual void deleteStores()
        {
            string[] recordStores = listRecordStores();

            if (recordStores != null)
            {
                // Each deletion goes through deleteRecordStore, so a store that is still open
                // throws RecordStoreException and stops the loop, leaving later stores in place.
                foreach (string recordStore in recordStores)
                {
                    deleteRecordStore(recordStore);
                }
            }
        }

        public virtual RecordStoreImpl loadFromDisk(string recordStoreFileName)
        {
            RecordStoreImpl recordStore = null;
            DataInputStream objInStream = null;

            try
            {
				objInStream = new DataInputStream(activity.openFileInput(recordStoreFileName));
                recordStore = new RecordStoreImpl(this, objInStream);
                objInStream.close();
            }
            catch (System.Exception e)
            {
                throw e;
            }
            finally
            {
                // The finally block also closes the stream when reading fails, and any error from
                // that close is ignored.
                if (objInStream != null)
                {
                    try
                    {
                        objInStream.close();
                    }
                    catch (System.Exception e)
                    {

                    }
                }
            }

            return recordStore;
        }

        public virtual void saveToDisk(string recordStoreFileName, RecordStoreImpl recordStore)
        {
            try
            {
                // With MODE_PRIVATE, opening the file replaces any existing one, so the store is
                // written whole each time.
                DataOutputStream outStream = new DataOutputStream(
                    activity.openFileOutput(recordStoreFileName,
                    Context.MODE_PRIVATE));

                recordStore.write(outStream);

                outStream.close();              
            }
            catch (System.Exception e)
            {
                // Any failure while opening or writing surfaces as RecordStoreException carrying
                // the original message.
                throw new RecordStoreException(System.ExceptionEx.getMessage(e));
            }
        }

        public virtual int getSizeAvailable(RecordStoreImpl recordStoreImpl)
        {
            // Reports a fixed 1,048,576 bytes for every store, whatever space is actually free.
            return 1024 * 1024;
        }

        public virtual void setRecordListener(ExtendedRecordListener recordListener)
        {
            this.recordListener = recordListener;
        }

        public virtual void fireRecordStoreListener(int type, string recordStoreName)
        {
            if (recordListener != null)
            {
                // Each event carries its type, the current time in milliseconds and the store
                // name.
                recordListener.recordStoreEvent(type, System.SystemJava.currentTimeMillis(), recordStoreName);
            }
        }
    }
}
