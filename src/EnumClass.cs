/*
 * Models enumerations as classes: each value is an instance of an EnumClass subclass held in a
 * public static field, identified by an int and optionally by a friendly name. Every lookup goes
 * through reflection over public static fields, either within a given type or, for the conversion
 * operators and the type converter, across every EnumClass type in this assembly and loaded
 * assemblies that reference it. Equality and hashing use only the number, so values of different
 * subclasses with the same number are equal. Lookups by number return the stored instance, while
 * lookups by name build a new instance from it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace Siemens.Automation.Setup.Core
{
    /// <summary>
    /// Attaches EnumClassConverter so that TypeDescriptor.GetConverter on EnumClass returns it.
    /// </summary>
    [TypeConverter(typeof(EnumClassConverter))]
    public class EnumClass
    {
        #region Fields

        /// <summary>
        /// The identity of a value: equality, hashing, the int conversion and every lookup by
        /// number compare only this.
        /// </summary>
        private int m_Value;
        /// <summary>
        /// Optional display name; null or empty makes FriendlyName fall back to the field name.
        /// </summary>
        private string friendlyName;

        #endregion

        #region Properties

        /// <summary>
        /// Without a friendly name of its own, a value has the name of the public static field
        /// that holds it, looked up here because that field is not yet set while the value is
        /// constructed.
        /// </summary>
        public string FriendlyName { get { return string.IsNullOrEmpty(friendlyName) ? this.ToString() : friendlyName; } }

        #endregion

        #region Methods

        public override string ToString()
        { return ToString(""); }
        /// <summary>
        /// Searches the public static fields of the runtime type, inherited ones included, for the
        /// first EnumClass with the same number and returns that field's name. For example, a value
        /// numbered 2 of a subclass whose field Second holds number 2 gives "Second". If no field
        /// matches, object.ToString gives the type's full name.
        /// </summary>
        public virtual string ToString(string format)
        {
            Type type = this.GetType();			
            System.Reflection.FieldInfo[] fields = type.GetFields(System.Reflection.BindingFlags.FlattenHierarchy|System.Reflection.BindingFlags.Static|System.Reflection.BindingFlags.Public );
            foreach(System.Reflection.FieldInfo fi in fields)
            {
                object val = fi.GetValue(null);
                if (null!=val)
                {
                    EnumClass enumValue = val as EnumClass;
                    if (null!=enumValue && enumValue.m_Value == m_Value) 
                    {
                        // With "fn" the stored value's FriendlyName is returned; any other format,
                        // the empty one included, gives the field name.
                        if (format == "fn")
                        {
                            return enumValue.FriendlyName;
                        }
                        return fi.Name;
                    }

                }
            }
			
            // fallback...
            return base.ToString();
        }

        /// <summary>
        /// Hashes only the number, matching Equals, so values equal by number share a hash code.
        /// </summary>
        public override int GetHashCode()
        { return m_Value.GetHashCode(); }
        /// <summary>
        /// Any two EnumClass instances with the same number are equal, even if their subclasses or
        /// friendly names differ; null and non-EnumClass objects are unequal.
        /// </summary>
        public override bool Equals(object obj)
        {
            if(null == obj)
                return false;

            EnumClass enumValue = obj as EnumClass;
            if (null == enumValue)
                return false;
            return enumValue.m_Value == m_Value;
        }

        /// <summary>
        /// Returns the stored instance itself from the first public static field of type that holds
        /// the number; type is not checked to be an EnumClass type, and an unmatched number throws
        /// ArgumentException.
        /// </summary>
        public static object Parse(Type type, int value)
        {
            if (null == type)
                throw new ArgumentNullException("type");

            System.Reflection.FieldInfo[] fields = type.GetFields(System.Reflection.BindingFlags.FlattenHierarchy|System.Reflection.BindingFlags.Static|System.Reflection.BindingFlags.Public );			
            foreach(System.Reflection.FieldInfo fi in fields)
            {
                object val = fi.GetValue(null);
                if (null != val)
                {
                    EnumClass enumValue = val as EnumClass;
                    if (null != enumValue && enumValue.m_Value == value) 
                        return enumValue;
                }
            }
			
            // fallback...
            throw new ArgumentException(string.Format("{0} is not defined in {1}",value,type.Name));
        }
				
        public static object Parse(Type type, string value)
        {
            return Parse(type,value,false);
        }
				
        /// <summary>
        /// Matches field names, not friendly names, with an invariant-culture comparison that
        /// ignores case only if asked; a null or empty value throws ArgumentNullException, and a
        /// matching field that holds no EnumClass throws InvalidOperationException.
        /// </summary>
        public static object Parse(Type type, string value, bool ignoreCase)
        {
            if (null == type)
                throw new ArgumentNullException("type");
            if (String.IsNullOrEmpty(value))
                throw new ArgumentNullException("value");

            System.Reflection.FieldInfo[] fields = type.GetFields(System.Reflection.BindingFlags.FlattenHierarchy|System.Reflection.BindingFlags.Static|System.Reflection.BindingFlags.Public );			
            foreach(System.Reflection.FieldInfo fi in fields)
            {
                bool isEqual = false;
                if (ignoreCase)
                {
                    isEqual = 0 == StringComparer.InvariantCultureIgnoreCase.Compare(fi.Name, value);
                }
                else
                {
                    isEqual = 0 == StringComparer.InvariantCulture.Compare(fi.Name, value);
                }
                if (isEqual)
                {
                    EnumClass enumValue = fi.GetValue(null) as EnumClass;
                    if (null == enumValue)
                        throw new InvalidOperationException(string.Format("{0} not convertable to {1}",type,typeof(EnumClass)));

                    // Builds a fresh instance rather than returning the stored one;
                    // Activator.CreateInstance with arguments looks only for a public constructor,
                    // so type needs a public (int, string) constructor. The copy receives
                    // FriendlyName, which falls back to the field name, so it keeps a display name
                    // even when the stored value has none.
                    return Activator.CreateInstance(type, enumValue.m_Value, enumValue.FriendlyName);
                }
            }
			
            // fallback...
            throw new ArgumentException(string.Format("{0} is not defined in {1}",value,type.Name));
        }

        /// <summary>
        /// Returns false without casting when type is null or not an EnumClass type; otherwise
        /// value must be an EnumClass or the cast throws, and its number is then looked up in type.
        /// </summary>
        public static bool IsDefined(Type type, object value)
        { 
            if (null == value)
                throw new ArgumentNullException("value");
            return (typeof(EnumClass).IsAssignableFrom(type) && IsDefined(type, ((EnumClass)value).m_Value));
        }
		
        /// <summary>
        /// Returns friendly names, not field names, in the order GetValues&lt;T&gt; yields the
        /// values; a value without a friendly name contributes its field name.
        /// </summary>
        public static string[] GetNames<T>()
            where T : EnumClass
        {
            List <string> result = new List<string>();
            T[] values = GetValues<T>();
            foreach (T val in values)
            {
                result.Add(val.FriendlyName);
            }
            return result.ToArray();
        }


        /// <summary>
        /// Returns an empty array when enumType does not derive from EnumClass. Unlike
        /// GetValues&lt;T&gt;, values inherited through FlattenHierarchy are kept and values are
        /// not filtered by their type.
        /// </summary>
        public static object[] GetValues(Type enumType)
        {
            List <object> result = new List<object>();
            System.Reflection.FieldInfo[] infos = enumType.GetFields(System.Reflection.BindingFlags.FlattenHierarchy | System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.Public);
            foreach (System.Reflection.FieldInfo info in infos)
            {
                object val = info.GetValue(null);
                if (null != val)
                {
                    if (typeof(EnumClass).IsAssignableFrom(enumType))
                        result.Add(val);
                }
            }
            return result.ToArray();
        }

        public static T[] GetValues<T>()
            where T : EnumClass
        {
            List <T> result = new List<T>();
            Type enumType = typeof(T);
            System.Reflection.FieldInfo[] infos = enumType.GetFields(System.Reflection.BindingFlags.FlattenHierarchy | System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.Public);
            foreach (System.Reflection.FieldInfo info in infos)
            {
                object val = info.GetValue(null);
                if (null != val)
                {
                    // Only values of T are returned: a static member of another type, or a value
                    // inherited from a base enumeration class, is passed over.
                    if (val is T)
                        result.Add((T)val);
                }
            }
            return result.ToArray();
        }

        /// <summary>
        /// A null type gives false instead of throwing; otherwise the answer is true as soon as any
        /// public static field, inherited ones included, holds an EnumClass with this number.
        /// </summary>
        public static bool IsDefined(Type type, int value)
        { 
            if (null == type)
                return false;
					
            System.Reflection.FieldInfo[] fields = type.GetFields(System.Reflection.BindingFlags.FlattenHierarchy|System.Reflection.BindingFlags.Static|System.Reflection.BindingFlags.Public );			
            foreach(System.Reflection.FieldInfo fi in fields)
            {
                object val = fi.GetValue(null);
                if (null != val)
                {
                    // A public static field of another type is passed over.
                    if (typeof(EnumClass).IsAssignableFrom(type) && val is EnumClass && ((EnumClass)val).m_Value == value)
                        return true;
                }
            }
			
            // fallback...
            return false;		
        }
		
        public static bool IsDefined(Type type, string value)
        { return IsDefined(type,value,false); }
		
        /// <summary>
        /// Answers by field name alone: a matching public static field counts whatever it holds,
        /// and type need not be an EnumClass type. A null type gives false, and so does a null
        /// value, which the comparer orders before any name.
        /// </summary>
        public static bool IsDefined(Type type, string value, bool ignoreCase)
        { 
            if (null == type)
                return false;
					
            System.Reflection.FieldInfo[] fields = type.GetFields(System.Reflection.BindingFlags.FlattenHierarchy|System.Reflection.BindingFlags.Static|System.Reflection.BindingFlags.Public );			
            foreach(System.Reflection.FieldInfo fi in fields)
            {
                bool isEqual = false;
                if (ignoreCase)
                {
                    isEqual = 0 == StringComparer.InvariantCultureIgnoreCase.Compare(fi.Name, value);
                }
                else
                {
                    isEqual = 0 == StringComparer.InvariantCulture.Compare(fi.Name, value);
                }
                if (isEqual)
                {
                    return true;
                }
            }
	
            // fallback...
            return false;
        }
        #endregion	

        #region Converter
        public static explicit operator EnumClass(int value)
        { 
            // The values of every loaded EnumClass type are searched, as the operator is not told
            // the subclass the result is meant for. Unknown numbers give null instead of throwing.
            System.Reflection.FieldInfo[] fields = GetAllFields();
            foreach(System.Reflection.FieldInfo fi in fields)
            {
                object val = fi.GetValue(null);
                if (null != val)
                {
                    EnumClass fakeEnum = val as EnumClass;
                    // Returns the stored instance, so its runtime type is whichever subclass
                    // declared the first matching field.
                    if (null != fakeEnum && fakeEnum.m_Value == value) 
                        return fakeEnum;
                }
            }			
            // fallback...
            return null;
        }
        /// <summary>
        /// A null argument throws ArgumentNullException rather than giving a default number.
        /// </summary>
        public static explicit operator int(EnumClass fakeEnum)
        { 
            if (null == fakeEnum)
                throw new System.ArgumentNullException("fakeEnum");
            return fakeEnum.m_Value;
        }
        /// <summary>
        /// Matches field names case-insensitively across all EnumClass types; a null, empty or
        /// unmatched name gives null rather than throwing.
        /// </summary>
        public static implicit operator EnumClass(string value)
            {
                if (String.IsNullOrEmpty(value))
                    return null;

                System.Reflection.FieldInfo[] fields = GetAllFields();
                foreach(System.Reflection.FieldInfo fi in fields)
                {
                    if (0 == StringComparer.InvariantCultureIgnoreCase.Compare(fi.Name, value))
                    {
                        EnumClass enumValue = fi.GetValue(null) as EnumClass; 
                        if (null == enumValue)
                            throw new System.InvalidOperationException(string.Format("{0} not convertable to {1}",value,typeof(EnumClass)));

                        // The result is a new plain EnumClass, not an instance of the subclass; it
                        // equals the stored value by number and carries its FriendlyName, since
                        // ToString on a plain EnumClass finds no static field of its own and falls
                        // back to the type name.
                        return new EnumClass(enumValue.m_Value, enumValue.FriendlyName);
                    }
                }		
                // fallback...
                return null;
            }

        /// <summary>
        /// The public static fields of every EnumClass type in this assembly and in the loaded
        /// assemblies that reference it. Where several fields match a conversion, the first one
        /// found wins.
        /// </summary>
        private static System.Reflection.FieldInfo[] GetAllFields()
        {
            List<System.Reflection.FieldInfo> result = new List<System.Reflection.FieldInfo>();
            System.Reflection.Assembly core = typeof(EnumClass).Assembly;
            foreach (System.Reflection.Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
            {
                // The core assembly is always scanned; any other assembly is skipped if it is
                // dynamic or if none of its references has exactly the core's full name.
                if (assembly != core && (assembly.IsDynamic || !Array.Exists(assembly.GetReferencedAssemblies(), name => name.FullName == core.FullName)))
                    continue;
                foreach (Type type in assembly.GetTypes())
                {
                    // IsAssignableFrom includes EnumClass itself. Without FlattenHierarchy each
                    // type gives only the fields it declares, so an inherited value is listed
                    // once, under its declaring type.
                    if (typeof(EnumClass).IsAssignableFrom(type))
                        result.AddRange(type.GetFields(System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.Public));
                }
            }
            return result.ToArray();
        }

        #endregion

        #region Operators
        /// <summary>
        /// Object.Equals(null, a) is used instead of a == null, which would call this operator
        /// again; two nulls are equal, a null and a non-null are not, and otherwise Equals compares
        /// the numbers.
        /// </summary>
        public static bool operator ==(EnumClass a, EnumClass b)
            {
                if (System.Object.Equals(null, a))
                    return System.Object.Equals(null, b);
                else
                    return a.Equals(b);
            }

        /// <summary>
        /// Mirrors == with the same null handling, so a != b is always the negation of a == b.
        /// </summary>
        public static bool operator !=(EnumClass a, EnumClass b)
            {
                if (System.Object.Equals(a, null))
                    return !System.Object.Equals(b, null);
                else
                    return !a.Equals(b);
            }

        /// <summary>
        /// Creates a value with no friendly name, so FriendlyName falls back to the field name.
        /// </summary>
        protected EnumClass(int value)
            : this(value, null)
        {
        }

        /// <summary>
        /// If friendlyName is null or empty, FriendlyName gives the name of the public static field
        /// holding an equal value instead.
        /// </summary>
        protected EnumClass(int value, string friendlyName)
            {
                m_Value = value;
                this.friendlyName = friendlyName;
            }
        #endregion

        #region Nested Types
        #region EnumClassConverter
        /// <summary>
        /// Turns strings into values through the implicit string operator, so the lookup ignores
        /// case, spans all EnumClass types and yields a plain EnumClass or null.
        /// </summary>
        public class EnumClassConverter : TypeConverter
        {
            public override object ConvertFrom(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value)
            {
                if (value is string)
                {
                    return (EnumClass)(string) value;
                }
                else
                {
                    // Source types other than string are left to TypeConverter.ConvertFrom.
                    return base.ConvertFrom(context, culture, value);
                }
            }
			

        }
        #endregion
        #endregion
    }
}
