namespace LorleVan {
    
    
    /// <summary>
    /// <para>Gets the object that represents the <see cref="T:Microsoft.Office.Tools.Ribbon.RibbonCollectionBase" /> 
    ///             that contains the tabs and menus in a host application.</para>
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Tools.Office.ProgrammingModel.dll", "10.0.0.0")]
    internal sealed class ThisRibbonCollection : Microsoft.Office.Tools.Ribbon.RibbonCollectionBase {
        
        /// <summary>
        /// Returns the WordRibbon held by this collection, looked up by type through GetRibbon.
        /// </summary>
        internal WordRibbon WordRibbon {
            get {
                return this.GetRibbon<WordRibbon>();
            }
        }
        
        /// <summary>
        /// Built with the same ribbon factory the host supplies to each ribbon.
        /// </summary>
        internal ThisRibbonCollection(Microsoft.Office.Tools.Ribbon.RibbonFactory factory) : 
                base(factory) {
        }
    }
}
