using System;
using System.Collections.Generic;
using System.Linq;

namespace Siemens.Automation.Setup.Core.Data.Annotations {
    /// <summary>
    /// The default value that should be used for the field marked with this attribute
    /// </summary>
    public class DefaultValueAttribute : Attribute {

        /// <summary>
        /// str_value that should be used as default_value
        /// </summary>
        public String DefaultValue { get; private set; }

        /// <exclude/>
        public DefaultValueAttribute(String defaultValue) {
            // The value is kept as a string whatever the field's type, so any conversion to the
            // field's type happens wherever the attribute is read.
            this.DefaultValue = defaultValue;
        }
    }
    

    /// <summary>
    /// marks a field as foreign key
    /// </summary>
    public class ForeignKeyAttribute : Attribute {

        /// <summary>
        /// name of the foreign key 
        /// </summary>
        public String Name { get; set; }

        /// <summary>
        /// Creates a new instance 
        /// </summary>
        /// <param name="name">name of the foreign key </param>
        public ForeignKeyAttribute(String name) {
            // The setter is public, so the name can still be changed after the attribute is
            // constructed.
            Name = name;
        }
    }

    /// <summary>
    /// The documentation attribute can be used to annotate classes and properties to 
    /// document them using the custom generator
    /// </summary>
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Property)]
    public class DocumentationAttribute : Attribute {

        /// <summary>
        /// Hide this class or field
        /// </summary>
        public Boolean Hide { get; set; }


        /// <exclude/>
        public DocumentationAttribute() {
        }
    }

    /// <summary>
    /// Documents an index
    /// </summary>
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Property)]
    public class DataIndexAttribute : Attribute {

        /// <exclude/>
        public DataIndexAttribute() {
        }
    }

    /// <summary>
    /// marks a method as key generation method
    /// </summary>
    [AttributeUsage(AttributeTargets.Method)]
    public class KeyCreationAttribute : Attribute {

        /// <exclude/>
        public KeyCreationAttribute() {
        }

    }

    /// <summary>
    /// Marks a field as key in a data table
    /// </summary>
    public class KeyAttribute : Attribute {

        /// <summary>
        /// Creates a new instance
        /// </summary>
        public KeyAttribute() {
        }
    }

    /// <summary>
    /// The maximal len of the target string column in database
    /// </summary>
    public class MaxLengthAttribute : Attribute {

        /// <summary>
        /// The max len to be used
        /// </summary>
        public Int32 MaxLength { get; set; }

        /// <summary>
        /// Creates a new instance 
        /// </summary>
        /// <param name="maxLen">The max len to be used</param>
        public MaxLengthAttribute(Int32 maxLen) {
            // No range check is made here, so zero or a negative length is stored as given.
            this.MaxLength = maxLen;
        }
    }

    /// <summary>
    /// Defines a data field as an array. This attribute is needed to detect array properties
    /// because if you declare a property as modifiable, its class will become IList and not its original type
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class DataArrayAttribute : Attribute {

        /// <exclude/>
        public DataArrayAttribute() {
        }
    }

    /// <summary>
    /// Declares a different name for this class or field to be used for storage
    /// </summary>
    [AttributeUsage(AttributeTargets.All)]
    public class RealNameAttribute : Attribute {

        /// <summary>
        /// The name of the field. If this attribute is on a class, the name is the name of the table
        /// </summary>
        public String Name { get; private set; }

        /// <exclude/>
        public RealNameAttribute() {
        }

        /// <summary>
        /// Creates a new instance
        /// </summary>
        /// <param name="name">The real name of the field or class</param>
        public RealNameAttribute(String name) {
            // The parameterless constructor leaves Name null, so readers must fall back to the
            // member's own name.
            this.Name = name;
        }
    }

    /// <summary>
    /// Marks this field as deprecated and prints a warning
    /// </summary>
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Property)]
    public class DeprecatedAttribute : Attribute {

        /// <summary>
        /// Public and settable, so the message can also be given or replaced with named-argument
        /// syntax.
        /// </summary>
        public String Message { get; set; }

        /// <summary>
        /// Creates a new instance
        /// </summary>
        /// <param name="obsoleteMessage">The message to be used when encountering a deprecated field</param>
        public DeprecatedAttribute(String obsoleteMessage) {
            // A null message is stored as is.
            this.Message = obsoleteMessage;
        }
    }

    /// <summary>
    /// A constant that should be used as name of the keyname of the section. If this tag is
    /// specified, the DataSectionAttribute is not used.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class DataKeyAttribute : Attribute {

        /// <summary>
        /// The name of the key
        /// </summary>
        public String Name { get; private set; }

        /// <exclude/>
        public DataKeyAttribute() {
        }

        /// <summary>
        /// Creates a new instance
        /// </summary>
        /// <param name="name">The name of the key </param>
        public DataKeyAttribute(String name) {
            // With the parameterless constructor Name stays null, which readers must handle before
            // using it as a key name.
            this.Name = name;
        }
    }

    /// <summary>
    /// A constant that should be used as name of the section
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class DataSectionAttribute : Attribute {

        /// <summary>
        /// Name of the section
        /// </summary>
        public String Name { get; private set; }

        /// <exclude/>
        public DataSectionAttribute() {
        }

        /// <summary>
        /// Creates a new instance
        /// </summary>
        /// <param name="name">Name of the section</param>
        public DataSectionAttribute(String name) {
            // With the parameterless constructor Name stays null, so readers need their own
            // fallback section name.
            this.Name = name;
        }
    }

    /// <summary>
    /// The field or class must be specified
    /// </summary>
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Property)]
    public class RequiredAttribute : Attribute {

        /// <summary>
        /// Creates a new instance
        /// </summary>
        public RequiredAttribute() {
        }
    }

    /// <summary>
    /// Valid values for a property
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class ValidValuesAttribute : Attribute {

        /// <summary>
        /// The valid values for a property
        /// </summary>
        public String[] ValidValues { get; set; }

        /// <summary>
        /// Creates a new instance
        /// </summary>
        /// <param name="values">The valid values for a string property</param>
        public ValidValuesAttribute(String[] values) {
            // The array is kept by reference, so changes made to it later show up through
            // ValidValues.
            this.ValidValues = values;
        }
    }

    /// <summary>
    /// Names the format in which a property's value is written, such as a CVersion property name.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class FormatStringAttribute : Attribute {

        public String FormatString { get; private set; }

        public FormatStringAttribute(String formatString) {
            this.FormatString = formatString;
        }
    }
}
