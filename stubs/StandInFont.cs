// Stands in for OLE's standard font object, which cannot be created without COM: a plain
// stdole.IFontDisp whose properties hold what they are set to.
namespace AxDemoSp08Lib {
    
    
    /// <summary>
    ///    <para>
    ///       StandInFont
    ///    </para>
    /// </summary>
    public class StandInFont : stdole.IFontDisp {
        
        public string Name { get; set; }
        
        public decimal Size { get; set; }
        
        public bool Bold { get; set; }
        
        public bool Italic { get; set; }
        
        public bool Underline { get; set; }
        
        public bool Strikethrough { get; set; }
        
        public short Weight { get; set; }
        
        public short Charset { get; set; }
    }
}
