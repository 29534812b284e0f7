/*
 * Tracks startup and shutdown state, keeps load-failure messages in GC-handle slots,
 * reference-counts a shared managed lock, sets up exit-callback lists, and wraps native structures
 * with helpers that read and write fields at fixed byte offsets. Initialize stores a failure
 * message in the LanguageSupport slot, raises pendingUnloadCount inside a constrained region, and
 * runs InitializeModule; if that throws, Cleanup undoes the count and runs the exit callbacks
 * before the load exception is thrown with the stored text. The lock helpers share lockHandle and
 * lockRefCount: the first reference creates the lock object and the reference that brings the
 * count to zero clears it. Each Delete* helper runs its Destroy* counterpart and frees the memory
 * only when bit 0 of uFlags is set, and each smart-pointer helper copies a 4-byte raw pointer and
 * adjusts the shared count stored at offset 4.
 */
using System;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Runtime.ConstrainedExecution;
using System.Runtime.InteropServices;
using System.Threading;
using CrtImplementationDetails;

namespace ApemapNetIsland
{
    internal unsafe partial class Module
    {
        #region =-=-= STARTUP STATE =-=-=

        /// <summary>
        /// uint.MaxValue marks that no DllMain reason has been recorded; every other value counts
        /// as set, including 0 and 1.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        internal static bool IsDllMainReasonSet()
        {
            int isSet;
            if (__native_dllmain_reason == uint.MaxValue)
            {
                isSet = 0;
            }
            else
            {
                isSet = 1;
            }
            return isSet != 0;
        }

        /// <summary>
        /// Returns true only when the recorded reason is exactly 1, so the unset marker
        /// uint.MaxValue gives false.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        internal static bool IsProcessAttach()
        {
            return __native_dllmain_reason == 1u;
        }

        /// <summary>
        /// Returns true only for a recorded reason of 0, which is distinct from the unset marker
        /// uint.MaxValue.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        internal static bool IsProcessDetach()
        {
            return __native_dllmain_reason == 0u;
        }

        /// <summary>
        /// Uses the same uint.MaxValue unset rule as IsDllMainReasonSet, applied to
        /// __native_vcclrit_reason.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        internal static bool IsVcclritReasonSet()
        {
            int isSet;
            if (__native_vcclrit_reason == uint.MaxValue)
            {
                isSet = 0;
            }
            else
            {
                isSet = 1;
            }
            return isSet != 0;
        }

        /// <summary>
        /// Managed code counts as safe when no DllMain reason is recorded, or when a vcclrit reason
        /// is recorded whatever the DllMain reason is. Otherwise it is unsafe only while the reason
        /// is 1 or 0. For example, DllMain reason 1 with vcclrit unset gives false, and DllMain
        /// reason 2 with vcclrit unset gives true.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        internal static bool IsSafeForManagedCode()
        {
            if (!IsDllMainReasonSet())
            {
                return true;
            }
            if (IsVcclritReasonSet())
            {
                return true;
            }
            return !IsProcessAttach() && !IsProcessDetach();
        }

        /// <summary>
        /// Has the same pointer-in, int-out callback shape as NativeExitCallback, ignores the
        /// cookie and always returns 0.
        /// </summary>
        internal static int KeepAliveExitCallback(void* cookie)
        {
            GC.KeepAlive(int.MaxValue);
            return 0;
        }

        /// <summary>
        /// True when native initialization is wanted and not yet done, or when per-process
        /// initialization is wanted, not yet done, and native startup is still __uninitialized. For
        /// example, with per-process wanted and not done but the startup state already past
        /// __uninitialized, only the native clause can make this true.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        internal static bool NeedsInitialization()
        {
            return (ShouldInitializeNative() && !initializedNative) ||
                   (ShouldInitializePerProcess() && !initializedPerProcess &&
                    __native_startup_state == __enative_startup_state.__uninitialized);
        }

        [return: MarshalAs(UnmanagedType.U1)]
        internal static bool AreVtablesInitialized()
        {
            return initializedVtables;
        }

        /// <summary>
        /// Each Clear* helper resets a single piece of shared startup state to zero, false or
        /// NotStarted, and none of them takes the lock.
        /// </summary>
        internal static void ClearDomainUnloadRegistered()
        {
            domainUnloadRegistered = 0;
        }

        internal static void ClearDomainUnloadHandled()
        {
            domainUnloadHandled = 0;
        }

        internal static void ClearExitFlag()
        {
            exitFlag = false;
        }

        internal static void ClearVtablesProgress()
        {
            vtablesProgress = Progress.State.NotStarted;
        }

        internal static void ClearNativeProgress()
        {
            nativeProgress = Progress.State.NotStarted;
        }

        internal static void ClearPerProcessProgress()
        {
            perProcessProgress = Progress.State.NotStarted;
        }

        internal static void ClearPerAppDomainProgress()
        {
            perAppDomainProgress = Progress.State.NotStarted;
        }

        #endregion

        #region =-=-= MANAGED HELPER METHODS =-=-=

        /// <summary>
        /// The message is stored before the work starts, so a failure in
        /// InitializeDefaultAppDomainCore can be reported with this text by any code that reads the
        /// slot through GetStringRoot, as Initialize does.
        /// </summary>
        internal static void InitializeDefaultAppDomain(LanguageSupport* support)
        {
            SetStringRoot((StringRoot*)support, "The C++ module failed to load while attempting to initialize the default appdomain.\n");
            InitializeDefaultAppDomainCore();
        }

        /// <summary>
        /// Overwrites the failure text in the same way, then registers DomainUnloadHandler as the
        /// module uninitializer.
        /// </summary>
        [DebuggerStepThrough()]
        internal static void RegisterUnloadEvents(LanguageSupport* support)
        {
            SetStringRoot((StringRoot*)support, "The C++ module failed to load during registration for the unload events.\n");
            RegisterModuleUninitializer(new EventHandler(DomainUnloadHandler));
        }

        internal static void InvokeAppExitCallback()
        {
            _app_exit_callback();
        }

        /// <summary>
        /// Runs the native exit callback and marks native initialization as undone. When that
        /// initialization came from the constructor, it also runs _cexit and resets the startup
        /// state to __uninitialized, which lets NeedsInitialization report true again.
        /// initializedPerProcess is cleared in both cases, and the method always returns 0.
        /// </summary>
        internal static int NativeExitCallback(void* cookie)
        {
            _exit_callback();
            initializedNative = false;

            if (initializedNativeFromConstructor)
            {
                _cexit();
                __native_startup_state = __enative_startup_state.__uninitialized;
                initializedNativeFromConstructor = false;
            }
            initializedPerProcess = false;
            return 0;
        }

        /// <summary>
        /// Interlocked.Exchange sets domainUnloadHandled to 1, and only a caller that saw 0 goes
        /// on, so the body runs at most once until ClearDomainUnloadHandled resets the flag. It
        /// does nothing while domainUnloadRegistered is 0.
        /// </summary>
        [PrePrepareMethod()]
        [ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
        internal static void DomainUnloadHandler(object source, EventArgs arguments)
        {
            if (domainUnloadRegistered != 0 && Interlocked.Exchange(ref domainUnloadHandled, 1) == 0)
            {
                // The decrement happens before the exit callbacks run, so the decision to clear
                // unload state is fixed first. With pendingUnloadCount at 1 it drops to 0 and
                // state is cleared; at 2 it drops to 1 and state is kept.
                bool tryUnwind = Interlocked.Decrement(ref pendingUnloadCount) == 0;

                _app_exit_callback();

                if (tryUnwind)
                {
                    ClearDomainUnloadState();
                }
            }
        }

        /// <summary>
        /// Undoes the increment that Initialize made and runs the app exit callbacks. Any exception
        /// they throw is wrapped together with the original load failure, innerException, through
        /// ThrowNestedLoadException.
        /// </summary>
        [DebuggerStepThrough()]
        [ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
        internal static void Cleanup(LanguageSupport* support, Exception innerException)
        {
            try
            {
                bool tryUnwind = Interlocked.Decrement(ref pendingUnloadCount) == 0;

                InvokeAppExitCallback();

                if (tryUnwind)
                {
                    ClearDomainUnloadState();
                }
            }
            catch (Exception ex)
            {
                ThrowNestedLoadException(innerException, ex);
            }
            catch
            {
                ThrowNestedLoadException(innerException, null);
            }
        }

        /// <summary>
        /// Loads the module and converts any failure into a module-load exception that carries the
        /// text currently held in the support slot.
        /// </summary>
        [ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
        [DebuggerStepThrough()]
        internal static void Initialize(LanguageSupport* support)
        {
            bool isHandled = false;
            RuntimeHelpers.PrepareConstrainedRegions();
            try
            {
                // Stored before any work, so even a very early failure has a message in the slot
                // to report.
                SetStringRoot((StringRoot*)support, "The C++ module failed to load.\n");

                // The empty try with a finally runs the increment and the flag update in a finally
                // block, where the runtime delays thread aborts. This keeps isHandled true exactly
                // when pendingUnloadCount has been raised, so the catch knows whether Cleanup has
                // to undo it.
                RuntimeHelpers.PrepareConstrainedRegions();
                try
                {
                }
                finally
                {
                    Interlocked.Increment(ref pendingUnloadCount);
                    isHandled = true;
                }

                InitializeModule(support);
            }
            catch (Exception ex)
            {
                // Cleanup is called only when the counter was raised, so a failure before the
                // increment does not lower pendingUnloadCount.
                if (isHandled)
                {
                    Cleanup(support, ex);
                }
                // Reads the slot at the time of failure, so the text stored by the most recent
                // SetStringRoot call on this slot is the one reported.
                ThrowModuleLoadException(GetStringRoot((StringRoot*)support), ex);
            }
            catch
            {
                if (isHandled)
                {
                    Cleanup(support, null);
                }
                ThrowModuleLoadException(GetStringRoot((StringRoot*)support), null);
            }
        }

        /// <summary>
        /// LanguageSupport is used through a StringRoot cast, so constructing it means allocating
        /// the message handle. It pairs with DestroyLanguageSupport, which frees that handle.
        /// </summary>
        internal static LanguageSupport* ConstructLanguageSupport(LanguageSupport* support)
        {
            ConstructStringRoot((StringRoot*)support);
            return support;
        }

        internal static void DestroyLanguageSupport(LanguageSupport* support)
        {
            DestroyStringRoot((StringRoot*)support);
        }

        /// <summary>
        /// Allocates a GCHandle with a null target and stores its value as a 32-bit int in the
        /// first 4 bytes of root. SetStringRoot and GetStringRoot rebuild the handle from those
        /// bytes, so this must run before either of them.
        /// </summary>
        [DebuggerStepThrough()]
        internal static StringRoot* ConstructStringRoot(StringRoot* root)
        {
            IntPtr handle = (IntPtr)GCHandle.Alloc(null);
            *(int*)root = handle.ToInt32();
            return root;
        }

        /// <summary>
        /// Frees the handle and zeroes the stored value, so the slot no longer refers to a live
        /// handle.
        /// </summary>
        [DebuggerStepThrough()]
        internal static void DestroyStringRoot(StringRoot* root)
        {
            GCHandle handle = (GCHandle)new IntPtr(*(int*)root);
            handle.Free();
            *(int*)root = 0;
        }

        /// <summary>
        /// Replaces the handle target, and the handle keeps the new string reachable until it is
        /// replaced again or freed.
        /// </summary>
        [DebuggerStepThrough()]
        internal static StringRoot* SetStringRoot(StringRoot* root, string text)
        {
            GCHandle handle = (GCHandle)new IntPtr(*(int*)root);
            handle.Target = text;
            return root;
        }

        /// <summary>
        /// Returns null until SetStringRoot has stored a string in the slot.
        /// </summary>
        internal static string GetStringRoot(StringRoot* root)
        {
            GCHandle handle = (GCHandle)new IntPtr(*(int*)root);
            return (string)handle.Target;
        }

        /// <summary>
        /// Builds a GCHandle from the stored lockHandle pointer and returns it boxed, or returns
        /// null when no pointer is stored.
        /// </summary>
        [DebuggerStepThrough()]
        internal static ValueType GetLockHandle()
        {
            if (lockHandle != null)
            {
                return GCHandle.FromIntPtr(new IntPtr(lockHandle));
            }
            return null;
        }

        /// <summary>
        /// Drops the stored handle pointer first, then passes value to SetLockObject.
        /// </summary>
        [DebuggerStepThrough()]
        internal static void ResetLockObject(object value)
        {
            lockHandle = null;
            SetLockObject(value);
        }

        [DebuggerStepThrough()]
        [return: MarshalAs(UnmanagedType.U1)]
        internal static bool IsLockInitialized()
        {
            return GetLockObject() != null;
        }

        /// <summary>
        /// The first reference creates a new lock object and resets the count to 0 before the
        /// increment. For example, from an uninitialized state the count goes 0 to 1, and a second
        /// call takes it to 2 with the same object.
        /// </summary>
        [DebuggerStepThrough()]
        internal static void AddLockReference()
        {
            if (!IsLockInitialized())
            {
                object lockObject = new object();
                lockHandle = null;
                SetLockObject(lockObject);
                lockRefCount = 0;
            }
            lockRefCount = lockRefCount + 1;
        }

        [DebuggerStepThrough()]
        internal static void RemoveLockReference()
        {
            lockRefCount = lockRefCount - 1;
            if (lockRefCount == 0)
            {
                ClearLockObject();
            }
        }

        /// <summary>
        /// Uses GetLockObject directly without an initialization check, and Monitor.Enter throws
        /// for a null object, so call this only while a reference is held. ExitLock follows the
        /// same rule.
        /// </summary>
        [DebuggerStepThrough()]
        internal static void EnterLock()
        {
            Monitor.Enter(GetLockObject());
        }

        [DebuggerStepThrough()]
        internal static void ExitLock()
        {
            Monitor.Exit(GetLockObject());
        }

        /// <summary>
        /// Enters the lock only if the object exists, and the result tells the caller whether a
        /// matching exit is needed.
        /// </summary>
        [DebuggerStepThrough()]
        [return: MarshalAs(UnmanagedType.U1)]
        internal static bool TryEnterLock()
        {
            bool entered = false;
            if (IsLockInitialized())
            {
                Monitor.Enter(GetLockObject());
                entered = true;
            }
            return entered;
        }

        [DebuggerStepThrough()]
        [return: MarshalAs(UnmanagedType.U1)]
        internal static bool TryExitLock()
        {
            bool exited = false;
            if (IsLockInitialized())
            {
                Monitor.Exit(GetLockObject());
                exited = true;
            }
            return exited;
        }

        /// <summary>
        /// Adds a reference, creating the object when none exists, then reports whether the lock
        /// object is present.
        /// </summary>
        [DebuggerStepThrough()]
        [return: MarshalAs(UnmanagedType.U1)]
        internal static bool AcquireLock()
        {
            AddLockReference();
            return IsLockInitialized();
        }

        /// <summary>
        /// Follows the same steps as RemoveLockReference: decrement, and clear the lock object when
        /// the count reaches 0.
        /// </summary>
        [DebuggerStepThrough()]
        internal static void ReleaseLock()
        {
            lockRefCount = lockRefCount - 1;
            if (lockRefCount == 0)
            {
                ClearLockObject();
            }
        }

        /// <summary>
        /// Allocates 128 bytes and stores the encoded pointer as both begin and end, which means
        /// the list is empty. The capacity is set to 32 entries, 4 bytes each. Returns 1 when the
        /// lock reference was obtained and 0 otherwise.
        /// </summary>
        [DebuggerStepThrough()]
        internal static int _initatexit_m()
        {
            int result = 0;
            if (AcquireLock())
            {
                IntPtr buffer = Marshal.AllocHGlobal(128);
                onexitBegin = (delegate*<void>*)_encode_pointer(buffer.ToPointer());
                onexitEnd = onexitBegin;
                exitListSize = 32u;
                result = 1;
            }
            return result;
        }

        /// <summary>
        /// Sets up the app-domain exit list the same way as _initatexit_m, but returns 1 whatever
        /// AcquireLock reports.
        /// </summary>
        [DebuggerStepThrough()]
        internal static int _initatexit_app_domain()
        {
            if (AcquireLock())
            {
                IntPtr buffer = Marshal.AllocHGlobal(128);
                __onexitbegin_app_domain = (delegate*<void>*)_encode_pointer(buffer.ToPointer());
                __onexitend_app_domain = __onexitbegin_app_domain;
                __exit_list_size_app_domain = 32u;
            }
            return 1;
        }

        [DebuggerStepThrough()]
        internal static ModuleHandle GetModuleHandle()
        {
            // The handle comes from the module that contains ThisModule, so tokens passed to
            // ResolveMethod are looked up in that module.
            return typeof(ThisModule).Module.ModuleHandle;
        }

        /// <summary>
        /// Treats the pointer value as a metadata method token, resolves it within this module, and
        /// returns the native entry point of the method. The cast through int keeps only the low 32
        /// bits.
        /// </summary>
        [DebuggerStepThrough()]
        internal static delegate*<void*> ResolveMethod(delegate*<void*> methodToken)
        {
            ModuleHandle module = GetModuleHandle();
            RuntimeMethodHandle method = module.ResolveMethodHandle((int)(void*)methodToken);
            IntPtr pointer = method.GetFunctionPointer();
            return (delegate*<void*>)pointer.ToPointer();
        }

        #endregion

        #region =-=-= UNMANAGED HELPER METHODS =-=-=

        /// <summary>
        /// Adds pf to the app-domain exit list, and calls abort() whenever _atexit_m_appdomain
        /// returns a nonzero value.
        /// </summary>
        internal static void _AtModuleExit_m(delegate*<void> pf)
        {
            if (_atexit_m_appdomain(pf) != 0)
            {
                abort();
            }
        }

        /// <summary>
        /// Node layout: the next-node pointer is at offset 0 and the facet pointer at offset 4,
        /// which are 4-byte pointers.
        /// </summary>
        internal static std._Fac_node* ConstructFacetNode(std._Fac_node* node, std._Fac_node* _Nextarg, std.locale.facet* _Facptrarg)
        {
            *(std._Fac_node**)node = _Nextarg;
            *(std.locale.facet**)((byte*)node + 4) = _Facptrarg;
            return node;
        }

        /// <summary>
        /// Holding the CRT lock, pops every node from facetHead and deletes it with flag 1, which
        /// destroys and frees it, so facetHead ends as null.
        /// </summary>
        internal static void _Fac_tidy_m()
        {
            std._Fac_node* _Tidy;
            int _Old = 0;
            bool isHandled = false;

            RuntimeHelpers.PrepareConstrainedRegions();
            try
            {
                RuntimeHelpers.PrepareConstrainedRegions();
                try
                {
                }
                finally
                {
                    // The lock is taken in a finally block, so isHandled records exactly whether
                    // LockCrt ran, and the outer finally unlocks only in that case.
                    LockCrt(_Old);
                    isHandled = true;
                }

                while (facetHead != null)
                {
                    _Tidy = facetHead;
                    // The next pointer is read before the node is deleted, because the node memory
                    // is freed by the following call.
                    facetHead = *(std._Fac_node**)facetHead;
                    DeleteFacetNode(_Tidy, 1u);
                }
            }
            finally
            {
                if (isHandled)
                {
                    UnlockCrt(_Old);
                }
            }
        }

        /// <summary>
        /// Always runs the destructor. Bit 0 of uFlags decides whether the memory is also freed: 1
        /// destroys and frees, 0 only destroys. The returned pointer may no longer refer to live
        /// memory.
        /// </summary>
        internal static void* DeleteFacetNode(std._Fac_node* node, uint uFlags)
        {
            DestroyFacetNode(node);
            if ((uFlags & 1u) != 0u)
            {
                delete((void*)node);
            }
            return (void*)node;
        }

        /// <summary>
        /// Pushes facet onto the front of the facetHead list. When the list is empty, it first
        /// registers _Fac_tidy_m to run at module exit, so teardown is scheduled when the list goes
        /// from empty to non-empty.
        /// </summary>
        internal static void RegisterFacet(std.locale.facet* facet)
        {
            if (facetHead == null)
            {
                _AtModuleExit_m(&_Fac_tidy_m);
            }
            // 8 bytes covers the two 4-byte fields written below.
            var _New = (std._Fac_node*)@new(8u);
            bool isHandled = false;
            std._Fac_node* newHead;
            try
            {
                if (_New != null)
                {
                    *(std._Fac_node**)_New = facetHead;
                    *(std.locale.facet**)((byte*)_New + 4) = facet;

                    newHead = _New;
                }
                else
                {
                    newHead = null;
                }
                isHandled = true;
            }
            finally
            {
                // The node is freed only when the block did not reach isHandled = true.
                if (!isHandled)
                {
                    delete((void*)_New);
                }
            }

            facetHead = newHead;
        }

        /// <summary>
        /// This placement form allocates nothing: it ignores size and returns _Where unchanged.
        /// </summary>
        internal static void* @new(uint size, void* _Where)
        {
            return _Where;
        }

        /// <summary>
        /// The matching placement delete, which releases nothing.
        /// </summary>
        internal static void delete(void* pointer, void* where)
        {
        }

        /// <summary>
        /// The empty base holds no data, so the copy only returns this_ptr.
        /// </summary>
        [SpecialName()]
        internal static std.EmptyBase* CopyEmptyBase(std.EmptyBase* this_ptr, std.EmptyBase* other)
        {
            return this_ptr;
        }

        /// <summary>
        /// The message string sits at offset 12 of the object, and its C string is returned through
        /// CStr. RuntimeErrorWhat uses the same layout.
        /// </summary>
        internal static sbyte* LogicErrorWhat(std.logic_error* this_ptr)
        {
            return CStr((std.BasicString*)((byte*)this_ptr + 12));
        }

        internal static sbyte* RuntimeErrorWhat(std.runtime_error* this_ptr)
        {
            return CStr((std.BasicString*)((byte*)this_ptr + 12));
        }

        #region =-=-= STL FUNCTIONS =-=-=

        /// <summary>
        /// The container base holds no state to copy or release here, so these overloads only
        /// return this_ptr.
        /// </summary>
        [SpecialName()]
        internal static std._Container_base_aux* ContainerBase(std._Container_base_aux* this_ptr, std._Container_base_aux* other)
        {
            return this_ptr;
        }

        internal static std._Container_base_aux* ContainerBase(std._Container_base_aux* this_ptr)
        {
            return this_ptr;
        }

        /// <summary>
        /// Stores the container pointer in the first field, and GetAuxContainer reads it back.
        /// </summary>
        internal static std._Aux_cont* ConstructAuxCont(std._Aux_cont* this_ptr, std._Container_base_aux* _Pcont)
        {
            *(std._Container_base_aux**)this_ptr = _Pcont;
            return this_ptr;
        }

        internal static std._Container_base_aux* GetAuxContainer(std._Aux_cont* this_ptr)
        {
            return *(std._Container_base_aux**)this_ptr;
        }

        internal static void ReleaseContainer(std._Container_base_aux* this_ptr)
        {
        }

        /// <summary>
        /// A first field of 0 means no container is attached, which is the case HasContainer tests
        /// for.
        /// </summary>
        internal static std._Iterator_base_aux* ConstructIteratorBase(std._Iterator_base_aux* this_ptr)
        {
            *(int*)this_ptr = 0;
            return this_ptr;
        }

        /// <summary>
        /// Copies the first 4 bytes of the container into the iterator. Two iterators adopted from
        /// the same container then compare equal in SameContainer, and so do two iterators that
        /// were never given a container, since both hold 0.
        /// </summary>
        internal static void AdoptContainer(std._Iterator_base_aux* this_ptr, std._Container_base_aux* _Pcont)
        {
            *(int*)this_ptr = *(int*)_Pcont;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        internal static bool SameContainer(std._Iterator_base_aux* this_ptr, std._Iterator_base_aux* _Other)
        {
            return *(int*)this_ptr == *(int*)_Other;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        internal static bool HasContainer(std._Iterator_base_aux* this_ptr)
        {
            return *(int*)this_ptr != 0;
        }

        #endregion

        #endregion

        #region =-=-= PROGRAM HELPERS =-=-=

        /// <summary>
        /// new string(sbyte*) reads bytes up to the first zero byte of the C string.
        /// </summary>
        internal static string ToManagedString(std.BasicString* s)
        {
            return new string(CStr(s));
        }

        /// <summary>
        /// Each map type begins with its tree, so destroying a map is done by casting and
        /// destroying the tree.
        /// </summary>
        internal static void DestroyParameterMap(std.ParameterMap* map)
        {
            DestroyParameterTree((std.ParameterTree*)map);
        }

        internal static void DestroyFirstMap(std.FirstMap* this_ptr)
        {
            DestroyFirstTree((std.FirstTree*)this_ptr);
        }

        internal static void DestroySecondMap(std.SecondMap* this_ptr)
        {
            DestroySecondTree((std.SecondTree*)this_ptr);
        }

        internal static void DestroyThirdMap(std.ThirdMap* this_ptr)
        {
            DestroyThirdTree((std.ThirdTree*)this_ptr);
        }

        /// <summary>
        /// Always runs the destructor, then frees the memory only when bit 0 of uFlags is set. For
        /// example, uFlags 1 or 3 destroys and frees, and 0 or 2 only destroys. The other Delete*
        /// helpers below follow the same pattern.
        /// </summary>
        internal static void* DeleteDevice(dradevex.Device_t* this_ptr, uint uFlags)
        {
            DestroyDevice(this_ptr);
            if ((uFlags & 1u) != 0u)
            {
                delete((void*)this_ptr);
            }
            return this_ptr;
        }

        internal static void* DeleteManufacturer(dradevex.Manufacturer_t* this_ptr, uint uFlags)
        {
            DestroyManufacturer(this_ptr);
            if ((uFlags & 1u) != 0u)
            {
                delete((void*)this_ptr);
            }
            return this_ptr;
        }

        internal static void* DeleteDeviceList(dradevex.DeviceList_t* this_ptr, uint uFlags)
        {
            DestroyDeviceList(this_ptr);
            if ((uFlags & 1u) != 0u)
            {
                delete((void*)this_ptr);
            }
            return this_ptr;
        }

        internal static void* DeleteTrackPoint(dradevex.CGpxTrackPointRaw* this_ptr, uint uFlags)
        {
            DestroyTrackPoint(this_ptr);
            if ((uFlags & 1u) != 0u)
            {
                delete((void*)this_ptr);
            }
            return this_ptr;
        }

        internal static void* DeleteTrack(dradevex.CGpxTrackRaw* this_ptr, uint uFlags)
        {
            DestroyTrack(this_ptr);
            if ((uFlags & 1u) != 0u)
            {
                delete((void*)this_ptr);
            }
            return this_ptr;
        }

        internal static void* DeleteTrackCollection(dradevex.CGpxTrackCollectionRaw* this_ptr, uint uFlags)
        {
            DestroyTrackCollection(this_ptr);
            if ((uFlags & 1u) != 0u)
            {
                delete((void*)this_ptr);
            }
            return this_ptr;
        }

        /// <summary>
        /// The hash begins with a ParameterMap, so destruction goes through DestroyParameterMap.
        /// </summary>
        internal static void DestroyParameterHash(mdev.CParameterHash* this_ptr)
        {
            DestroyParameterMap((std.ParameterMap*)this_ptr);
        }

        /// <summary>
        /// The type holds a single 4-byte field, which is copied directly.
        /// </summary>
        [SpecialName()]
        internal static mdev.CDirection* AssignDirection(mdev.CDirection* this_ptr, mdev.CDirection* other)
        {
            *(int*)this_ptr = *(int*)other;
            return this_ptr;
        }

        /// <summary>
        /// Copies three 4-byte fields at offsets 0, 4 and 8, 12 bytes in all.
        /// </summary>
        [SpecialName()]
        internal static mdev.CDirectionSum* AssignDirectionSum(mdev.CDirectionSum* this_ptr, mdev.CDirectionSum* other)
        {
            *(int*)this_ptr = *(int*)other;
            *(int*)((byte*)this_ptr + 4) = *(int*)((byte*)other + 4);
            *(int*)((byte*)this_ptr + 8) = *(int*)((byte*)other + 8);
            return this_ptr;
        }

        /// <summary>
        /// A value of 0 means unlocked, and LockScoped waits until it can change 0 to 1.
        /// </summary>
        internal static boost.detail.lightweight_mutex* ConstructLightweightMutex(boost.detail.lightweight_mutex* this_ptr)
        {
            *(int*)this_ptr = 0;
            return this_ptr;
        }

        /// <summary>
        /// Saves the mutex pointer in the scoped lock, then spins: InterlockedExchange writes 1 and
        /// returns the old value, and a returned 0 means this caller took the lock. Otherwise it
        /// calls Sleep(1u) and tries again, with no ordering among waiters.
        /// </summary>
        internal static boost.detail.lightweight_mutex.scoped_lock* LockScoped(boost.detail.lightweight_mutex.scoped_lock* this_ptr, boost.detail.lightweight_mutex* m)
        {
            *(boost.detail.lightweight_mutex**)this_ptr = m;

            while (InterlockedExchange(*(int**)this_ptr, 1) != 0)
            {
                Sleep(1u);
            }

            return this_ptr;
        }

        /// <summary>
        /// Writes 0 through the saved mutex pointer, so it must be paired with LockScoped on the
        /// same scoped_lock.
        /// </summary>
        internal static void UnlockScoped(boost.detail.lightweight_mutex.scoped_lock* this_ptr)
        {
            InterlockedExchange(*(int**)this_ptr, 0);
        }

        internal static void DestroyBadWeakPtr(boost.bad_weak_ptr* this_ptr)
        {
            DestroyException((std.exception*)this_ptr);
        }

        /// <summary>
        /// A null counted base means this count owns nothing, and ReleaseSharedCount skips it.
        /// </summary>
        internal static boost.detail.shared_count* ConstructSharedCount(boost.detail.shared_count* this_ptr)
        {
            *(int*)this_ptr = 0;
            return this_ptr;
        }

        internal static void ReleaseSharedCount(boost.detail.shared_count* this_ptr)
        {
            if (*(boost.detail.sp_counted_base**)this_ptr != null)
            {
                ReleaseCounted(*(boost.detail.sp_counted_base**)this_ptr);
            }
        }

        /// <summary>
        /// Shares the counted base of r and adds a reference when that base is not null.
        /// </summary>
        [SpecialName()]
        internal static boost.detail.shared_count* ConstructSharedCount(boost.detail.shared_count* this_ptr, boost.detail.shared_count* r)
        {
            *(boost.detail.sp_counted_base**)this_ptr = *(boost.detail.sp_counted_base**)r;
            if (*(boost.detail.sp_counted_base**)this_ptr != null)
            {
                AddCountedRef(*(boost.detail.sp_counted_base**)this_ptr);
            }
            return this_ptr;
        }

        /// <summary>
        /// When both already point to the same base, nothing changes, so self-assignment cannot
        /// release the last reference. Otherwise the new base gains a reference before the old one
        /// is released.
        /// </summary>
        internal static boost.detail.shared_count* AssignSharedCount(boost.detail.shared_count* this_ptr, boost.detail.shared_count* r)
        {
            boost.detail.sp_counted_base* tmp = *(boost.detail.sp_counted_base**)r;
            if (tmp != *(boost.detail.sp_counted_base**)this_ptr)
            {
                if (tmp != null)
                {
                    AddCountedRef(tmp);
                }
                if (*(boost.detail.sp_counted_base**)this_ptr != null)
                {
                    ReleaseCounted(*(boost.detail.sp_counted_base**)this_ptr);
                }
                *(boost.detail.sp_counted_base**)this_ptr = tmp;
            }
            return this_ptr;
        }

        /// <summary>
        /// Swapping only moves ownership between the two counts, so no reference count changes.
        /// </summary>
        internal static void SwapSharedCount(boost.detail.shared_count* this_ptr, boost.detail.shared_count* r)
        {
            boost.detail.sp_counted_base* tmp = *(boost.detail.sp_counted_base**)r;
            *(boost.detail.sp_counted_base**)r = *(boost.detail.sp_counted_base**)this_ptr;
            *(boost.detail.sp_counted_base**)this_ptr = tmp;
        }

        /// <summary>
        /// Shares the counted base of r and adds a weak reference when that base is not null.
        /// </summary>
        [SpecialName()]
        internal static boost.detail.weak_count* CopyWeakCount(boost.detail.weak_count* this_ptr, boost.detail.weak_count* r)
        {
            *(boost.detail.sp_counted_base**)this_ptr = *(boost.detail.sp_counted_base**)r;
            if (*(boost.detail.sp_counted_base**)this_ptr != null)
            {
                AddWeakRef(*(boost.detail.sp_counted_base**)this_ptr);
            }
            return this_ptr;
        }

        internal static dradevex.ImageCoord_t* ConstructImageCoord(dradevex.ImageCoord_t* this_ptr)
        {
            *(int*)this_ptr = 0;
            *(int*)((byte*)this_ptr + 4) = 0;
            return this_ptr;
        }

        /// <summary>
        /// x is stored at offset 0 and y at offset 4, and the default constructor sets both to 0.
        /// </summary>
        internal static dradevex.ImageCoord_t* ConstructImageCoord(dradevex.ImageCoord_t* this_ptr, int lx, int ly)
        {
            *(int*)this_ptr = lx;
            *(int*)((byte*)this_ptr + 4) = ly;
            return this_ptr;
        }

        /// <summary>
        /// The first byte is a flag that tells whether a limit region is set.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        internal static bool IsLimitRegionSet(dradevex.LimitRegion_t* this_ptr)
        {
            return *(byte*)this_ptr != 0;
        }

        /// <summary>
        /// Copies the four ints at offsets 40, 44, 48 and 52 into the RECT fields in order. When
        /// the flag is clear, ret is left untouched, so the caller must initialize it first.
        /// </summary>
        internal static void GetLimitArea(dradevex.LimitRegion_t* this_ptr, tagRECT* ret)
        {
            if (IsLimitRegionSet(this_ptr))
            {
                *(int*)ret = *(int*)((byte*)this_ptr + 40);
                *(int*)((byte*)ret + 4) = *(int*)((byte*)this_ptr + 44);
                *(int*)((byte*)ret + 8) = *(int*)((byte*)this_ptr + 48);
                *(int*)((byte*)ret + 12) = *(int*)((byte*)this_ptr + 52);
            }
        }

        /// <summary>
        /// The whole key is copied bytewise as 20 bytes.
        /// </summary>
        [SpecialName()]
        internal static dradevex.Key_t* AssignKey(dradevex.Key_t* this_ptr, dradevex.Key_t* other)
        {
            memcpy((void*)this_ptr, (void*)other, 20u);
            return this_ptr;
        }

        /// <summary>
        /// Copies the int at offset 0, then copies the key that starts at offset 4.
        /// </summary>
        [SpecialName()]
        internal static dradevex.KeyPair_t* AssignKeyPair(dradevex.KeyPair_t* this_ptr, dradevex.KeyPair_t* other)
        {
            *(int*)this_ptr = *(int*)other;
            AssignKey((dradevex.Key_t*)((byte*)this_ptr + 4), (dradevex.Key_t*)((byte*)other + 4));
            return this_ptr;
        }

        /// <summary>
        /// The file handle is stored as an int, and 0 means there is no open file.
        /// </summary>
        internal static void CloseFileHandle(mdev.CFileHandle* this_ptr)
        {
            if (*(int*)this_ptr != 0)
            {
                fclose(*(int*)this_ptr);
            }
        }

        internal static void SetScale(dradevex.CMapImageSplitter* this_ptr, double scale)
        {
            *(double*)((byte*)this_ptr + 19960) = scale;
        }

        internal static void* DeleteScaleStep(dradevex.CScaleStep* this_ptr, uint uFlags)
        {
            DestroyScaleStep(this_ptr);
            if ((uFlags & 1u) != 0u)
            {
                delete((void*)this_ptr);
            }

            return this_ptr;
        }

        internal static void* DeleteMapInfoEx(dradevex.MapInfoEx_t* mapInfoEx, uint uFlags)
        {
            DestroyMapInfoEx(mapInfoEx);
            if ((uFlags & 1u) != 0u)
            {
                delete((void*)mapInfoEx);
            }
            return mapInfoEx;
        }

        internal static void* DeleteMapImageSplitter(dradevex.CMapImageSplitter* this_ptr, uint uFlags)
        {
            DestroyMapImageSplitter(this_ptr);
            if ((uFlags & 1u) != 0u)
            {
                delete((void*)this_ptr);
            }
            return this_ptr;
        }

        /// <summary>
        /// A smart pointer here holds the raw pointer at offset 0 and its shared count at offset 4.
        /// Destroying it releases only the count; the raw field is not touched.
        /// </summary>
        internal static void DestroyCountersPtr(boost.CountersPtr* this_ptr)
        {
            ReleaseSharedCount((boost.detail.shared_count*)((byte*)this_ptr + 4));
        }

        /// <summary>
        /// Copies the raw pointer, then constructs the count as a copy, which adds a reference.
        /// </summary>
        [SpecialName()]
        internal static boost.CountersPtr* CopyCountersPtr(boost.CountersPtr* this_ptr, boost.CountersPtr* r)
        {
            *(int*)this_ptr = *(int*)r;
            ConstructSharedCount((boost.detail.shared_count*)((byte*)this_ptr + 4), (boost.detail.shared_count*)((byte*)r + 4));
            return this_ptr;
        }

        /// <summary>
        /// The queue starts at offset 60, and its size is narrowed to int.
        /// </summary>
        internal static int GetCopyDataCount(dradevex.CWmCopyData* this_ptr)
        {
            return (int)QueueSize((std.CopyDataQueue*)((byte*)this_ptr + 60));
        }

        internal static void* DeleteApemapRemote(dradevex.CApemapRemote* this_ptr, uint uFlags)
        {
            DestroyApemapRemote(this_ptr);
            if ((uFlags & 1u) != 0u)
            {
                delete((void*)this_ptr);
            }
            return this_ptr;
        }

        /// <summary>
        /// The object begins with its CWmCopyData part, so destruction is done through
        /// DestroyWmCopyData.
        /// </summary>
        internal static void DestroyApemapRemote(dradevex.CApemapRemote* this_ptr)
        {
            DestroyWmCopyData((dradevex.CWmCopyData*)this_ptr);
        }

        internal static void* DeletePluginManager(dradevex.CPluginManager* this_ptr, uint uFlags)
        {
            DestroyPluginManager(this_ptr);
            if ((uFlags & 1u) != 0u)
            {
                delete((void*)this_ptr);
            }
            return this_ptr;
        }

        /// <summary>
        /// The list starts with its base part, so destruction is done through
        /// DestroyPluginListBase. DestroyHandlerList works the same way.
        /// </summary>
        internal static void DestroyPluginList(std.PluginList* list)
        {
            DestroyPluginListBase((std.PluginListBase*)list);
        }

        internal static void DestroyHandlerList(std.HandlerList* list)
        {
            DestroyHandlerListBase((std.HandlerListBase*)list);
        }

        internal static void* DeleteTempFolder(dradevex.CTempFolder* this_ptr, uint uFlags)
        {
            DestroyTempFolder(this_ptr);
            if ((uFlags & 1u) != 0u)
            {
                delete((void*)this_ptr);
            }
            return this_ptr;
        }

        internal static void* DeleteGeogridInstallation(dradevex.GeogridInstallation_t* this_ptr, uint uFlags)
        {
            DestroyGeogridInstallation(this_ptr);
            if ((uFlags & 1u) != 0u)
            {
                delete((void*)this_ptr);
            }

            return this_ptr;
        }

        internal static void* DeleteHandyDrive(dradevex.HandyDrive_t* this_ptr, uint uFlags)
        {
            DestroyHandyDrive(this_ptr);
            if ((uFlags & 1u) != 0u)
            {
                delete((void*)this_ptr);
            }
            return this_ptr;
        }

        /// <summary>
        /// Assignment is passed down the chain from hash to map to tree, and each level begins with
        /// the next.
        /// </summary>
        [SpecialName()]
        internal static mdev.CParameterHash* AssignParameterHash(mdev.CParameterHash* this_ptr, mdev.CParameterHash* other)
        {
            AssignParameterMap((std.ParameterMap*)this_ptr, (std.ParameterMap*)other);
            return this_ptr;
        }

        [SpecialName()]
        internal static std.ParameterMap* AssignParameterMap(std.ParameterMap* this_ptr, std.ParameterMap* r)
        {
            AssignParameterTree((std.ParameterTree*)this_ptr, (std.ParameterTree*)r);
            return this_ptr;
        }

        internal static void DestroyDeviceProviderPtr(boost.DeviceProviderPtr* this_ptr)
        {
            ReleaseSharedCount((boost.detail.shared_count*)((byte*)this_ptr + 4));
        }

        /// <summary>
        /// Copies the raw pointer, then constructs the shared count from r, which adds a reference.
        /// </summary>
        [SpecialName()]
        internal static boost.DeviceProviderPtr* CopyDeviceProviderPtr(boost.DeviceProviderPtr* this_ptr, boost.DeviceProviderPtr* r)
        {
            *(int*)this_ptr = *(int*)r;

            ConstructSharedCount((boost.detail.shared_count*)((byte*)this_ptr + 4), (boost.detail.shared_count*)((byte*)r + 4));
            return this_ptr;
        }

        /// <summary>
        /// Ceiling division. For example, 10 divided by 4 gives 2 with remainder 2, so the result
        /// is 3, while 8 divided by 4 gives exactly 2. A divisor of 0 throws DivideByZeroException.
        /// </summary>
        internal static int TilesFor(dradevex.CTileSourceFromMapProvider* context, int dividend, int divisor)
        {
            int quotient = dividend / divisor;
            if (dividend % divisor != 0)
            {
                quotient++;
            }

            return quotient;
        }

        /// <summary>
        /// this_ptr points 212 bytes into the object, so subtracting 212 rebases the pointer to the
        /// object start, and the completion flag is the byte at offset 200.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        internal static bool IsCacheComplete(dradevex.CTileSourceFromMapProvider* this_ptr)
        {
            return *((byte*)this_ptr - 212 + 200) != 0;
        }

        /// <summary>
        /// Computed on the rebased object as the int at offset 24 minus the int at offset 16. For
        /// example, values 10 and 3 give 7. RangeY does the same with offsets 28 and 20.
        /// </summary>
        internal static int RangeX(dradevex.CTileSourceFromMapProvider* this_ptr)
        {
            return *(int*)((byte*)this_ptr - 212 + 24) - *(int*)((byte*)this_ptr - 212 + 16);
        }

        internal static int RangeY(dradevex.CTileSourceFromMapProvider* this_ptr)
        {
            return *(int*)((byte*)this_ptr - 212 + 28) - *(int*)((byte*)this_ptr - 212 + 20);
        }

        internal static void DownloadTiles(dradevex.CTileSourceFromMapProvider* this_ptr, int start_tile_col, int start_tile_row, int end_tile_col, int end_tile_row)
        {
        }

        internal static void DestroyTileSourcePtr(boost.TileSourcePtr* this_ptr)
        {
            ReleaseSharedCount((boost.detail.shared_count*)((byte*)this_ptr + 4));
        }

        /// <summary>
        /// The start of the view is treated as a TileSourcePtr and released through
        /// ReleaseWeakTileSource.
        /// </summary>
        internal static void ReleaseTileSource(dradevex.CTileViewNative* this_ptr)
        {
            ReleaseWeakTileSource((boost.TileSourcePtr*)this_ptr);
        }

        /// <summary>
        /// The provider smart pointer is at offset 16, and the call does nothing when that provider
        /// is null.
        /// </summary>
        internal static void CenterMap(dradevex.CTileViewNative* this_ptr, int x, int y)
        {
            if (GetProvider((boost.TileProviderPtr*)((byte*)this_ptr + 16)) != null)
            {
                ProviderCenterMap(ProviderAccess((boost.TileProviderPtr*)((byte*)this_ptr + 16)), x, y);
            }
        }

        internal static void CenterMapEqualScales(dradevex.CTileViewNative* this_ptr, int x, int y)
        {
            if (GetProvider((boost.TileProviderPtr*)((byte*)this_ptr + 16)) != null)
            {
                ProviderCenterMapEqualScales(ProviderAccess((boost.TileProviderPtr*)((byte*)this_ptr + 16)), x, y);
            }
        }

        /// <summary>
        /// Returns 0 when no provider is set. The tile width and height getters below follow the
        /// same rule.
        /// </summary>
        internal static int GetMapWidth(dradevex.CTileViewNative* this_ptr)
        {
            int width;

            if (GetProvider((boost.TileProviderPtr*)((byte*)this_ptr + 16)) != null)
            {
                width = ProviderMapWidth(ProviderAccess((boost.TileProviderPtr*)((byte*)this_ptr + 16)));
            }
            else
            {
                width = 0;
            }
            return width;
        }

        internal static int GetMapHeight(dradevex.CTileViewNative* this_ptr)
        {
            int height;
            if (GetProvider((boost.TileProviderPtr*)((byte*)this_ptr + 16)) != null)
            {
                height = ProviderMapHeight(ProviderAccess((boost.TileProviderPtr*)((byte*)this_ptr + 16)));
            }
            else
            {
                height = 0;
            }

            return height;
        }

        internal static int GetTileWidth(dradevex.CTileViewNative* this_ptr)
        {
            int width;
            if (GetProvider((boost.TileProviderPtr*)((byte*)this_ptr + 16)) != null)
            {
                width = ProviderTileWidth(ProviderAccess((boost.TileProviderPtr*)((byte*)this_ptr + 16)));
            }
            else
            {
                width = 0;
            }
            return width;
        }

        internal static int GetTileHeight(dradevex.CTileViewNative* this_ptr)
        {
            int height;
            if (GetProvider((boost.TileProviderPtr*)((byte*)this_ptr + 16)) != null)
            {
                height = ProviderTileHeight(ProviderAccess((boost.TileProviderPtr*)((byte*)this_ptr + 16)));
            }
            else
            {
                height = 0;
            }
            return height;
        }

        /// <summary>
        /// Copies the raw pointer, then lets AssignSharedCount move the reference from the old
        /// target to the new one.
        /// </summary>
        internal static boost.TileSourcePtr* AssignTileSourcePtr(boost.TileSourcePtr* this_ptr, boost.TileSourcePtr* r)
        {
            *(int*)this_ptr = *(int*)r;
            AssignSharedCount((boost.detail.shared_count*)((byte*)this_ptr + 4), (boost.detail.shared_count*)((byte*)r + 4));
            return this_ptr;
        }

        internal static boost.CountersPtr* AssignCountersPtr(boost.CountersPtr* this_ptr, boost.CountersPtr* other)
        {
            *(int*)this_ptr = *(int*)other;
            AssignSharedCount((boost.detail.shared_count*)((byte*)this_ptr + 4), (boost.detail.shared_count*)((byte*)other + 4));
            return this_ptr;
        }

        [SpecialName()]
        internal static boost.TileSourcePtr* CopyTileSourcePtr(boost.TileSourcePtr* this_ptr, boost.TileSourcePtr* other)
        {

            *(int*)this_ptr = *(int*)other;

            ConstructSharedCount((boost.detail.shared_count*)((byte*)this_ptr + 4), (boost.detail.shared_count*)((byte*)other + 4));

            return this_ptr;
        }

        internal static boost.DeviceProviderPtr* AssignDeviceProviderPtr(boost.DeviceProviderPtr* this_ptr, boost.DeviceProviderPtr* r)
        {
            *(int*)this_ptr = *(int*)r;
            AssignSharedCount((boost.detail.shared_count*)((byte*)this_ptr + 4), (boost.detail.shared_count*)((byte*)r + 4));
            return this_ptr;
        }

        internal static void DestroyTileProviderPtr(boost.TileProviderPtr* this_ptr)
        {
            ReleaseSharedCount((boost.detail.shared_count*)((byte*)this_ptr + 4));
        }

        internal static boost.TileProviderPtr* AssignTileProviderPtr(boost.TileProviderPtr* this_ptr, boost.TileProviderPtr* r)
        {
            *(int*)this_ptr = *(int*)r;
            AssignSharedCount((boost.detail.shared_count*)((byte*)this_ptr + 4), (boost.detail.shared_count*)((byte*)r + 4));
            return this_ptr;
        }

        internal static void* DeleteTileViewNative(dradevex.CTileViewNative* this_ptr, uint uFlags)
        {
            DestroyTileViewNative(this_ptr);
            if ((uFlags & 1u) != 0u)
            {
                delete((void*)this_ptr);
            }
            return this_ptr;
        }

        internal static void* DeleteNotifyMessage(dradevex.CNotifyMessage* this_ptr, uint uFlags)
        {
            DestroyNotifyMessage(this_ptr);
            if ((uFlags & 1u) != 0u)
            {
                delete((void*)this_ptr);
            }
            return this_ptr;
        }

        /// <summary>
        /// The message string at offset 8 is the only part destroyed here.
        /// </summary>
        internal static void DestroyNotifyMessage(dradevex.CNotifyMessage* this_ptr)
        {
            DestroyString((std.BasicString*)((byte*)this_ptr + 8));
        }

        internal static void* DeleteProgressDlg(dradevex.CProgressDlg* this_ptr, uint uFlags)
        {
            DestroyProgressDlg(this_ptr);
            if ((uFlags & 1u) != 0u)
            {
                delete((void*)this_ptr);
            }

            return this_ptr;
        }

        internal static void* DeleteProperties(dradevex.CProperties* this_ptr, uint uFlags)
        {
            DestroyProperties(this_ptr);
            if ((uFlags & 1u) != 0u)
            {
                delete((void*)this_ptr);
            }
            return this_ptr;
        }

        internal static void* DeleteUnzipArchiveTemp(dradevex.CUnzipArchiveTemp* this_ptr, uint uFlags)
        {
            DestroyUnzipArchiveTemp(this_ptr);
            if ((uFlags & 1u) != 0u)
            {
                delete((void*)this_ptr);
            }

            return this_ptr;
        }

        internal static void* DeleteZipCreator(dradevex.CXZipCreator* this_ptr, uint uFlags)
        {
            DestroyZipCreator(this_ptr);
            if ((uFlags & 1u) != 0u)
            {
                delete((void*)this_ptr);
            }
            return this_ptr;
        }

        #endregion
    }
}
