/*
 * Holds a pointer to a native CMessageManager together with a flag saying whether this wrapper
 * frees it, and __dtor lets a caller run finalization at once.
 */
using System;
using System.Reflection;
using System.Runtime.InteropServices;

namespace dradevex
{
    public partial class MessageManagerBase : IDisposable
    {
        #region Singleton

        private static MessageManagerBase mInstance = null;

        #endregion

        #region Managed/Unmanaged Push Pull

        //unmanaged
        unsafe public CMessageManager* mNative;
        /// <summary>
        /// True means this wrapper is responsible for freeing mNative; the one-argument constructor
        /// leaves it false.
        /// </summary>
        public bool mFree;
        unsafe public MessageManagerBase(CMessageManager* native, [MarshalAs(UnmanagedType.U1)]Boolean free)
        {
            mNative = native;
            mFree = free;
        }

        unsafe public MessageManagerBase(CMessageManager* native)
        {
            mNative = native;
            mFree = false;
        }
        #endregion


        /// <summary>
        /// Suppressing first keeps the collector from finalizing this object again after Finalize
        /// is invoked here through reflection.
        /// </summary>
        public void __dtor()
        {
            // protect from the GC
            System.GC.SuppressFinalize(this);
            // do it now
            typeof(object).GetMethod("Finalize", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(this, null);
        }
    }
}
