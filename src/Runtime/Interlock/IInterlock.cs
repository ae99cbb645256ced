namespace Siemens.Automation.Setup.Core.Runtime.Interlock
{
    /// <summary>
    /// Represents a interlock that can be hold (<see cref="IsLocked"/>).
    /// </summary>
    public interface IInterlock : INamedElement
    {
        /// <summary>
        /// Returns a value indicating whether this <see cref="IInterlock"/>
        /// is locked (<c>true</c>) or unlocked (<c>false</c>).
        /// </summary>
        /// <returns>
        /// 	<c>true</c> if this <see cref="IInterlock"/> is locked otherwise, <c>false</c>.
        /// </returns>
        bool IsLocked();

        /// <summary>
        /// Gets or sets the title.
        /// </summary>
        /// <value>
        /// The title.
        /// </value>
        string Title { get; set; }
    }
}
