/*
 * Keeps the wait cursor on from construction until disposal.
 */
using System;
using System.Windows.Input;

namespace ApplicationBase
{
    /// <summary>
    /// Shows the wait cursor until disposed.
    /// </summary>
    public sealed class WaitCursor : IDisposable
    {
        private readonly Cursor _previousCursor;

        public WaitCursor()
        {
            // Restoring the saved cursor rather than null lets nested instances each undo only
            // their own change.
            _previousCursor = Mouse.OverrideCursor;
            Mouse.OverrideCursor = Cursors.Wait;
        }

        public void Dispose()
        {
            Mouse.OverrideCursor = _previousCursor;
        }
    }
}
