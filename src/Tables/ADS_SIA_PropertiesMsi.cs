using System.Diagnostics;
using Siemens.Automation.Setup.Core.Data.Annotations;

namespace Siemens.Automation.Setup.Core.Tables
{
	/// <summary>
	/// Entity for the ADS_SIA_Properties table, keyed by Property.
	/// </summary>
	[DebuggerDisplay("Msi ADS_SIA_Properties Table Class")]
    public class ADS_SIA_PropertiesMsi
    {
		/// <summary>
		/// Sole Key, so each name can hold only one Value.
		/// </summary>
		[MaxLength(72)]
		[Required]
		[DataKey]
		[Key]
	    public virtual string Property { get; set; }

        /// <summary>
        /// Property name or restricted value to be used to get it's Value.
        /// 1. Any word beginning with a letter (after removal of possible escape character'\'.Combinations starting \\, \# or % are excluded) shall be used as a property nameso that <property> will be replaced with <value>.
        /// 2. Any word starting with a number 1 or 0 will be replaced with an appropriate value as it is, with exception if GAP mode is applied (see below). Such combinations with a # (i.e. #1,#0) are never used and are always whitespace-delimited.
        /// 3. Combinations starting % will be a call to Environment variable, using substring after the % sign.
        /// 4. %ComSpec is a reserved word, and contains a special treatment.
        /// 5. % without a string is not replaced.
        /// 6. Resulting expression is a parameter of SQL WHERE/HAVING condition, but without parameters, evaluation is made using 1=1 as run time condition. Expression can usually have a form of:
        ///   <property> <>, =, <=, <, >, >= <value>
        ///   AND
        ///   OR
        ///   Spaces should be used surrounding these words, above.
        /// </summary>
        [Required]
	    [DataKey]
	    public virtual string Value { get; set; }
    
	}
}
