/*
 * Wraps a COM control for .NET and turns its outgoing clicked calls into a .NET event. The control
 * class and its interfaces are COM imports. Adding or removing a handler on the clicked event goes
 * to the event provider named in the event interface's attribute. The provider lazily finds the
 * connection point on the control's container, then creates, advises and stores one sink helper
 * per handler along with its cookie. When the control fires clicked, each helper calls its
 * delegate. Removing a handler unadvises its helper, and once the list is empty the connection
 * point is released so the next add starts over.
 */
namespace AxDemoSp08Lib {
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    using System.Runtime.InteropServices.ComTypes;
    
    
    /// <summary>
    ///    <para>
    ///       _IDemoControlEvents_SinkHelper
    ///    </para>
    /// </summary>
    [TypeLibType(TypeLibTypeFlags.FHidden)]
    [ClassInterface(ClassInterfaceType.None)]
    public sealed class _IDemoControlEvents_SinkHelper : _IDemoControlEvents {
        
        /// <summary>
        /// Handler supplied by add_clicked. It stays null until after Advise, so a callback
        /// arriving in between is dropped by the check in clicked.
        /// </summary>
        public _IDemoControlEvents_clickedEventHandler m_clickedDelegate;
        
        /// <summary>
        /// Cookie returned by Advise; remove_clicked passes it to Unadvise to detach exactly this
        /// helper.
        /// </summary>
        public int m_dwCookie;
        
        /// <summary>
        /// Called by the control through the event interface; with no handler set it does nothing.
        /// </summary>
        public void clicked() {
            if ((m_clickedDelegate != null)) {
                m_clickedDelegate();
            }
        }

        internal _IDemoControlEvents_SinkHelper() {
            m_dwCookie = 0;
            m_clickedDelegate = null;
        }
    }
    
    /// <summary>
    ///    <para>
    ///       _IDemoControlEvents_EventProvider
    ///    </para>
    /// </summary>
    internal sealed partial class _IDemoControlEvents_EventProvider : _IDemoControlEvents_Event, IDisposable {
        
        /// <summary>
        /// Set once by the constructor; the cast there throws InvalidCastException if the object
        /// given is not a connection point container.
        /// </summary>
        private IConnectionPointContainer m_ConnectionPointContainer;

        /// <summary>
        /// Holds one sink helper per added handler. It is null before the first add and again after
        /// the remove that empties it.
        /// </summary>
        private System.Collections.ArrayList m_aEventSinkHelpers;

        /// <summary>
        /// Null means not initialized; add_clicked checks this to decide whether to run Init.
        /// </summary>
        private IConnectionPoint m_ConnectionPoint;
        
        private void Init() {
            // Builds a Guid from the 16-byte table, asks the container for the matching connection
            // point, then starts an empty helper list.
            Guid IID_Event = new Guid(new byte[] {
                    108,
                    234,
                    8,
                    52,
                    128,
                    240,
                    1,
                    77,
                    137,
                    231,
                    167,
                    161,
                    235,
                    83,
                    75,
                    23});
            m_ConnectionPointContainer.FindConnectionPoint(ref IID_Event, out m_ConnectionPoint);
            m_aEventSinkHelpers = new System.Collections.ArrayList();
        }
        
        public void add_clicked(_IDemoControlEvents_clickedEventHandler handler) {
            // Locks on the provider itself so concurrent add and remove calls see a consistent
            // connection point and list.
            System.Threading.Monitor.Enter(this);
            try {
                if ((m_ConnectionPoint == null)) {
                    Init();
                }
                _IDemoControlEvents_SinkHelper helper = new _IDemoControlEvents_SinkHelper();
                int cookie = 0;
                // Advise registers the helper with the control and yields the cookie; the handler
                // is assigned only afterwards.
                m_ConnectionPoint.Advise(helper, out cookie);
                helper.m_dwCookie = cookie;
                helper.m_clickedDelegate = handler;
                m_aEventSinkHelpers.Add(helper);
            }
            finally {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        public void remove_clicked(_IDemoControlEvents_clickedEventHandler handler) {
            System.Threading.Monitor.Enter(this);
            try {
                // A null list means nothing was added since the last release, so the call does
                // nothing.
                if ((m_aEventSinkHelpers != null)) {
                    System.Int32 cnt = m_aEventSinkHelpers.Count;
                    System.Int32 index = 0;
                    if ((0 < cnt)) {
                        do {
                            _IDemoControlEvents_SinkHelper helper = ((_IDemoControlEvents_SinkHelper)(m_aEventSinkHelpers[index]));
                            // Delegate equality compares target and method, so a handler matches
                            // only if it equals one passed to add_clicked, and only the first
                            // match is removed. With handlers A, A, B, removing A leaves A, B.
                            if (((helper.m_clickedDelegate != null) 
                                        && helper.m_clickedDelegate.Equals(handler))) {
                                m_aEventSinkHelpers.RemoveAt(index);
                                m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                                // cnt is the count before removal, so 1 means the list is now
                                // empty. The connection point is released and both fields are
                                // cleared, so the next add_clicked runs Init again.
                                if ((cnt == 1)) {
                                    System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
                                    m_ConnectionPoint = null;
                                    m_aEventSinkHelpers = null;
                                }
                                break;
                            }
                            index = (index + 1);
                        }
                        while ((index < cnt));
                    }
                }
            }
            finally {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        public _IDemoControlEvents_EventProvider(object container) {
            m_ConnectionPointContainer = ((IConnectionPointContainer)(container));
        }

        /// <summary>
        /// Calls Finalize directly, then tells the GC not to run the finalizer again for this
        /// object.
        /// </summary>
        public void Dispose() {
            Finalize();
            System.GC.SuppressFinalize(this);
        }
    }
    
    [ComImport()]
    [Guid("7E17559C-DE1F-4BCD-807B-F2E80A44380B")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComSourceInterfaces("AxDemoSp08Lib._IDemoControlEvents\0\0")]
    [TypeLibType(TypeLibTypeFlags.FCanCreate | TypeLibTypeFlags.FControl)]
    public class DemoControlClass : IDemoControl, DemoControl, _IDemoControlEvents_Event {
        
        // Methods
        /// <summary>
        ///    <para>
        ///       DemoControlClass.let_Font
        ///    </para>
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName()]
        [DispId(-512)]
        [TypeLibFunc(TypeLibFuncFlags.FBindable | TypeLibFuncFlags.FRequestEdit)]
        public virtual extern void let_Font([MarshalAs(UnmanagedType.Interface)] [In()] [ComAliasName("stdole.IFontDisp")] stdole.IFontDisp ppFont);
        
        /// <summary>
        /// Declared without a body; the runtime supplies add and remove, which reach the event
        /// provider named on _IDemoControlEvents_Event.
        /// </summary>
        public virtual extern event _IDemoControlEvents_clickedEventHandler clicked;
    }
    
    /// <summary>
    ///    <para>
    ///       DemoControl
    ///    </para>
    /// </summary>
    [ComImport()]
    [Guid("36738C12-38BF-4633-9145-0EEF09F24D75")]
    [CoClass(typeof(DemoControlClass))]
    public interface DemoControl : IDemoControl, _IDemoControlEvents_Event {
    }
    
    /// <summary>
    ///    <para>
    ///       IDemoControl
    ///    </para>
    /// </summary>
    [ComImport()]
    [Guid("36738C12-38BF-4633-9145-0EEF09F24D75")]
    [TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FNonExtensible | TypeLibTypeFlags.FDispatchable)]
    public interface IDemoControl {
        // Methods
        /// <summary>
        ///    <para>
        ///       IDemoControl.let_Font
        ///    </para>
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName()]
        [DispId(-512)]
        [TypeLibFunc(TypeLibFuncFlags.FBindable | TypeLibFuncFlags.FRequestEdit)]
        void let_Font([MarshalAs(UnmanagedType.Interface)] [In()] [ComAliasName("stdole.IFontDisp")] stdole.IFontDisp ppFont);
    }
    
    /// <summary>
    ///    <para>
    ///       _IDemoControlEvents
    ///    </para>
    /// </summary>
    [ComImport()]
    [Guid("3408EA6C-F080-4D01-89E7-A7A1EB534B17")]
    [TypeLibType(TypeLibTypeFlags.FDispatchable)]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface _IDemoControlEvents {
        // Methods
        /// <summary>
        ///    <para>
        ///       _IDemoControlEvents.clicked
        ///    </para>
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1)]
        [TypeLibFunc(TypeLibFuncFlags.FSource)]
        void clicked();
    }
    
    /// <summary>
    ///    <para>
    ///       _IDemoControlEvents_Event
    ///    </para>
    /// </summary>
    [ComEventInterface(typeof(_IDemoControlEvents), typeof(_IDemoControlEvents_EventProvider))]
    public interface _IDemoControlEvents_Event {
        
        /// <summary>
        /// The ComEventInterface attribute above ties this event to the sink interface and the
        /// provider, so subscribing from .NET creates a provider over the control and calls its
        /// add_clicked or remove_clicked.
        /// </summary>
        event _IDemoControlEvents_clickedEventHandler clicked;
    }
    
    /// <summary>
    ///    <para>
    ///       _IDemoControlEvents_clickedEventHandler
    ///    </para>
    /// </summary>
    [ComVisible(false)]
    public delegate void _IDemoControlEvents_clickedEventHandler();
}
