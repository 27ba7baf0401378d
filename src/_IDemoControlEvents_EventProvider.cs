namespace AxDemoSp08Lib {
    
    /// <summary>
    ///    <para>
    ///       _IDemoControlEvents_EventProvider
    ///    </para>
    /// </summary>
    internal sealed partial class _IDemoControlEvents_EventProvider {
        
        event _IDemoControlEvents_clickedEventHandler _IDemoControlEvents_Event.clicked {
            add {
                add_clicked(value);
            }
            remove {
                remove_clicked(value);
            }
        }
        
        /// <summary>
        /// Unadvises every helper still in the list with its own cookie, then releases the
        /// connection point and clears both fields, as remove_clicked does for its last helper.
        /// </summary>
        private void Finalize() {
            System.Threading.Monitor.Enter(this);
            try {
                if ((m_ConnectionPoint != null)) {
                    System.Int32 cnt = m_aEventSinkHelpers.Count;
                    System.Int32 index = 0;
                    if ((0 < cnt)) {
                        do {
                            _IDemoControlEvents_SinkHelper helper = ((_IDemoControlEvents_SinkHelper)(m_aEventSinkHelpers[index]));
                            m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                            index = (index + 1);
                        }
                        while ((index < cnt));
                    }
                    System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
                    m_ConnectionPoint = null;
                    m_aEventSinkHelpers = null;
                }
            }
            finally {
                System.Threading.Monitor.Exit(this);
            }
        }
    }
}
