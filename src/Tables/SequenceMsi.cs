/*
 * Row type keyed by Action, with an optional Condition of up to 255 characters and an int Sequence
 * that reads 0 when unset.
 */
using System;
using Siemens.Automation.Setup.Core.Data.Annotations;

namespace Siemens.Automation.Setup.Core.Tables
{
  public class SequenceMsi
	{
		[MaxLength(255)]
		[Required]
		[DataKey]
		[Key]
		public virtual string Action { get; set; }

		[MaxLength(255)]
		[DataKey]
		public virtual string Condition { get; set; }

		[DataKey]
		public virtual int Sequence { get; set; }

	}
}
