using System;
namespace Fenvivan.VersionManagerFramework
{
    /// <summary>
    /// Message is always the fixed text "CancelMigration", whatever caused the throw.
    /// </summary>
    public class MigrationException : Exception
    {
        public MigrationException()
            : base() { }

        // Override the Message property to make
        // the error message more descriptive.
        public override string Message
        {
            get
            {
                return "CancelMigration";
            }
        }
    }
}
