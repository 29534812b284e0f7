/*
 * Keeps one shared undo/redo history of IGuiCommand objects, reached through me(). Commands enter
 * through execute, which runs them and empties the redo list. undo runs the top command's inverse
 * and moves the command to the redo list, while redo runs the command itself again and moves it
 * back. A transaction records the history length so cancelTransaction can undo back to it.
 */
using System;
using System.Collections;

namespace dradevex.gui
{
	public class CGuiCommandStack
	{
		private ArrayList mExecutedCommands  = new ArrayList();
		private ArrayList mUndoneCommands    = new ArrayList();

		private static CGuiCommandStack mInst = null;
		
		
		/// <summary>
		/// History length at beginTransaction, or -1 when no transaction is open.
		/// </summary>
		private int mTransactionStartIdx = -1;

		public  object     mContext = null;
		
		
		private CGuiCommandStack()
		{
		}

		
		
		
		public bool  canUndo()
		{
			int idxL = mExecutedCommands.Count-1;
			
			if (idxL < 0)
				return false;
			
			// A top command without an inverse blocks undo for itself and for every command below
			// it.
			if (((IGuiCommand)mExecutedCommands[idxL]).getInverseCommand() == null)
				return false;
			
			return true;
		}
		
		public void undo()
		{
			int idxL = mExecutedCommands.Count-1;
			
			if (idxL <0)
				return;
			
			if (((IGuiCommand)mExecutedCommands[idxL]).getInverseCommand() == null)
				return;
			
			((IGuiCommand)mExecutedCommands[idxL]).getInverseCommand().execute();
			
			mUndoneCommands.Add(mExecutedCommands[idxL]);
			mExecutedCommands.RemoveAt(idxL);
		} 
		
		public string  getUndoDescription()
		{
			if (!canUndo())
				return "";
			
			return ((IGuiCommand)mExecutedCommands[mExecutedCommands.Count-1]).getDescription();
		}
		
		
		public bool canRedo()
		{
			int idxL = mUndoneCommands.Count-1;
			
			if (idxL <0)
				return false;
			
			return true;
		}
		
		public void redo()
		{
			int idxL = mUndoneCommands.Count-1;
			
			if (idxL <0)
				return;
			
			((IGuiCommand)mUndoneCommands[idxL]).execute();
			
			mExecutedCommands.Add(mUndoneCommands[idxL]);
			mUndoneCommands.RemoveAt(idxL);
		} 
		
		public string  getRedoDescription()
		{
			if (!canRedo())
				return "";
			
			return ((IGuiCommand)mUndoneCommands[mUndoneCommands.Count-1]).getDescription();
		}

		
		
		
		public void   execute(IGuiCommand cmd)
		{
			cmd.execute();

			mExecutedCommands.Add(cmd);
			mUndoneCommands.Clear();
		}

		public void   clear()
		{
			mExecutedCommands.Clear();
			mUndoneCommands.Clear();
		}


		public void beginTransaction()
		{
			if (mTransactionStartIdx >= 0)
				throw new Exception("Nested transactions are not allowed!");
			
			// Commands executed after this point are the ones cancelTransaction rolls back;
			// commitTransaction keeps them as separate history entries.
			mTransactionStartIdx = mExecutedCommands.Count;
		}
		
		public bool isInTransaction()
		{
			return (mTransactionStartIdx >= 0);
		}


		public void commitTransaction()
		{
			if (mTransactionStartIdx < 0)
				throw new Exception("commitTransaction() without beginTransaction() is not allowed!");
			
			mTransactionStartIdx = -1;

		}
		
		public void cancelTransaction()
		{
			bool success = mTransactionStartIdx >= 0;
			
			if (!success)
				throw new Exception("cancelTransaction() without beginTransaction() is not allowed!");
			
			while (mExecutedCommands.Count > mTransactionStartIdx)
			{
				// Stops early at a command without an inverse, leaving the rest of the transaction
				// applied; commands undone so far land on the redo list.
				if (!canUndo())
					break;
				
				undo();
			}
			
			mTransactionStartIdx = -1;
		}
		
		public  static CGuiCommandStack  me()
		{
			if (mInst == null)
				mInst = new CGuiCommandStack();
			
			return mInst;
		}
	}
}
