// Stand-in for an Entity Framework 6 provider for SQLite (none that a registry here serves loads
// on this machine), through Mono.Data.Sqlite: whether the database exists, and creating it.
// Nothing in the project queries through a context, so commands are not supported.
using System;
using System.Data.Common;
using System.Data.Entity.Core.Common;
using System.Data.Entity.Core.Common.CommandTrees;
using System.Data.Entity.Core.Metadata.Edm;
using System.IO;
using System.Linq;
using System.Xml;

namespace Mono.Data.Sqlite.Entity
{
    public sealed class SqliteProviderServices : DbProviderServices
    {
        public static readonly SqliteProviderServices Instance = new SqliteProviderServices();

        protected override string GetDbProviderManifestToken(DbConnection connection)
        {
            return "3";
        }

        protected override DbProviderManifest GetDbProviderManifest(string manifestToken)
        {
            return new SqliteProviderManifest();
        }

        protected override DbCommandDefinition CreateDbCommandDefinition(DbProviderManifest providerManifest, DbCommandTree commandTree)
        {
            // Always throws in this stub, so any query or save through a context fails, unlike a
            // full Entity Framework provider, which turns the command tree into a store command.
            throw new NotSupportedException();
        }

        protected override bool DbDatabaseExists(DbConnection connection, int? commandTimeout, StoreItemCollection storeItemCollection)
        {
            return File.Exists(FileName(connection));
        }

        /// <summary>
        /// Creates the file and a table for each entity set; a single INTEGER key is the row id, so
        /// SQLite assigns it.
        /// </summary>
        protected override void DbCreateDatabase(DbConnection connection, int? commandTimeout, StoreItemCollection storeItemCollection)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(FileName(connection)));
            connection.Open();
            try
            {
                foreach (var set in storeItemCollection.GetItems<EntityContainer>().SelectMany(c => c.BaseEntitySets.OfType<EntitySet>()))
                {
                    var columns = set.ElementType.Properties.Select(p => string.Format("[{0}] {1}{2}", p.Name, p.TypeUsage.EdmType.Name, p.Nullable ? "" : " NOT NULL"));
                    var keys = set.ElementType.KeyMembers.Select(k => "[" + k.Name + "]");
                    using (var command = connection.CreateCommand())
                    {
                        command.CommandText = string.Format("CREATE TABLE [{0}] ({1}, PRIMARY KEY ({2}))", set.Table ?? set.Name, string.Join(", ", columns), string.Join(", ", keys));
                        command.ExecuteNonQuery();
                    }
                }
            }
            finally
            {
                connection.Close();
            }
        }

        private static string FileName(DbConnection connection)
        {
            var builder = new DbConnectionStringBuilder { ConnectionString = connection.ConnectionString };
            return ((string)builder["Data Source"]).Replace("|DataDirectory|", (string)AppDomain.CurrentDomain.GetData("DataDirectory"));
        }
    }

    /// <summary>
    /// The store types the model needs, each standing for one EDM primitive type.
    /// </summary>
    public sealed class SqliteProviderManifest : DbXmlEnabledProviderManifest
    {
        private const string Manifest = @"<ProviderManifest Namespace='SQLite' xmlns='http://schemas.microsoft.com/ado/2006/04/edm/providermanifest'>
  <Types>
    <Type Name='INTEGER' PrimitiveTypeKind='Int32' />
    <Type Name='TEXT' PrimitiveTypeKind='String'>
      <FacetDescriptions>
        <MaxLength Minimum='1' Maximum='2147483647' DefaultValue='2147483647' Constant='false' />
        <Unicode DefaultValue='true' Constant='true' />
        <FixedLength DefaultValue='false' Constant='true' />
      </FacetDescriptions>
    </Type>
  </Types>
  <Functions />
</ProviderManifest>";

        public SqliteProviderManifest()
            : base(XmlReader.Create(new StringReader(Manifest)))
        {
        }

        public override TypeUsage GetEdmType(TypeUsage storeType)
        {
            return TypeUsage.CreateDefaultTypeUsage(PrimitiveType.GetEdmPrimitiveType(((PrimitiveType)storeType.EdmType).PrimitiveTypeKind));
        }

        public override TypeUsage GetStoreType(TypeUsage edmType)
        {
            var kind = ((PrimitiveType)edmType.EdmType).PrimitiveTypeKind;
            // This manifest lists only INTEGER and TEXT, so any EDM type other than Int32 or
            // String makes First throw here; a full SQLite manifest maps the other primitive types
            // too.
            return TypeUsage.CreateDefaultTypeUsage(GetStoreTypes().First(t => t.PrimitiveTypeKind == kind));
        }

        protected override XmlReader GetDbInformation(string informationType)
        {
            // Throws for every information type, unlike a full provider manifest, which returns
            // its store schema and mapping XML.
            throw new NotSupportedException();
        }
    }
}
