namespace Siemens.Automation.Setup.Core.Msi {
    using System;
    using System.CodeDom.Compiler;
    using System.Xml.Serialization;

    [GeneratedCode("xsd", "2.0.50727.3038"), Serializable, XmlType(AnonymousType=true, Namespace="http://www.microsoft.com/msi/patch_applicability.xsd")]
    public enum ValidateVersionComparisonFilter
    {
        Major,
        MajorMinor,
        MajorMinorUpdate,
        None
    }

    [GeneratedCode("xsd", "2.0.50727.3038"), Serializable, XmlType(AnonymousType=true, Namespace="http://www.microsoft.com/msi/patch_applicability.xsd")]
    public enum ValidateVersionComparisonType
    {
        LessThan,
        LessThanOrEqual,
        Equal,
        GreaterThanOrEqual,
        GreaterThan,
        None
    }
}
