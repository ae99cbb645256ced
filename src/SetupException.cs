/*
 * Signals setup errors, such as empty version strings or duplicate element names.
 */
using System;

namespace Siemens.Automation.Setup.Core {
    public class SetupException : ApplicationException
	{
public SetupException(string message) : base(message) {}
	}
}
