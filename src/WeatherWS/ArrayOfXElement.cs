/*
 * Carries an arbitrary sequence of XML elements through XmlSerializer by implementing
 * IXmlSerializable: WriteXml writes each element in list order, and ReadXml collects the child
 * elements it meets into Nodes.
 */
namespace NotepadMainPage.WeatherWS {
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Silverlight.Phone.ServiceReference", "3.7.0.0")]
    [global::System.Xml.Serialization.XmlSchemaProviderAttribute(null, IsAny=true)]
    public class ArrayOfXElement : global::System.Xml.Serialization.IXmlSerializable {
        
        /// <summary>
        /// Exposed directly through Nodes, so callers add and remove elements in place.
        /// </summary>
        private System.Collections.Generic.List<System.Xml.Linq.XElement> nodesList = new System.Collections.Generic.List<System.Xml.Linq.XElement>();
        
        public ArrayOfXElement() {
        }
        
        public virtual System.Collections.Generic.List<System.Xml.Linq.XElement> Nodes {
            get {
                return this.nodesList;
            }
        }
        
        public virtual global::System.Xml.Schema.XmlSchema GetSchema() {
            return null;
        }
        
        public virtual void WriteXml(global::System.Xml.XmlWriter writer) {
            foreach (System.Xml.Linq.XElement e in this.nodesList) {
                ((global::System.Xml.Serialization.IXmlSerializable)(e)).WriteXml(writer);
            }
        }
        
        public virtual void ReadXml(global::System.Xml.XmlReader reader) {
            // Stops at the first end tag at this level without consuming it; non-element nodes
            // such as whitespace or text are skipped.
            while ((reader.NodeType != global::System.Xml.XmlNodeType.EndElement)) {
                if ((reader.NodeType == global::System.Xml.XmlNodeType.Element)) {
                    System.Xml.Linq.XElement e = new System.Xml.Linq.XElement(System.Xml.Linq.XName.Get("default"));
                    ((global::System.Xml.Serialization.IXmlSerializable)(e)).ReadXml(reader);
                    this.Nodes.Add(e);
                }
                else {
                    reader.Skip();
                }
            }
        }
    }
}
