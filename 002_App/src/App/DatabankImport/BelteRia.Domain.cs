/*
 * Reads SQL Server metadata through SMO and row data through SqlClient, using one connection
 * handle built by CreateConnection. That handle either wraps the plain connection or also carries
 * a realm, user and password split from the account text. GetDatabaseNames gathers non-system
 * database names into a shared collection. ImportDatabase builds a single DatabankModel from one
 * database and attaches it to the mapped item, so a later call for the same item returns early.
 * The export methods serialize a model through a DataWriter, and the read methods pull one
 * entity's rows into composes on a second connection scoped to that database. The static helpers
 * derive column structure, data types and key roles.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Security;
using System.Threading;
using BelteRia.Domain;
using BelteRia.Domain.Interfaces;
using BelteRia.Identity;
using BelteRia.Interchange.Interfaces;
using BelteRia.Reference;
using Microsoft.Data.SqlClient;
using Smo = Microsoft.SqlServer.Management.Smo;

namespace App.DatabankImport
{
    #nullable enable
    public sealed partial class SqlSchemaReader : DataBankMapper
    {
        /// <summary>
        /// Wrapped connection shared by every instance method. GetDatabaseNames and ImportDatabase
        /// open and close it themselves. ReadComposes takes only its connection string and its
        /// OpenConnection call, and works on a separate SqlConnection.
        /// </summary>
        private readonly IConnection<SqlConnection> connection;
        /// <summary>
        /// Never cleared. Each GetDatabaseNames call appends to the entries left by earlier calls,
        /// and every call returns this same instance.
        /// </summary>
        private readonly Collection<IMapped> databases = new Collection<IMapped>();

        /// <summary>
        /// Only builds the handle and opens nothing. With impersonation on, a malformed account
        /// fails here. Login and server problems surface at the first Open.
        /// </summary>
        public SqlSchemaReader(string connectionString, string account, SecureString password, bool impersonate)
        {
            connection = CreateConnection(connectionString, account, password, impersonate);
        }

        /// <summary>
        /// Opens the shared connection and hands the underlying SqlConnection to an SMO
        /// ServerConnection. It then walks every database on the server and wraps each non-system
        /// name in a ProjectSettings cast to IMapped.
        /// </summary>
        public override IEnumerable<IMapped> GetDatabaseNames(CancellationToken token)
        {
            try
            {
                connection.Open(token);
                // SMO reuses the SqlConnection that was just opened, so the enumeration runs under
                // the same login or impersonated identity.
                var server = new Smo.Server(new Microsoft.SqlServer.Management.Common.ServerConnection(ConnectionAccessor.Invoke(connection)));
                foreach (Smo.Database database in server.Databases)
                {
                    // System databases are skipped, so only user databases reach the result.
                    if (!database.IsSystemObject)
                        databases.Add((IMapped)new ProjectSettings(database.Name));
                }
            }
            finally
            {
                // Checks the underlying state before closing through the wrapper. The finally
                // block therefore also completes when Open itself failed and left the connection
                // closed.
                if (ConnectionAccessor.Invoke(connection).State != System.Data.ConnectionState.Closed)
                    connection.Close();
            }
            // Returns the field itself. Callers see later additions, and any changes they make
            // affect this reader.
            return databases;
        }

        /// <summary>
        /// Builds the model for one mapped database and stores it on that item. The limit and chat
        /// arguments go to ReadEntities, and the return value comes from payload-read constants.
        /// </summary>
        public override bool ImportDatabase(IMapped mapped, int limit, Chat chat, Collection<string> messages, CancellationToken token)
        {
            // The early exit is driven by the same collection the method adds the model to at its
            // end, so a repeat import of an item that already holds a model never touches the
            // server.
            if (MappedModelsOf.Invoke(mapped).Count != 0)
                return PayloadReader.ReadInt32(1064) != 0;
            // Fails before any network work when the data source is empty or whitespace. A generic
            // Exception is thrown, not an argument exception.
            if (string.IsNullOrWhiteSpace(ConnectionAccessor.Invoke(connection).DataSource))
                throw new Exception("Invalid connection or data source");
            IModel model;
            try
            {
                connection.Open(token);
                // The database is looked up by the name that MappedDatabaseOf yields for the
                // mapped item, the same name later stored unnormalized in the model.
                var database = new Smo.Server(new Microsoft.SqlServer.Management.Common.ServerConnection(ConnectionAccessor.Invoke(connection))).Databases[MappedDatabaseOf.Invoke(mapped)];
                // The progress total is the table count plus a fixed payload-read amount, passed
                // through CountAdjuster before reaching the chat.
                ProgressNotifier.Invoke(chat, this, CountAdjuster.Invoke(database.Tables.Count + PayloadReader.ReadInt32(1068)));
                // The separator character and the split options both come from the payload. The
                // next line takes a part counted back from the end of the resulting array.
                var sourceParts = ConnectionAccessor.Invoke(connection).DataSource.Split((char)PayloadReader.ReadInt32(1072), (StringSplitOptions)PayloadReader.ReadInt32(1076));
                var serverName = DataWriter.NormalizeName(sourceParts[sourceParts.Length - PayloadReader.ReadInt32(1080)]);
                var databaseName = DataWriter.NormalizeName(MappedDatabaseOf.Invoke(mapped));
                // One owner id is generated here and reused for the model and for every entity
                // ReadEntities creates.
                var ownerId = IdGenerator.Invoke();
                // Last cancellation check before the costly schema walk starts.
                token.ThrowIfCancellationRequested();
                // A single model id fills both of the first two id arguments and is also handed to
                // ReadEntities, so entities and model share it.
                var modelId = NextId8Factory.Invoke();
                // ReadEntities runs while the constructor arguments are evaluated, which is still
                // inside the try. Every table read happens while the connection is open, and the
                // finally only closes it afterwards.
                model = new DatabankModel(DateTime.UtcNow,
                                          Id8TextOf.Invoke(modelId),
                                          Id8TextOf.Invoke(modelId),
                                          (byte)PayloadReader.ReadInt32(1084),
                                          Id8TextOf.Invoke(ownerId),
                                          ConnectionAccessor.Invoke(connection).DataSource,
                                          serverName,
                                          MappedDatabaseOf.Invoke(mapped),
                                          databaseName,
                                          PayloadReader.ReadInt32(1088) != 0,
                                          PayloadReader.ReadInt32(1092) != 0,
                                          (IEnumerable<IEntity>)ReadEntities(database, databaseName, Id8TextOf.Invoke(modelId), Id8TextOf.Invoke(ownerId), limit, chat, token),
                                          (IEnumerable<IRange>)new Collection<RangeInfo>(),
                                          (IEnumerable<IProgramTag>)new Collection<ProgramTagInfo>(),
                                          (IEnumerable<IModelTag>)new Collection<ModelTagInfo>(),
                                          PayloadReader.ReadInt32(1096),
                                          Id8TextOf.Invoke(IdGenerator.Invoke()));
            }
            finally
            {
                // Closes the underlying SqlConnection directly here, where GetDatabaseNames closes
                // through the wrapper.
                if (ConnectionAccessor.Invoke(connection).State != System.Data.ConnectionState.Closed)
                    ConnectionAccessor.Invoke(connection).Close();
            }
            // Reached only when the model was built without an exception. The connection is
            // already closed at this point.
            ModelAssigner.Invoke(model);
            // Adding the model here is what makes the early exit at the method start fire for
            // every later call with this item.
            MappedModelsOf.Invoke(mapped).Add(model);
            return PayloadReader.ReadInt32(1100) != 0;
        }

        /// <summary>
        /// Fills a DataWriter with the model through ModelWriter using invariant culture.
        /// DataBuilder then produces the result from the model's boxed ModelIdOf value and a
        /// freshly generated id.
        /// </summary>
        public IData ExportData(IModel model, bool complete, CancellationToken token)
        {
            var writer = new DataWriter(CultureInfo.InvariantCulture, PayloadReader.ReadInt32(1104) != 0);
            ModelWriter.Invoke(writer, model, complete, token);
            return DataBuilder.Invoke(writer, ValueBoxer.Invoke(ModelIdOf.Invoke(model)), IdGenerator.Invoke());
        }

        /// <summary>
        /// Follows the same steps as ExportData but asks for binary bytes with ExportFormat.Binary.
        /// Keep the writer setup of the two methods in step so both outputs describe the same
        /// content.
        /// </summary>
        public byte[] ExportBytes(IModel model, bool complete, CancellationToken token)
        {
            var writer = new DataWriter(CultureInfo.InvariantCulture, PayloadReader.ReadInt32(1108) != 0);
            ModelWriter.Invoke(writer, model, complete, token);
            return ModelJsonCommitter.Invoke(writer, ExportFormat.Binary, ValueBoxer.Invoke(ModelIdOf.Invoke(model)), IdGenerator.Invoke());
        }

        /// <summary>
        /// Reads every compose first, then converts each one and releases it straight away. All
        /// results share dataId, and each one receives its own new id.
        /// </summary>
        public IEnumerable<IData> ReadData(Id8 modelId, Id8 dataId, string database, IEntity entity, int limit, CancellationToken token)
        {
            var composes = ReadComposes(database, modelId, entity, limit, token);
            var result = new Collection<IData>();
            foreach (var compose in composes)
            {
                result.Add(ComposeDataBuilder.Invoke(compose, dataId, IdGenerator.Invoke()));
                // Release follows conversion, so a compose must not be used after its output is
                // built.
                ComposeReleaser.Invoke(compose);
            }
            return result;
        }

        /// <summary>
        /// Byte-array twin of ReadData with the same read, convert and release order, using the
        /// binary format.
        /// </summary>
        public IEnumerable<byte[]> ReadDataBytes(Id8 modelId, Id8 dataId, string database, IEntity entity, int limit, CancellationToken token)
        {
            var composes = ReadComposes(database, modelId, entity, limit, token);
            var result = new Collection<byte[]>();
            foreach (var compose in composes)
            {
                result.Add(ComposeBytesBuilder.Invoke(compose, ExportFormat.Binary, dataId, IdGenerator.Invoke()));
                ComposeReleaser.Invoke(compose);
            }
            return result;
        }

        /// <summary>
        /// Builds a short-lived handle with the same credential rules as the constructor, so a
        /// connection can be checked without creating a reader.
        /// </summary>
        public static bool TestConnection(string connectionString, string account, SecureString password, bool impersonate, CancellationToken token)
            => CreateConnection(connectionString, account, password, impersonate).TestConnection(token);

        /// <summary>
        /// Without impersonation the password and account are ignored and only the connection
        /// string is used. With it, the account is split and two chosen parts are passed as realm
        /// and user together with the password.
        /// </summary>
        private static IConnection<SqlConnection> CreateConnection(string connectionString, string account, SecureString password, bool impersonate)
        {
            var sqlConnection = new SqlConnection(connectionString);
            IConnection<SqlConnection> result;
            if (impersonate)
            {
                // The separator and split options come from the payload, and so do the exact part
                // count required and the indexes of the realm and user parts.
                var parts = account.Split((char)PayloadReader.ReadInt32(1112), (StringSplitOptions)PayloadReader.ReadInt32(1116));
                // Any account that does not split into exactly the required number of parts is
                // rejected before a handle exists.
                if (parts.Length != PayloadReader.ReadInt32(1120))
                    throw new Exception("Impersonation expects Realm and User");
                result = new ConnectionHandle<SqlConnection>(sqlConnection, parts[PayloadReader.ReadInt32(1124)], parts[PayloadReader.ReadInt32(1128)], password, connectionString);
            }
            else
                result = new ConnectionHandle<SqlConnection>(sqlConnection, connectionString);
            return result;
        }

        /// <summary>
        /// Copies the wrapped connection string, replaces only InitialCatalog, and opens a
        /// dedicated SqlConnection through the wrapper. It runs the entity's generated SELECT and
        /// returns one or more composes holding the rows as index and value pairs.
        /// </summary>
        private IEnumerable<ICompose> ReadComposes(string database, Id8 modelId, IEntity entity, int limit, CancellationToken token)
        {
            var result = new Collection<ICompose>();
            var connectionString = new SqlConnectionStringBuilder(ConnectionStringOf.Invoke(connection))
            {
                InitialCatalog = database
            }.ConnectionString;
            using (var sqlConnection = new SqlConnection(connectionString))
            {
                // Opens through the wrapper instead of calling sqlConnection.Open, so the handle's
                // credential handling also covers this second connection.
                connection.OpenConnection(sqlConnection, token);
                try
                {
                    token.ThrowIfCancellationRequested();
                    using (var command = new SqlCommand(SelectQueryBuilder.Invoke(entity), sqlConnection))
                    {
                        using (var reader = command.ExecuteReader())
                        {
                            // A query with no rows returns an empty collection and creates no
                            // compose.
                            if (reader.HasRows)
                            {
                                ICompose compose = ComposeDefault.Value;
                                // The row counter starts at a payload value. A limit of zero means
                                // no cap, and otherwise the loop stops once the counter exceeds
                                // the limit.
                                var row = PayloadReader.ReadInt32(1272);
                                // reader.Read() is evaluated before the limit test, so the row
                                // that trips the limit is read from the server but never written.
                                while (reader.Read() && (limit == 0 || row <= limit))
                                {
                                    // Reset on every row, so each row gets its own generated
                                    // LinearId8 value instead of sharing the first one.
                                    var idAssigned = (byte)PayloadReader.ReadInt32(1276) != 0;
                                    var current = row;
                                    // The counter is advanced before the row is processed, and the
                                    // pre-increment value decides whether a compose is created.
                                    row = current + PayloadReader.ReadInt32(1280);
                                    // A compose is created and added to the result only when the
                                    // counter reads zero. Every other row writes into the compose
                                    // that already exists.
                                    if (current == 0)
                                    {
                                        compose = new DataWriter(CultureInfo.InvariantCulture, PayloadReader.ReadInt32(1284) != 0);
                                        ComposeInitializer.Invoke(compose, modelId, IdGenerator.Invoke(), entity, token);
                                        result.Add(compose);
                                    }
                                    // Built fresh for each row. The capacity hint comes from the
                                    // payload.
                                    var values = new List<KeyValuePair<int, string>>(PayloadReader.ReadInt32(1288));
                                    foreach (var attribute in EntityFeaturesOf.Invoke(entity))
                                    {
                                        // Attributes that fail AttributeActiveCheck contribute
                                        // nothing to the row.
                                        if (AttributeActiveCheck.Invoke(attribute))
                                        {
                                            if (!idAssigned)
                                            {
                                                // Matches the literal "LinearId8" that
                                                // CreateIdAttribute also uses. The matching
                                                // attribute gets a generated id instead of a column
                                                // read, and continue skips the column lookup for it.
                                                if (string.CompareOrdinal(AttributeNameReader.Invoke(attribute), "LinearId8") == 0)
                                                {
                                                    values.Add(new KeyValuePair<int, string>(AttributeIndexReader.Invoke(attribute), Id8TextOf.Invoke(IdGenerator.Invoke())));
                                                    // Once this flag is set, later attributes with the
                                                    // same name go through the normal key and value
                                                    // branches.
                                                    idAssigned = (byte)PayloadReader.ReadInt32(1292) != 0;
                                                    continue;
                                                }
                                            }
                                            string value;
                                            int typeCode;
                                            bool isDateType;
                                            bool isDate;
                                            if (PrimaryKeyCheck.Invoke(attribute))
                                            {
                                                // The single & evaluates IsDBNull even when the
                                                // required test fails. The exception fires only when
                                                // the required flag equals the payload value and the
                                                // column is null.
                                                if ((RequiredCheck.Invoke(attribute) ? 1 : 0) == PayloadReader.ReadInt32(1296) & reader.IsDBNull(ColumnOrdinalReader.Invoke(attribute)))
                                                    throw new ArgumentNullException(AttributeLabelReader.Invoke(attribute), "Null Primary key value passed");
                                                // Converts through ToString with the current
                                                // culture. The date parsing below also uses the
                                                // current culture, so the two stay consistent.
                                                value = reader.GetValue(ColumnOrdinalReader.Invoke(attribute)).ToString()!;
                                                // Only for attributes whose fusion equals one
                                                // payload value, the key text is normalized: a
                                                // leading sign character is stripped, the length is
                                                // checked, and the text is padded on the left.
                                                if ((int)FusionReader.Invoke(StructureReader.Invoke(attribute)) == PayloadReader.ReadInt32(1300))
                                                {
                                                    var signed = value.StartsWith((char)PayloadReader.ReadInt32(1304));
                                                    if (signed)
                                                        value = value.Substring(PayloadReader.ReadInt32(1308));
                                                    // Signed and unsigned values have separate maximum
                                                    // lengths. The check runs after the sign has been
                                                    // removed, so the sign does not count toward the
                                                    // length.
                                                    var maxLength = signed ? PayloadReader.ReadInt32(1316) : PayloadReader.ReadInt32(1312);
                                                    if (value.Length > maxLength)
                                                        throw new ArgumentException(string.Concat("PrimaryKey value on ", AttributeLabelReader.Invoke(attribute), " too long to convert: ", value));
                                                    // Signed values are padded to their own width and
                                                    // fill character and then prefixed with "N".
                                                    // Unsigned values use another width and fill
                                                    // character. Either way, values of the same kind end
                                                    // up as text of equal width.
                                                    value = signed ? "N" + value.PadLeft(PayloadReader.ReadInt32(1328), (char)PayloadReader.ReadInt32(1332)) : value.PadLeft(PayloadReader.ReadInt32(1320), (char)PayloadReader.ReadInt32(1324));
                                                }
                                                typeCode = DataTypeCodeReader.Invoke(BaseDataReader.Invoke(attribute));
                                                // The threshold only divides the comparison into two
                                                // pairs. The result is just whether the type code
                                                // equals one of four payload values.
                                                if (typeCode <= PayloadReader.ReadInt32(1336))
                                                    isDateType = typeCode == PayloadReader.ReadInt32(1340) || typeCode == PayloadReader.ReadInt32(1344);
                                                else
                                                    isDateType = typeCode == PayloadReader.ReadInt32(1348) || typeCode == PayloadReader.ReadInt32(1352);
                                                // The flag is a payload byte read from one of two
                                                // offsets, chosen by isDateType.
                                                isDate = (byte)PayloadReader.ReadInt32(isDateType ? 1356 : 1360) != 0;
                                                if (isDate)
                                                {
                                                    // Text that does not parse is kept as it is. Parsed
                                                    // values become their tick count as a decimal
                                                    // string; for example, a value exactly one day after
                                                    // DateTime.MinValue becomes 864000000000.
                                                    if (DateTime.TryParse(value, out var date))
                                                        value = date.Ticks.ToString();
                                                }
                                                values.Add(new KeyValuePair<int, string>(AttributeIndexReader.Invoke(attribute), value));
                                            }
                                            else if (ForeignKeyCheck.Invoke(attribute))
                                            {
                                                // Unlike the primary-key branch, a null value that
                                                // meets the required test is left out of the row
                                                // silently instead of throwing.
                                                if (!((RequiredCheck.Invoke(attribute) ? 1 : 0) == PayloadReader.ReadInt32(1364) & reader.IsDBNull(ColumnOrdinalReader.Invoke(attribute))))
                                                {
                                                    var foreignValue = reader.GetValue(ColumnOrdinalReader.Invoke(attribute)).ToString()!;
                                                    // The same sign, length and padding rule as for
                                                    // primary keys, with its own payload-read fusion
                                                    // value, widths and fill characters.
                                                    if ((int)FusionReader.Invoke(StructureReader.Invoke(attribute)) == PayloadReader.ReadInt32(1368))
                                                    {
                                                        var signed = foreignValue.StartsWith((char)PayloadReader.ReadInt32(1372));
                                                        if (signed)
                                                            foreignValue = foreignValue.Substring(PayloadReader.ReadInt32(1376));
                                                        var maxLength = signed ? PayloadReader.ReadInt32(1384) : PayloadReader.ReadInt32(1380);
                                                        if (foreignValue.Length > maxLength)
                                                            throw new ArgumentException(string.Concat("PrimaryKey value on ", AttributeLabelReader.Invoke(attribute), " too long to convert: ", foreignValue));
                                                        foreignValue = signed ? "N" + foreignValue.PadLeft(PayloadReader.ReadInt32(1396), (char)PayloadReader.ReadInt32(1400)) : foreignValue.PadLeft(PayloadReader.ReadInt32(1388), (char)PayloadReader.ReadInt32(1392));
                                                    }
                                                    // The same date detection and tick conversion as for
                                                    // primary keys, applied to the foreign-key text.
                                                    typeCode = DataTypeCodeReader.Invoke(BaseDataReader.Invoke(attribute));
                                                    if (typeCode <= PayloadReader.ReadInt32(1404))
                                                        isDateType = typeCode == PayloadReader.ReadInt32(1408) || typeCode == PayloadReader.ReadInt32(1412);
                                                    else
                                                        isDateType = typeCode == PayloadReader.ReadInt32(1416) || typeCode == PayloadReader.ReadInt32(1420);
                                                    isDate = (byte)PayloadReader.ReadInt32(isDateType ? 1424 : 1428) != 0;
                                                    if (isDate)
                                                    {
                                                        if (DateTime.TryParse(foreignValue, out var date))
                                                            foreignValue = date.Ticks.ToString();
                                                    }
                                                    values.Add(new KeyValuePair<int, string>(AttributeIndexReader.Invoke(attribute), foreignValue));
                                                }
                                            }
                                            else
                                            {
                                                // Attributes that are neither primary nor foreign
                                                // keys are treated as keys when their interpret
                                                // matches either of two payload values.
                                                var interpret = InterpretReader.Invoke(StructureReader.Invoke(attribute));
                                                bool isKey;
                                                if ((int)interpret == PayloadReader.ReadInt32(1432) || (int)interpret == PayloadReader.ReadInt32(1436))
                                                    isKey = (byte)PayloadReader.ReadInt32(1440) != 0;
                                                else
                                                    isKey = (byte)PayloadReader.ReadInt32(1444) != 0;
                                                if (isKey)
                                                {
                                                    // Null key values are omitted from the row.
                                                    if (!reader.IsDBNull(ColumnOrdinalReader.Invoke(attribute)))
                                                    {
                                                        var keyValue = reader.GetValue(ColumnOrdinalReader.Invoke(attribute)).ToString()!;
                                                        // Key-interpreted values are always padded, whatever
                                                        // their fusion. They get no date conversion and are
                                                        // upper-cased with the current culture after
                                                        // padding.
                                                        var signed = keyValue.StartsWith((char)PayloadReader.ReadInt32(1448));
                                                        if (signed)
                                                            keyValue = keyValue.Substring(PayloadReader.ReadInt32(1452));
                                                        var maxLength = signed ? PayloadReader.ReadInt32(1460) : PayloadReader.ReadInt32(1456);
                                                        if (keyValue.Length > maxLength)
                                                            throw new ArgumentException(string.Concat("ForeignKey value on ", AttributeLabelReader.Invoke(attribute), " too long to convert: ", keyValue));
                                                        keyValue = signed ? "N" + keyValue.PadLeft(PayloadReader.ReadInt32(1472), (char)PayloadReader.ReadInt32(1476)) : keyValue.PadLeft(PayloadReader.ReadInt32(1464), (char)PayloadReader.ReadInt32(1468));
                                                        values.Add(new KeyValuePair<int, string>(AttributeIndexReader.Invoke(attribute), keyValue.ToUpper()));
                                                    }
                                                }
                                                else if (!reader.IsDBNull(ColumnOrdinalReader.Invoke(attribute)))
                                                {
                                                    // Non-key, non-null values keep their text apart
                                                    // from the date-to-ticks conversion below.
                                                    var plainValue = reader.GetValue(ColumnOrdinalReader.Invoke(attribute)).ToString();
                                                    typeCode = DataTypeCodeReader.Invoke(BaseDataReader.Invoke(attribute));
                                                    if (typeCode <= PayloadReader.ReadInt32(1480))
                                                        isDateType = typeCode == PayloadReader.ReadInt32(1484) || typeCode == PayloadReader.ReadInt32(1488);
                                                    else
                                                        isDateType = typeCode == PayloadReader.ReadInt32(1492) || typeCode == PayloadReader.ReadInt32(1496);
                                                    isDate = (byte)PayloadReader.ReadInt32(isDateType ? 1500 : 1504) != 0;
                                                    if (isDate)
                                                    {
                                                        if (DateTime.TryParse(plainValue, out var date))
                                                            plainValue = date.Ticks.ToString();
                                                    }
                                                    // ToString may return null for some providers'
                                                    // values. Such values are dropped instead of being
                                                    // stored as null.
                                                    if (plainValue != null)
                                                        values.Add(new KeyValuePair<int, string>(AttributeIndexReader.Invoke(attribute), plainValue));
                                                }
                                            }
                                        }
                                    }
                                    // Cancellation is checked once per row, after its values are
                                    // built and before they are written.
                                    token.ThrowIfCancellationRequested();
                                    // Rows are written only when a compose exists. While compose
                                    // still holds ComposeDefault.Value and that is null, rows are
                                    // skipped.
                                    if ((object)compose != null)
                                        ComposeWriter.Invoke(compose, EntityKeyReader.Invoke(entity), values, (OperationType)PayloadReader.ReadInt32(1508));
                                    values.Clear();
                                    values.TrimExcess();
                                }
                            }
                            // Closes the reader before the connection's finally block runs, even
                            // though the using block would also dispose it.
                            reader.Close();
                        }
                    }
                }
                finally
                {
                    // Closes the dedicated connection even when a key check throws partway through
                    // a row, and before the using block disposes it.
                    if (sqlConnection.State != System.Data.ConnectionState.Closed)
                        sqlConnection.Close();
                }
                return result;
            }
        }

        /// <summary>
        /// Returns as soon as any attribute is already a primary key, even if key candidates
        /// appeared earlier. Otherwise the last attribute whose kind passes KeyCandidateCheck wins
        /// and has its restriction set from the payload. Nothing changes when there is no
        /// candidate.
        /// </summary>
        private static void EnsurePrimaryKey(IEntity entity)
        {
            IAttribute candidate = AttributeDefault.Value;
            foreach (var attribute in EntityFeaturesOf.Invoke(entity))
            {
                if (PrimaryKeyCheck.Invoke(attribute))
                    return;
                if (KeyCandidateCheck.Invoke(AttributeKindReader.Invoke(attribute)))
                    candidate = attribute;
            }
            if ((object)candidate == null)
                return;
            StructureRestrictionSetter.Invoke(StructureReader.Invoke(candidate), (Restriction)PayloadReader.ReadInt32(1512));
        }

        /// <summary>
        /// Adds attributes to the entity's primary, alternate and foreign key lists without
        /// clearing them, and one attribute can land in several lists. The surrogate replaces the
        /// keys when no primary key exists, or when any key is unsuitable or volatile. It also
        /// replaces them when the key count differs from a payload value.
        /// </summary>
        private static void ClassifyKeys(IEntity entity, IAttribute surrogate)
        {
            bool replace;
            foreach (var attribute in EntityFeaturesOf.Invoke(entity))
            {
                if (PrimaryKeyCheck.Invoke(attribute))
                    PrimaryKeysReader.Invoke(entity).Add(attribute);
                if (AlternateKeyCheck.Invoke(attribute))
                    AlternateKeysReader.Invoke(entity).Add(attribute);
                if (ForeignKeyMemberCheck.Invoke(attribute))
                    ForeignKeysReader.Invoke(entity).Add(attribute);
            }
            if (PrimaryKeysReader.Invoke(entity).Count == 0)
            {
                ReplacePrimaryKeys(entity, surrogate);
                return;
            }
            // Starts from a payload default. The first unsuitable or volatile key switches it to a
            // second payload value and ends the scan.
            replace = (byte)PayloadReader.ReadInt32(1516) != 0;
            foreach (var attribute in PrimaryKeysReader.Invoke(entity))
            {
                if (UnsuitableKeyCheck.Invoke(attribute) || VolatileKeyCheck.Invoke(attribute))
                {
                    replace = (byte)PayloadReader.ReadInt32(1520) != 0;
                    break;
                }
            }
            if (PrimaryKeysReader.Invoke(entity).Count == PayloadReader.ReadInt32(1524) && !replace)
                return;
            ReplacePrimaryKeys(entity, surrogate);
        }

        /// <summary>
        /// Leaves everything unchanged when any attribute already passes SurrogateCheck. Otherwise
        /// only the given surrogate's structure gets a payload-read interpret.
        /// </summary>
        private static void ApplySurrogateInterpret(IEntity entity, IAttribute surrogate)
        {
            foreach (var attribute in EntityFeaturesOf.Invoke(entity))
            {
                if (SurrogateCheck.Invoke(attribute))
                    return;
            }
            StructureInterpretSetter.Invoke(StructureReader.Invoke(surrogate), (Interpret)PayloadReader.ReadInt32(1528));
        }

        /// <summary>
        /// Derives four traits for a column. Cardinality comes from nullability and fusion from the
        /// lower-cased type name. Interpret comes from fusion, length, identity and key flags, and
        /// restriction from the column's key role. Key-role rules run last and may overwrite both
        /// fusion and interpret.
        /// </summary>
        private static StructureInfo CreateStructure(Smo.Database database, Smo.Column column, int maxTextLength, int keyCount)
        {
            var typeName = column.DataType.Name.ToLowerInvariant();
            // When the SMO type code equals a payload value, the name is taken from the
            // user-defined type's underlying system type, so aliases share their base type's
            // mapping.
            if ((int)column.DataType.SqlDataType == PayloadReader.ReadInt32(1532))
                typeName = database.UserDefinedDataTypes[column.DataType.ToString()].SystemType.ToLowerInvariant();
            Fusion fusion;
            Cardinality cardinality;
            Interpret interpret;
            Restriction restriction;
            // Names are the lower-cased SMO type names, including "varcharmax", "nvarcharmax" and
            // "variant". Any name not listed falls to the default fusion.
            switch (typeName)
            {
                case "bit":
                    fusion = (Fusion)PayloadReader.ReadInt32(1696);
                    break;
                case "int":
                case "smallint":
                case "tinyint":
                case "bigint":
                    fusion = (Fusion)PayloadReader.ReadInt32(1700);
                    break;
                case "decimal":
                case "numeric":
                case "money":
                case "float":
                case "real":
                case "smallmoney":
                    fusion = (Fusion)PayloadReader.ReadInt32(1704);
                    break;
                case "xml":
                case "nvarchar":
                case "varchar":
                case "nchar":
                case "char":
                case "varcharmax":
                case "nvarcharmax":
                    fusion = (Fusion)PayloadReader.ReadInt32(1708);
                    break;
                case "uniqueidentifier":
                    fusion = (Fusion)PayloadReader.ReadInt32(1712);
                    break;
                case "datetime2":
                    fusion = (Fusion)PayloadReader.ReadInt32(1716);
                    break;
                case "smalldatetime":
                case "datetime":
                    fusion = (Fusion)PayloadReader.ReadInt32(1720);
                    break;
                case "date":
                    fusion = (Fusion)PayloadReader.ReadInt32(1724);
                    break;
                case "time":
                    fusion = (Fusion)PayloadReader.ReadInt32(1728);
                    break;
                case "varbinarymax":
                case "datetimeoffset":
                case "geometry":
                case "variant":
                case "sysname":
                case "binary":
                case "ntext":
                case "image":
                case "text":
                case "hierarchyid":
                case "timestamp":
                case "varbinary":
                case "geography":
                    fusion = (Fusion)PayloadReader.ReadInt32(1732);
                    break;
                default:
                    fusion = (Fusion)PayloadReader.ReadInt32(1736);
                    break;
            }
            // Nullable and non-nullable columns each take a payload-read cardinality.
            cardinality = (Cardinality)(column.Nullable ? PayloadReader.ReadInt32(1744) : PayloadReader.ReadInt32(1740));
            // These cases are literal enum values while fusion was read from the payload, so a
            // branch is taken only when the read value equals that literal.
            switch (fusion)
            {
                case (Fusion)1:
                    // Checked in this order: the length sentinel or a length over maxTextLength
                    // wins first. Next comes an identity column with an in-range length, then key
                    // or in-range columns, then the fallback.
                    if (column.DataType.MaximumLength == PayloadReader.ReadInt32(1748) || column.DataType.MaximumLength > maxTextLength)
                    {
                        interpret = (Interpret)PayloadReader.ReadInt32(1752);
                        break;
                    }
                    if (column.Identity)
                    {
                        if (column.DataType.MaximumLength >= PayloadReader.ReadInt32(1756))
                        {
                            if (column.DataType.MaximumLength <= maxTextLength)
                            {
                                interpret = (Interpret)PayloadReader.ReadInt32(1760);
                                break;
                            }
                        }
                    }
                    // && binds tighter than ||, so being a primary or foreign key column is enough
                    // on its own. The length range only matters for other columns.
                    if (column.InPrimaryKey || (column.IsForeignKey || column.DataType.MaximumLength >= PayloadReader.ReadInt32(1764) && column.DataType.MaximumLength <= maxTextLength))
                    {
                        interpret = (Interpret)PayloadReader.ReadInt32(1768);
                        break;
                    }
                    interpret = (Interpret)PayloadReader.ReadInt32(1772);
                    break;
                case (Fusion)2:
                case (Fusion)4:
                case (Fusion)5:
                case (Fusion)6:
                case (Fusion)7:
                case (Fusion)8:
                case (Fusion)10:
                    // Identity columns win first, then primary or foreign key columns, and all
                    // remaining columns share one payload-read interpret.
                    if (column.Identity)
                        interpret = (Interpret)PayloadReader.ReadInt32(1776);
                    else
                    {
                        if (column.InPrimaryKey || column.IsForeignKey)
                        {
                            interpret = (Interpret)PayloadReader.ReadInt32(1780);
                            break;
                        }
                        interpret = (Interpret)PayloadReader.ReadInt32(1784);
                    }
                    break;
                case (Fusion)0:
                case (Fusion)9:
                    interpret = (Interpret)PayloadReader.ReadInt32(1788);
                    break;
                default:
                    interpret = (Interpret)PayloadReader.ReadInt32(1792);
                    break;
            }
            // Applied after the fusion-based choice. In every key branch, restriction is set here,
            // and fusion and interpret are overwritten only where a branch assigns them.
            if (column.InPrimaryKey)
            {
                // When keyCount equals a payload value, a primary key column takes fixed payload
                // traits, and only interpret depends on Identity.
                if (keyCount == PayloadReader.ReadInt32(1796))
                {
                    restriction = (Restriction)PayloadReader.ReadInt32(1800);
                    fusion = (Fusion)PayloadReader.ReadInt32(1804);
                    interpret = (Interpret)(column.Identity ? PayloadReader.ReadInt32(1812) : PayloadReader.ReadInt32(1808));
                }
                else if (column.IsForeignKey)
                {
                    restriction = (Restriction)PayloadReader.ReadInt32(1816);
                    // A primary key column that is also a foreign key changes its fusion and
                    // interpret only when the referenced column is an identity.
                    if (ReferencesIdentity(database, column))
                    {
                        fusion = (Fusion)PayloadReader.ReadInt32(1820);
                        interpret = (Interpret)PayloadReader.ReadInt32(1824);
                    }
                }
                else
                {
                    restriction = (Restriction)PayloadReader.ReadInt32(1828);
                    if (column.Identity)
                    {
                        fusion = (Fusion)PayloadReader.ReadInt32(1832);
                        interpret = (Interpret)PayloadReader.ReadInt32(1836);
                    }
                }
            }
            else if (column.IsForeignKey)
            {
                // A foreign key column outside the primary key follows the same identity-reference
                // rule with its own payload values.
                restriction = (Restriction)PayloadReader.ReadInt32(1840);
                if (ReferencesIdentity(database, column))
                {
                    fusion = (Fusion)PayloadReader.ReadInt32(1844);
                    interpret = (Interpret)PayloadReader.ReadInt32(1848);
                }
            }
            else if (column.Identity)
            {
                // Identity columns outside any key get all three traits replaced. Every other
                // column changes only its restriction.
                restriction = (Restriction)PayloadReader.ReadInt32(1852);
                fusion = (Fusion)PayloadReader.ReadInt32(1856);
                interpret = (Interpret)PayloadReader.ReadInt32(1860);
            }
            else
                restriction = (Restriction)PayloadReader.ReadInt32(1864);
            // The structure carries a null name, a payload-read number and a freshly generated id,
            // so every call produces distinct ids.
            return new StructureInfo(cardinality,
                                     fusion,
                                     interpret,
                                     restriction,
                                     (string?)null,
                                     PayloadReader.ReadInt32(1868),
                                     Id8TextOf.Invoke(IdGenerator.Invoke()));
        }

        /// <summary>
        /// Listed SMO types are cast directly and keep SMO's underlying number, so BaseDataType
        /// must number these members the same way. Every other SMO type maps to one payload-read
        /// fallback.
        /// </summary>
        private static BaseDataType ToBaseDataType(Smo.SqlDataType dataType)
        {
            switch (dataType)
            {
                case Smo.SqlDataType.None:
                case Smo.SqlDataType.BigInt:
                case Smo.SqlDataType.Binary:
                case Smo.SqlDataType.Bit:
                case Smo.SqlDataType.Char:
                case Smo.SqlDataType.DateTime:
                case Smo.SqlDataType.Decimal:
                case Smo.SqlDataType.Float:
                case Smo.SqlDataType.Image:
                case Smo.SqlDataType.Int:
                case Smo.SqlDataType.Money:
                case Smo.SqlDataType.NChar:
                case Smo.SqlDataType.NText:
                case Smo.SqlDataType.NVarChar:
                case Smo.SqlDataType.NVarCharMax:
                case Smo.SqlDataType.Real:
                case Smo.SqlDataType.SmallDateTime:
                case Smo.SqlDataType.SmallInt:
                case Smo.SqlDataType.SmallMoney:
                case Smo.SqlDataType.Text:
                case Smo.SqlDataType.Timestamp:
                case Smo.SqlDataType.TinyInt:
                case Smo.SqlDataType.UniqueIdentifier:
                case Smo.SqlDataType.VarBinary:
                case Smo.SqlDataType.VarBinaryMax:
                case Smo.SqlDataType.VarChar:
                case Smo.SqlDataType.VarCharMax:
                case Smo.SqlDataType.Variant:
                case Smo.SqlDataType.Xml:
                case Smo.SqlDataType.SysName:
                case Smo.SqlDataType.Numeric:
                case Smo.SqlDataType.Date:
                case Smo.SqlDataType.Time:
                case Smo.SqlDataType.DateTimeOffset:
                case Smo.SqlDataType.DateTime2:
                case Smo.SqlDataType.HierarchyId:
                case Smo.SqlDataType.Geometry:
                case Smo.SqlDataType.Geography:
                    return (BaseDataType)dataType;
                default:
                    return (BaseDataType)PayloadReader.ReadInt32(1872);
            }
        }

        /// <summary>
        /// Returns the SMO enum name for ordinary types. For the payload-selected type code it
        /// returns the user-defined type's system type name instead, unchanged in case, unlike
        /// CreateStructure.
        /// </summary>
        private static string GetDataTypeName(Smo.Database database, Smo.Column column)
        {
            if ((int)column.DataType.SqlDataType != PayloadReader.ReadInt32(1876))
                return column.DataType.SqlDataType.ToString();
            return database.UserDefinedDataTypes[column.DataType.ToString()].SystemType;
        }

        /// <summary>
        /// Compares ordinally with the name of one payload-selected BaseDataType. The comparison
        /// result is tested against a payload value, not against zero.
        /// </summary>
        private static bool MatchesBaseDataType(string name) => string.CompareOrdinal(name, ((BaseDataType)PayloadReader.ReadInt32(1880)).ToString()) == PayloadReader.ReadInt32(1884);

        /// <summary>
        /// Builds the synthetic id attribute named "LinearId8" with the qualified name entity plus
        /// ".LinearId8" and Char base data. Structure, basis and the attribute itself each get
        /// fresh ids on every call.
        /// </summary>
        private static AttributeDefinition CreateIdAttribute(string entityName) => new AttributeDefinition(PayloadReader.ReadInt32(1888),
                                    "BelteRiaId",
                                    "LinearId8",
                                    "",
                                    "",
                                    entityName + ".LinearId8",
                                    PayloadReader.ReadInt32(1892) != 0,
                                    (Collective)PayloadReader.ReadInt32(1896),
                                    PayloadReader.ReadInt32(1900) != 0,
                                    (IEnumerable<IAttributeTag>)new Collection<AttributeTagInfo>(),
                                    (IBaseData)CreateCharBaseData(),
                                    (IStructure)new StructureInfo((Cardinality)PayloadReader.ReadInt32(1904),
                                                                  (Fusion)PayloadReader.ReadInt32(1908),
                                                                  (Interpret)PayloadReader.ReadInt32(1912),
                                                                  (Restriction)PayloadReader.ReadInt32(1916),
                                                                  (string?)null,
                                                                  PayloadReader.ReadInt32(1920),
                                                                  Id8TextOf.Invoke(IdGenerator.Invoke())),
                                    (IBasis)new BasisInfo(PayloadReader.ReadInt32(1924) != 0,
                                                          PayloadReader.ReadInt32(1928) != 0,
                                                          PayloadReader.ReadInt32(1932) != 0,
                                                          PayloadReader.ReadInt32(1936) != 0,
                                                          (string?)null,
                                                          PayloadReader.ReadInt32(1940),
                                                          Id8TextOf.Invoke(IdGenerator.Invoke())),
                                    PayloadReader.ReadInt32(1944),
                                    Id8TextOf.Invoke(IdGenerator.Invoke()));

        /// <summary>
        /// Char base data whose sizes and flags come from the payload, with "Char" used as both
        /// names and a fresh id per call.
        /// </summary>
        private static BaseDataInfo CreateCharBaseData() => new BaseDataInfo("Char",
                                 PayloadReader.ReadInt32(1948),
                                 PayloadReader.ReadInt32(1952),
                                 PayloadReader.ReadInt32(1956),
                                 PayloadReader.ReadInt32(1960),
                                 "Char",
                                 PayloadReader.ReadInt32(1964),
                                 Id8TextOf.Invoke(IdGenerator.Invoke()));

        /// <summary>
        /// Casts the column's parent to a table, so a column owned by anything else throws. For
        /// each foreign key column where NameComparison is false, it searches every database table
        /// by ordinal schema and name. It returns the referenced column's Identity at the first
        /// match, or a payload default when nothing matches.
        /// </summary>
        private static bool ReferencesIdentity(Smo.Database database, Smo.Column column)
        {
            foreach (Smo.ForeignKey foreignKey in ((Smo.Table)column.Parent).ForeignKeys)
            {
                foreach (Smo.ForeignKeyColumn keyColumn in foreignKey.Columns)
                {
                    if (!NameComparison.Invoke(keyColumn.Name, column.Name))
                    {
                        foreach (Smo.Table table in database.Tables)
                        {
                            if (string.CompareOrdinal(foreignKey.ReferencedTableSchema, table.Schema) == 0)
                            {
                                if (string.CompareOrdinal(foreignKey.ReferencedTable, table.Name) == 0)
                                {
                                    foreach (Smo.Column referenced in table.Columns)
                                    {
                                        if (string.CompareOrdinal(keyColumn.ReferencedColumn, referenced.Name) == 0)
                                            return referenced.Identity;
                                    }
                                }
                            }
                        }
                    }
                }
            }
            return PayloadReader.ReadInt32(1968) != 0;
        }

        /// <summary>
        /// Demotes each current primary key by setting its restriction and adding it to the
        /// alternate keys. It then clears the primary list and installs the surrogate with its own
        /// restriction. The clear comes after the loop so the list is not changed while it is
        /// enumerated.
        /// </summary>
        private static void ReplacePrimaryKeys(IEntity entity, IAttribute surrogate)
        {
            foreach (var attribute in PrimaryKeysReader.Invoke(entity))
            {
                StructureRestrictionSetter.Invoke(StructureReader.Invoke(attribute), (Restriction)PayloadReader.ReadInt32(1972));
                AlternateKeysReader.Invoke(entity).Add(attribute);
            }
            PrimaryKeysReader.Invoke(entity).Clear();
            PrimaryKeysReader.Invoke(entity).Add(surrogate);
            StructureRestrictionSetter.Invoke(StructureReader.Invoke(surrogate), (Restriction)PayloadReader.ReadInt32(1976));
        }
    }
    #nullable restore
}
