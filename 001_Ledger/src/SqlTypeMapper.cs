/*
 * Maps a SQL Server column type name to a primitive kind by lowercasing it and matching it against
 * fixed groups of names. Any name not listed yields Unknown. The method is static and keeps no
 * state.
 */
namespace
    Ledger;

public sealed class SqlTypeMapper
{
    public static global::BelteRia.Reference.Primitive MapSqlType(string sqlType)
    {
        // Lowercasing makes the match case-insensitive, e.g. "NVarChar" becomes "nvarchar" and
        // maps to String. A null name throws here before any case is tried.
        switch (sqlType.ToLowerInvariant())
        {
            // timestamp sits with the binary types because SQL Server stores it as row-version
            // bytes, not as a date.
            case "binary": case "image": case "timestamp": case "varbinary": case "varbinarymax":
                return
                    global::BelteRia.Reference.Primitive.Binary;

            case "bit":
                return
                    global::BelteRia.Reference.Primitive.Bit;

            case "uniqueidentifier":
                return
                    global::BelteRia.Reference.Primitive.Guid;

            // Only the exact spelling "variant" matches here, so a name such as "sql_variant"
            // falls through to Unknown.
            case "char": case "hierarchyid": case "nchar": case "ntext": case "nvarchar": case "nvarcharmax": case "sysname": case "text": case "varchar": case "variant": case "varcharmax": case "xml":
                return
                    global::BelteRia.Reference.Primitive.String;

            // Date-only and time-only names also map to DateTime; only datetimeoffset keeps its
            // offset.
            case "date": case "datetime": case "datetime2": case "smalldatetime": case "time":
                return
                    global::BelteRia.Reference.Primitive.DateTime;

            case "datetimeoffset":
                return
                    global::BelteRia.Reference.Primitive.DateTimeOffset;

            case "tinyint":
                return
                    global::BelteRia.Reference.Primitive.Byte;

            case "smallint":
                return
                    global::BelteRia.Reference.Primitive.Short;

            case "int":
                return
                    global::BelteRia.Reference.Primitive.Int;

            case "bigint":
                return
                    global::BelteRia.Reference.Primitive.Long;

            case "real":
                return
                    global::BelteRia.Reference.Primitive.Float32;

            // SQL Server float is double precision by default and real is single precision, hence
            // Double here and Float32 above.
            case "float":
                return
                    global::BelteRia.Reference.Primitive.Double;

            case "decimal": case "money": case "numeric": case "smallmoney":
                return
                    global::BelteRia.Reference.Primitive.Decimal;

            case "geometry":
                return
                    global::BelteRia.Reference.Primitive.Geometry;

            case "geography":
                return
                    global::BelteRia.Reference.Primitive.Geography;
        }
        return global::BelteRia.Reference.Primitive.Unknown;
    }
} //SqlTypeMapper
