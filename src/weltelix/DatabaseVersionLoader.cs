/*
 * Reads the database version number by opening a new ProfileStore on the app-data path and
 * querying the version table, closing the connection afterwards and returning 0 if anything
 * throws.
 */
using System;
using System.Linq;

namespace weltelix
{
    public sealed class DatabaseVersionLoader
    {
        ProfileStore DataLoader = null;
        public DatabaseVersionLoader()
        {
            DataLoader = new ProfileStore();
        }
        public int GetDatabaseVersion()
        {
            ProfileStore MiscDL = null;
            int v = 0;
            // Get current database version
            try
            {
                MiscDL = new ProfileStore();
                MiscDL.OpenFirewallDatabase(new AppDataLocator().GetAppDataPath(), true, true, true, "", "");
                v = MiscDL.GetInteger("select d from version");
                if (MiscDL.GetConnection().State == System.Data.ConnectionState.Open) { MiscDL.GetConnection().Close(); }
            }
            catch (Exception ex)
            {
                // The null-conditional calls let cleanup run even when the failure happened before
                // the store or its connection existed.
                MiscDL?.GetConnection()?.Close();
                MiscDL = null;
                AppGlobals.ElmHandler.Add("cDataLoader|GetDatabaseVersion|", ex);
                // A return of 0 means either a failed read or a stored version of zero.
                v = 0;
            }
            return v;
        }
    }
}
