/*
 * Keeps a set of bit flags as one int, turning each T value into an int with Convert.ToInt32 for
 * Set, Unset and IsSet. Value turns the int back into T through a boxed object, and IntValue reads
 * or replaces the raw bits directly.
 */
using System;
using System.Diagnostics;

namespace Siemens.Automation.Setup.Core
{
    [DebuggerDisplay("Attributes = {Value}({IntValue})")]
    public class AttributesManager<T>
    {
        private int _attributes = 0;

        public AttributesManager()
        {
        }

        public AttributesManager(T value)
        {
            this._attributes = Convert.ToInt32(value);
        }

        public AttributesManager(int value)
        {
            this._attributes = value;
        }

        public void Unset(T attribute)
        {
            this._attributes = this._attributes & ~Convert.ToInt32(attribute);
        }

        /// <summary>
        /// True only when every bit of attribute is set. With 5 stored, IsSet(4) gives 5 &amp; 4 ==
        /// 4, so true, but IsSet(6) gives 4 != 6, so false; an attribute of 0 always counts as set.
        /// </summary>
        public bool IsSet(T attribute)
        {
            int att = Convert.ToInt32(attribute);
            return ((this._attributes & att) == att);
        }

        public int IntValue
        {
            get { return this._attributes; }
            set { this._attributes = value; }
        }

        public T Value
        {
            [DebuggerStepThrough]
            get { return (T)(object)this._attributes; }
            set { this._attributes = Convert.ToInt32(value); }
        }

        public void Set(T attribute)
        {
            this._attributes = this._attributes | Convert.ToInt32(attribute);
        }

        public override string ToString()
        {
            return Value.ToString();
        }
    }
}
