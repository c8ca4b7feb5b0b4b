// Stand-in for SMO and its SQL Server, for machines without one: the server's contents come
// from the plain-text file <server name>.txt beside the program.
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.CompilerServices;

namespace Microsoft.SqlServer.Management.Smo
{
    public class SqlPropertyInfo
    {
        public string Name { get; init; }
        public bool Expensive { get; init; }
        public bool Writable { get; init; }
    }

    public class Property : SqlPropertyInfo
    {
        internal PropertyCollection Owner;
        internal string Text;

        public bool Readable => true;
        public bool Retrieved { get; internal set; }
        /// <summary>
        /// Dirty is always false in this stub and Value has no setter, whereas in SMO Value can be
        /// set and Dirty then turns true.
        /// </summary>
        public bool Dirty => false;

        // Fetches the object's properties that are not expensive, and this one.
        public object Value
        {
            get
            {
                Owner.Fetch(false);
                Retrieved = true;
                return Text;
            }
        }
    }

    public class PropertyCollection : List<Property>
    {
        internal Property this[string name] =>
            Find(property => property.Name == name) ?? throw new ArgumentException("Unknown property " + name);

        public SqlPropertyInfo GetPropertyInfo(string name) => this[name];

        // A line "Name=Value"; "*" before the name marks it expensive, "+" writable.
        internal void Add(string line)
        {
            string name = line.Substring(0, line.IndexOf('='));
            Add(new Property { Owner = this, Name = name.TrimStart('*', '+'), Expensive = name.Contains('*'),
                Writable = name.Contains('+'), Text = line.Substring(name.Length + 1) });
        }

        internal void Fetch(bool allProperties)
        {
            foreach (Property property in this)
            {
                property.Retrieved |= allProperties || !property.Expensive;
            }
        }
    }

    public class SmoObject
    {
        public PropertyCollection Properties { get; } = new PropertyCollection();

        public void Initialize(bool allProperties) => Properties.Fetch(allProperties);

        protected object Get([CallerMemberName] string name = null) => Properties[name].Value;
    }

    public class Server : SmoObject
    {
        public Server(string name)
        {
            Name = name;
            SmoObject current = this;
            foreach (string line in File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, name + ".txt")))
            {
                if (line.StartsWith('['))
                {
                    Databases.Add(new Database { Name = line.Trim('[', ']') });
                    current = Databases[^1];
                }
                else if (line.Contains('=') && !line.StartsWith('#'))
                {
                    current.Properties.Add(line);
                }
            }
            Databases.Sort((a, b) => string.Compare(a.Name, b.Name, StringComparison.OrdinalIgnoreCase));
        }

        public string Name { get; }
        public object InstanceName => Get();
        /// <summary>
        /// A plain List in this stub, where SMO gives a DatabaseCollection that can also be indexed
        /// by database name.
        /// </summary>
        public List<Database> Databases { get; } = new List<Database>();
    }

    public class Database : SmoObject
    {
        internal string Name;

        /// <summary>
        /// Every property here returns the file's text as a string, whereas SMO types them, such as
        /// CreateDate as a DateTime and Size as a double.
        /// </summary>
        public object CreateDate => Get();
        public object CompatibilityLevel => Get();
        public object DataSpaceUsage => Get();
        public object DboLogin => Get();
        public object DefaultFileGroup => Get();
        public object DefaultSchema => Get();
        public object ID => Get();
        public object IndexSpaceUsage => Get();
        public object IsAccessible => Get();
        public object IsDbAccessAdmin => Get();
        public object IsDbBackupOperator => Get();
        public object IsDbDatareader => Get();
        public object IsDbDatawriter => Get();
        public object IsDbDdlAdmin => Get();
        public object IsDbDenyDatareader => Get();
        public object IsDbDenyDatawriter => Get();
        public object IsDbOwner => Get();
        public object IsDbSecurityAdmin => Get();
        public object IsFullTextEnabled => Get();
        public object IsSystemObject => Get();
        public object LastBackupDate => Get();
        public object LastLogBackupDate => Get();
        public object Owner => Get();
        public object PrimaryFilePath => Get();
        public object ReplicationOptions => Get();
        public object Size => Get();
        public object SpaceAvailable => Get();
        public object Status => Get();
        public object UserName => Get();
        public object CaseSensitive => Get();
        public object Collation => Get();
        public object IsUpdateable => Get();
        public object Version => Get();
        public object AutoCreateStatisticsEnabled => Get();
        public object AutoUpdateStatisticsEnabled => Get();
        public object DatabaseGuid => Get();
        public object DatabaseSnapshotBaseName => Get();
        public object DefaultFullTextCatalog => Get();
    }
}
