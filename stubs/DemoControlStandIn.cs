// Stands in for the DemoControl ActiveX control, a native COM server that only Windows can load.
// It keeps the font and the event sinks that the library hands it, and raises clicked on the sinks.
namespace AxDemoSp08Lib {
    using System;
    using System.Collections.Generic;
    using System.Runtime.InteropServices;
    using System.Runtime.InteropServices.ComTypes;
    
    
    /// <summary>
    ///    <para>
    ///       DemoControlStandIn
    ///    </para>
    /// </summary>
    public class DemoControlStandIn : IDemoControl, IConnectionPointContainer, IConnectionPoint {
        
        private const int CONNECT_E_NOCONNECTION = unchecked((int)(0x80040200));
        
        private Dictionary<int, _IDemoControlEvents> m_sinks = new Dictionary<int, _IDemoControlEvents>();
        
        private int m_lastCookie;
        
        public stdole.IFontDisp Font { get; private set; }
        
        public int SinkCount {
            get {
                return m_sinks.Count;
            }
        }
        
        public void let_Font(stdole.IFontDisp ppFont) {
            Font = ppFont;
        }
        
        /// <summary>
        /// What the control does when it is clicked: raises clicked (DispId 1) on every sink it holds.
        /// </summary>
        public void Click() {
            foreach (_IDemoControlEvents sink in m_sinks.Values) {
                sink.clicked();
            }
        }
        
        public void FindConnectionPoint(ref Guid riid, out IConnectionPoint ppCP) {
            if ((riid != typeof(_IDemoControlEvents).GUID)) {
                throw new COMException("The control does not source this event interface.", CONNECT_E_NOCONNECTION);
            }
            ppCP = this;
        }
        
        public void Advise(object pUnkSink, out int pdwCookie) {
            m_lastCookie = (m_lastCookie + 1);
            pdwCookie = m_lastCookie;
            m_sinks.Add(pdwCookie, ((_IDemoControlEvents)(pUnkSink)));
        }
        
        public void Unadvise(int dwCookie) {
            if ((m_sinks.Remove(dwCookie) == false)) {
                throw new COMException("No sink is advised with this cookie.", CONNECT_E_NOCONNECTION);
            }
        }
        
        public void EnumConnectionPoints(out IEnumConnectionPoints ppEnum) {
            throw new NotImplementedException();
        }
        
        public void GetConnectionInterface(out Guid pIID) {
            throw new NotImplementedException();
        }
        
        public void GetConnectionPointContainer(out IConnectionPointContainer ppCPC) {
            throw new NotImplementedException();
        }
        
        public void EnumConnections(out IEnumConnections ppEnum) {
            throw new NotImplementedException();
        }
    }
}
