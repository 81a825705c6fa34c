// Stand-in for SQL Server's own functions and catalog that the portal's EF6 queries use, on SQLite:
// TruncateTime (DbFunctions.TruncateTime: the date part of a portal date-time, which is UTC, written as the
// provider writes a DateTime of unspecified kind, yyyy-MM-dd 00:00:00, so that it compares as text with the
// dashboard's range dates bound to it),
// and the sys catalog views that AdminController.EditField reads (sys.columns, sys.column_encryption_keys,
// sys.tables), attached to every connection. SQLite has no Always Encrypted columns, so they are empty.
using System;
using System.Data.SQLite;
using System.Globalization;

namespace Evmeto.Stubs.WebHost
{
    public static class SqlFunctions
    {
        private static bool _registered;

        public static void Register()
        {
            if (_registered)
            {
                return;
            }
            SQLiteFunction.RegisterFunction(typeof(TruncateTime));
            SQLiteConnection.Changed += (sender, e) =>
            {
                if (e.EventType == SQLiteConnectionEventType.Opened && sender is SQLiteConnection connection)
                {
                    using (var attached = new SQLiteCommand("SELECT count(*) FROM pragma_database_list WHERE name = 'sys'", connection))
                    {
                        if (System.Convert.ToInt64(attached.ExecuteScalar()) > 0)
                        {
                            return;
                        }
                    }
                    using (var command = new SQLiteCommand(
                        "ATTACH DATABASE ':memory:' AS sys; " +
                        "CREATE TABLE sys.columns (name TEXT, object_id INTEGER, column_encryption_key_id INTEGER, encryption_type INTEGER); " +
                        "CREATE TABLE sys.column_encryption_keys (column_encryption_key_id INTEGER, name TEXT); " +
                        "CREATE TABLE sys.tables (object_id INTEGER, name TEXT);", connection))
                    {
                        command.ExecuteNonQuery();
                    }
                }
            };
            _registered = true;
        }

        [SQLiteFunction(Name = "TruncateTime", Arguments = 1, FuncType = FunctionType.Scalar)]
        private class TruncateTime : SQLiteFunction
        {
            public override object Invoke(object[] args)
            {
                if (args[0] == null || args[0] is DBNull)
                {
                    return DBNull.Value;
                }
                var value = DateTime.Parse(Convert.ToString(args[0], CultureInfo.InvariantCulture), CultureInfo.InvariantCulture, DateTimeStyles.AssumeUniversal | DateTimeStyles.AdjustToUniversal);
                return value.Date.ToString("yyyy-MM-dd HH:mm:ss.FFFFFFF", CultureInfo.InvariantCulture);
            }
        }
    }
}
