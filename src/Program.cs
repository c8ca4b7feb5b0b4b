/*
 * Connects through SMO to one SQL Server host and prints its metadata to the console. Main reads
 * the server's name and property count, then passes every server property and every property of
 * the first database to PropertyOut, which writes one labelled line per Property flag. The
 * database is then fully initialized and its properties are dumped again. In that second dump each
 * property is numbered and checked by reflection for a matching public member on the Database
 * type, and then a fixed list of Database properties is printed directly.
 */
using System;
using System.IO;
using Microsoft.SqlServer.Management.Smo;

namespace Using
{
    class Program
    {
        /// <summary>
        /// Writes seven lines per property: the name, then the readable, retrieved, dirty,
        /// expensive and writable flags, then the value, each tab-separated after its label; a null
        /// Value concatenates as an empty string.
        /// </summary>
        private static void PropertyOut(Property property, TextWriter textWriter)
        {
            textWriter.WriteLine("Name:\t" + property.Name + ", ");
            textWriter.WriteLine("  Readable:\t" + property.Readable + ", ");
            textWriter.WriteLine("  Retrieved:\t" + property.Retrieved + ", ");
            textWriter.WriteLine("  Dirty:\t" + property.Dirty + ", ");
            textWriter.WriteLine("  Expensive:\t" + property.Expensive + ", ");
            textWriter.WriteLine("  Writeable:\t" + property.Writable + ", ");
            textWriter.WriteLine("  Value:\t" + property.Value);
        }

        static void Main(string[] args)
        {
            Server server = new Server("sqlhost.example");

            Console.WriteLine(server.Name);
            Console.WriteLine(server.InstanceName);

            Console.WriteLine(server.Properties.Count);
            SqlPropertyInfo pInfo = server.Properties.GetPropertyInfo("InstanceName");


            foreach (Property property in server.Properties)
            {
                PropertyOut(property, Console.Out);
            }
                

            // Indexing at zero requires the server to list at least one database; this first dump
            // shows which properties had already been retrieved before full initialization.
            Database database = server.Databases[0];
            Console.WriteLine("---------------");
            Console.WriteLine(database.CreateDate);
            foreach (Property property in database.Properties)
            {
                PropertyOut(property, Console.Out);
            }

            // Passing true asks SMO to load all properties, so the next dump can be compared with
            // the first, notably in the Retrieved column.
            database.Initialize(true);
            Console.WriteLine("-----Initialized----------");
            int i = 0;

            Type type = database.GetType();

            foreach (Property property in database.Properties)
            {
                i++;
                Console.Write(i + " ");

                // GetProperty on the runtime type returns null when Database exposes no public
                // property with that name, so the printed flag shows which property-bag entries
                // lack a typed accessor.
                System.Reflection.PropertyInfo propertyInfo = type.GetProperty(property.Name);

                Console.WriteLine(" " + property.Name + " has property: " + (propertyInfo!=null), ", ");
                PropertyOut(property, Console.Out);
            }


            // The accessors below read values through the strongly typed Database API rather than
            // through the property collection.
            Console.WriteLine(database.CompatibilityLevel);
            Console.WriteLine(database.CreateDate);
            Console.WriteLine(database.DataSpaceUsage);

            Console.WriteLine(database.DboLogin);
            Console.WriteLine(database.DefaultFileGroup);
            Console.WriteLine(database.DefaultSchema);
            Console.WriteLine(database.ID);

            Console.WriteLine(database.IndexSpaceUsage);
            Console.WriteLine(database.IsAccessible);
            Console.WriteLine(database.IsDbAccessAdmin);
            Console.WriteLine(database.IsDbBackupOperator);
            Console.WriteLine(database.IsDbDatareader);
            Console.WriteLine(database.IsDbDatawriter);
            Console.WriteLine(database.IsDbDdlAdmin);
            Console.WriteLine(database.IsDbDenyDatareader);
            Console.WriteLine(database.IsDbDenyDatawriter);
            Console.WriteLine(database.IsDbOwner);
            Console.WriteLine(database.IsDbSecurityAdmin);
            Console.WriteLine(database.IsFullTextEnabled);
            Console.WriteLine(database.IsSystemObject);

            Console.WriteLine(database.LastBackupDate);
            Console.WriteLine(database.LastLogBackupDate);
            Console.WriteLine(database.Owner);
            Console.WriteLine(database.PrimaryFilePath);
            Console.WriteLine(database.ReplicationOptions);
            Console.WriteLine(database.Size);
            Console.WriteLine(database.SpaceAvailable);
            Console.WriteLine(database.Status);
            Console.WriteLine(database.UserName);
            Console.WriteLine(database.CaseSensitive);
            Console.WriteLine(database.Collation);
            Console.WriteLine(database.IsUpdateable);
            Console.WriteLine(database.Version);
            Console.WriteLine(database.AutoCreateStatisticsEnabled);
            Console.WriteLine(database.AutoUpdateStatisticsEnabled);

            Console.WriteLine(database.DatabaseGuid);
            Console.WriteLine(database.DatabaseSnapshotBaseName);
            Console.WriteLine(database.DefaultFullTextCatalog);
        }
    }
}
