namespace ConfigurationManagement
{
    using System.Xml.Serialization;

    /// <summary>
    /// Valores de una sección como XML: &lt;Section&gt;&lt;KeyObject key="" value="" enabled="" .../&gt;&lt;/Section&gt;
    /// </summary>
    [XmlRoot(Namespace = "", IsNullable = false)]
    public class Section
    {
        [XmlElement("KeyObject")]
        public SectionKeyObject[] KeyObject { get; set; }
    }

    [XmlType(AnonymousType = true)]
    public class SectionKeyObject
    {
        [XmlAttribute]
        public string key { get; set; }

        [XmlAttribute]
        public string value { get; set; }

        [XmlAttribute]
        public bool enabled { get; set; }

        [XmlAttribute]
        public string type { get; set; }

        [XmlAttribute]
        public string description { get; set; }

        [XmlAttribute]
        public string options { get; set; }

        [XmlAttribute]
        public string mask { get; set; }

        [XmlAttribute]
        public string tooltip { get; set; }

        [XmlAttribute]
        public string show_on { get; set; }
    }

    /// <summary>
    /// ConfigurationTemplate.xml: &lt;template&gt;&lt;section name="" description=""&gt;&lt;entry name="" value="" .../&gt;&lt;/section&gt;&lt;/template&gt;
    /// </summary>
    [XmlRoot(Namespace = "", IsNullable = false)]
    public class template
    {
        [XmlElement("section")]
        public templateSection[] section { get; set; }
    }

    [XmlType(AnonymousType = true)]
    public class templateSection
    {
        [XmlAttribute]
        public string name { get; set; }

        [XmlAttribute]
        public string description { get; set; }

        [XmlElement("entry")]
        public templateSectionEntry[] entry { get; set; }
    }

    /// <summary>
    /// Entrada del template; con el atributo update su valor reemplaza al del archivo al actualizarlo.
    /// </summary>
    [XmlType(AnonymousType = true)]
    public class templateSectionEntry
    {
        [XmlAttribute]
        public string name { get; set; }

        [XmlAttribute]
        public string value { get; set; }

        [XmlAttribute]
        public bool enabled { get; set; }

        [XmlAttribute]
        public string type { get; set; }

        [XmlAttribute]
        public string description { get; set; }

        [XmlAttribute]
        public string options { get; set; }

        [XmlAttribute]
        public string mask { get; set; }

        [XmlAttribute]
        public string tooltip { get; set; }

        [XmlAttribute]
        public string show_on { get; set; }

        [XmlAttribute]
        public bool update { get; set; }

        [XmlIgnore]
        public bool updateSpecified { get; set; }
    }
}
