/*
 * Reads a framed binary payload that may be DES-encrypted and/or deflate-compressed, and exposes
 * SQL Server discovery, schema reading and DataBank export to the import front end. PayloadDecoder
 * skips a short header, reads one flag byte, decrypts into one shared static buffer, inflates into
 * another and returns a byte array; a lock is needed because those buffers are shared by every
 * call. DataBankSource must have GetStructures called first, because that stores the mapper that
 * Map and Compose use. AsyncConnectionOpener turns an asynchronous open into a blocking one with a
 * time limit.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data.Common;
using System.IO;
using System.IO.Compression;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Security;
using System.Security.Cryptography;
using System.Threading;

using Microsoft.Win32;

using BelteRia.Domain;
using BelteRia.Domain.Interfaces;
using BelteRia.Interchange.Interfaces;

#nullable enable
namespace App.DatabankImport
{
    sealed class PayloadDecoder
    {
        /// <summary>
        /// Guards the two static buffers below, which every decode call writes into from position
        /// 0.
        /// </summary>
        static readonly object syncRoot;
        /// <summary>
        /// Int32.MaxValue here means the decrypt buffer capacity is taken from the input length
        /// rather than from this field.
        /// </summary>
        static readonly int decryptCapacity;
        /// <summary>
        /// Int32.MinValue here means the inflate buffer capacity is twice the length of the stream
        /// being inflated.
        /// </summary>
        static readonly int inflateCapacity;
        static readonly MemoryStream decryptBuffer;
        static readonly MemoryStream inflateBuffer;
        static readonly byte firstOffset;

        static PayloadDecoder()
        {
            decryptBuffer = null!;
            inflateBuffer = null!;
            decryptCapacity = Int32.MaxValue;
            inflateCapacity = Int32.MinValue;
            decryptBuffer = new MemoryStream(0);
            inflateBuffer = new MemoryStream(0);
            syncRoot = new object();
        }

        static string GetAssemblyShortName(Assembly assembly)
        {
            // Keeps only the text before the first comma, so "Name, Version=..." yields "Name"; a
            // name without a comma is returned whole.
            string fullName = assembly.FullName!;

            int commaIndex = fullName.IndexOf(',');

            if (commaIndex >= 0)
            {
                fullName = fullName.Substring(0, commaIndex);
            }

            return fullName;
        }

        /// <summary>
        /// Returns an empty array when the full name has no token or the token is "null", and null
        /// when parsing throws.
        /// </summary>
        static byte[]? GetPublicKeyToken(Assembly assembly)
        {
            try
            {
                string fullName = assembly.FullName!;

                int tokenIndex = fullName.IndexOf("PublicKeyToken=");

                if (tokenIndex < 0)
                {
                    tokenIndex = fullName.IndexOf("publickeytoken=");
                }

                if (tokenIndex < 0)
                {
                    return Array.Empty<byte>();
                }

                // 15 is the length of "PublicKeyToken=", so the index now points at the first hex
                // digit.
                tokenIndex += 15;

                if (fullName[tokenIndex] == 'n' || fullName[tokenIndex] == 'N')
                {
                    return Array.Empty<byte>();
                }

                string tokenText = fullName.Substring(tokenIndex, 16);

                // The 16 hex digits are parsed as one 64-bit value, so the token must be exactly
                // that long.
                long tokenValue = Int64.Parse(tokenText, System.Globalization.NumberStyles.HexNumber);

                byte[] tokenBytes = BitConverter.GetBytes(tokenValue);

                // On a little-endian machine, GetBytes puts the lowest byte first; reversing
                // restores the byte order written in the name.
                Array.Reverse(tokenBytes);

                return tokenBytes;
            }
            catch
            {
            }

            return null;
        }

        /// <summary>
        /// Holds syncRoot for the whole decode, so concurrent callers cannot interleave writes to
        /// the shared buffers.
        /// </summary>
        internal static byte[] DecodeSynchronized(Stream stream)
        {
            byte[] result;

            Monitor.Enter(syncRoot);
            try
            {
                result = DecodePayload(0b01100001, stream);
            }
            finally
            {
                Monitor.Exit(syncRoot);
            }

            return result;
        }

        /// <summary>
        /// Decodes under the lock and, if that throws, decodes once more without it; the mode
        /// argument is not used.
        /// </summary>
        internal static byte[] DecodeWithFallback(long mode, Stream stream)
        {
            try
            {
                return DecodeSynchronized(stream);
            }
            catch
            {
                return DecodePayload(0b01100001, stream);
            }
        }

        internal static byte[] DecodePayload(long mode, object source)
        {
            Stream input = (Stream)source;
            Stream current = input;
            MemoryStream? output = null;

            // Runs for i = 1, 2, 3, skipping three header bytes, so the flag byte read next is the
            // fourth byte.
            for (int i = 1; i < 0b00000100; i++)
            {
                int _ = input.ReadByte();
            }

            UInt16 flags = (UInt16)input.ReadByte();
            // Flag bits are stored inverted. Example: byte 0xF5 becomes 0xFF0A after the
            // complement and the 16-bit cast, so bit 2 (decrypt) and bit 8 (inflate) are both set.
            // Byte 0xFF gives 0xFF00, so the rest of the input is returned unchanged.
            flags = (UInt16)~flags;

            if ((flags & 0b00000010) != 0)
            {
                DESCryptoServiceProvider des = new();
                // The 8-byte IV and then the 8-byte key follow the flag byte in the stream.
                byte[] iv = new byte[8];
                int _ = input.Read(iv, 0, 8);
                des.IV = iv;
                byte[]? key = new byte[8];
                int _1 = input.Read(key, 0, 8);
                bool keyIsEmpty = true;

                foreach (byte keyByte in key)
                {
                    if (keyByte != 0)
                    {
                        keyIsEmpty = false;

                        break;
                    }
                }

                // An all-zero key in the stream means the key is taken from the executing
                // assembly's public key token instead.
                if (keyIsEmpty)
                {
                    key = GetPublicKeyToken(Assembly.GetExecutingAssembly());
                }

                des.Key = key!;

                if (decryptBuffer == null)
                {
                    if (decryptCapacity == Int32.MaxValue)
                    {
                        decryptBuffer!.Capacity = (int)input.Length;
                    }
                    else
                    {
                        decryptBuffer!.Capacity = decryptCapacity;
                    }
                }

                decryptBuffer.Position = 0;
                ICryptoTransform decryptor = des.CreateDecryptor();

                int inputBlockSize = decryptor.InputBlockSize;
                int outputBlockSize = decryptor.OutputBlockSize;
                byte[] outputBlock = new byte[decryptor.OutputBlockSize];
                byte[] inputBlock = new byte[decryptor.InputBlockSize];

                int position = (int)input.Position;

                // Whole blocks are transformed only while more than one block remains, so
                // TransformFinalBlock always gets the last block and can strip the padding.
                // Example: with 24 ciphertext bytes left, two 8-byte blocks go through
                // TransformBlock and the final 8 through TransformFinalBlock.
                while (position + inputBlockSize < input.Length)
                {
                    int _3 = input.Read(inputBlock, 0, inputBlockSize);
                    int written = decryptor.TransformBlock(inputBlock, 0, inputBlockSize, outputBlock, 0);
                    decryptBuffer.Write(outputBlock, 0, written);
                    position += inputBlockSize;
                }

                int _4 = input.Read(inputBlock, 0, (int)(input.Length - position));
                byte[] finalBlock = decryptor.TransformFinalBlock(inputBlock, 0, (int)(input.Length - position));
                decryptBuffer.Write(finalBlock, 0, finalBlock.Length);

                // Rewinding the plaintext lets the inflate step below read it from the start.
                current = decryptBuffer;
                current.Position = 0;

                output = decryptBuffer;
            }

            if ((flags & 0b00001000) != 0)
            {
                if (inflateBuffer == null)
                {
                    if (inflateCapacity == Int32.MinValue)
                    {
                        inflateBuffer!.Capacity = (int)current.Length * 0x2;
                    }
                    else
                    {
                        inflateBuffer!.Capacity = inflateCapacity;
                    }
                }

                inflateBuffer.Position = 0;
                // Reads from current, which is the decrypted buffer when bit 2 was set and the raw
                // input after the flag byte otherwise.
                DeflateStream inflater = new(current, CompressionMode.Decompress);
                int chunkSize = 1000;
                byte[] chunk = new byte[chunkSize];
                int bytesRead;

                do
                {
                    bytesRead = inflater.Read(chunk, 0, chunkSize);

                    if (bytesRead > 0)
                    {
                        inflateBuffer.Write(chunk, 0, bytesRead);
                    }
                }
                while (bytesRead >= chunkSize);

                output = inflateBuffer;
            }

            // output is the last stage that ran, so inflated data takes precedence over decrypted
            // data.
            if (output != null)
            {
                return output.ToArray();
            }

            // With neither flag set, everything after the flag byte is returned as it is.
            byte[] remaining = new byte[input.Length - input.Position];
            int __ = input.Read(remaining, 0, remaining.Length);

            return remaining;
        }
    }

    [IndexAttribute((byte)0), OrderAttribute((byte)1)]
    public sealed class DataBankSource : DataBankSourceBase
    {
        [IndexAttribute((byte)2)]
        DataBankMapper? mapper = null;

        public DataBankSource() : base()
        {
        }

        /// <summary>
        /// Returns an empty list on non-Windows systems, or when the registry key or its
        /// InstalledInstances value is missing or empty.
        /// </summary>
        public IEnumerable<string> GetInstalledSqlServers()
        {
            List<string> servers = new List<string>();

            if (RuntimeInformation.IsOSPlatform(OSPlatform.Windows))
            {
                using (RegistryKey baseKey64 = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry64))
                {
                    // The 64-bit registry view is tried first and the 32-bit view only if the key
                    // is absent there.
                    RegistryKey? sqlServerKey = baseKey64.OpenSubKey(@"Software\Microsoft\Microsoft SQL Server");

                    if (sqlServerKey == null)
                    {
                        using (RegistryKey baseKey32 = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry32))
                        {
                            sqlServerKey = baseKey32.OpenSubKey(@"Software\Microsoft\Microsoft SQL Server");
                        }
                    }

                    if (sqlServerKey == null)
                    {
                        return servers;
                    }

                    using RegistryKey sqlServerKeyScope = sqlServerKey;

                    string[]? instances = (string[]?)sqlServerKey.GetValue("InstalledInstances");

                    if (instances == null)
                    {
                        return servers;
                    }

                    if (instances.Length == 0)
                    {
                        return servers;
                    }

                    Array.ForEach
                    (
                        instances,
                        (instanceName) =>
                        {
                            string serverName;

                            // The default instance is addressed by the machine name alone, while a
                            // named instance "SQLEXPRESS" becomes "MACHINE\SQLEXPRESS".
                            if (String.Equals(instanceName, "MSSQLSERVER"))
                            {
                                serverName = Environment.MachineName;
                            }
                            else
                            {
                                serverName = String.Concat(Environment.MachineName, @"\", instanceName);
                            }

                            // Skips names that are already listed, so each server name appears
                            // once.
                            if (!servers.Contains(serverName))
                            {
                                servers.Add(serverName);
                            }
                        }
                    );
                }
            }

            return servers;
        }

        public bool ValidateConnection(string server, string userName, SecureString password, bool integratedSecurity, CancellationToken cancellationToken)
        {
            return SqlSchemaReader.TestConnection(server, userName, password, integratedSecurity, cancellationToken);
        }

        public IEnumerable<IMapped> GetStructures(string server, string userName, SecureString password, bool integratedSecurity, CancellationToken cancellationToken)
        {
            // Replaces any earlier mapper, so Map and Compose then work against the server and
            // credentials of the latest call.
            mapper = new SqlSchemaReader(server, userName, password, integratedSecurity);
            return mapper.GetDatabaseNames(cancellationToken);
        }

        [OrderAttribute((byte)2)]
        public IMapped? GetDefaultMapped()
        {
            return null;
        }

        /// <summary>
        /// Throws if GetStructures has not stored a mapper first.
        /// </summary>
        public bool Map(IMapped mapped, int yCode, Chat chat, Collection<string> messages, CancellationToken cancellationToken)
        {
            DataBankMapper currentMapper = mapper!;

            if (currentMapper == null)
            {
                throw new Exception("Call GetStructures before Map");
            }

            return currentMapper.ImportDatabase(mapped, yCode, chat, messages, cancellationToken);
        }

        public bool Compose(IMapped mapped, Chat chat, Collection<string> messages, CancellationToken cancellationToken)
        {
            DataBankMapper currentMapper = mapper!;

            if (currentMapper == null)
            {
                throw new Exception("Call GetStructures before Compose");
            }

            // Exactly one model is accepted, and zero or several throw before any export work is
            // done.
            if (MappedModelsOf.Invoke(mapped).Count != 0x01)
            {
                throw new Exception("Single Model expected");
            }

            IModel model = MappedModelsOf.Invoke(mapped)[0x00];
            // The two export options are read from PayloadReader, and the second one counts as
            // true when it is nonzero.
            IEnumerable<IEntityRecord> records = ModelExporter.ExportModel(currentMapper, model, PayloadReader.ReadInt32(2012), PayloadReader.ReadInt32(2016) != 0, chat, cancellationToken);

            ProgressLogger.Invoke(chat, null, MessageWrapper.Invoke(String.Concat("Create ", ModelNameResolver.Invoke(model), " DataBank file...")));
            // The archive is built from the exported records and attached to the model before
            // DataBankComposer.Compose runs.
            ModelArchiveSetter.Invoke(model, ModelExporter.WriteModelArchive(ModelKeyResolver.Invoke(mapped), ValueBoxer.Invoke(NameTransformer.Invoke(model)), ModelNameResolver.Invoke(model), ValueBoxer.Invoke(ModelIdOf.Invoke(model)), records));

            return DataBankComposer.Compose(mapped, chat, messages, cancellationToken);
        }
    }

    public sealed class AsyncConnectionOpener<TConnection> : ConnectionHelperBase where TConnection : DbConnection
    {
        [IndexAttribute((byte)1)]
        readonly TConnection connection;

        public AsyncConnectionOpener(TConnection connection)
        {
            this.connection = connection;
        }

        public void Open()
        {
            Open(CancellationToken.None);
        }

        public void Open(CancellationToken cancellationToken)
        {
            // Task.Wait takes milliseconds. The token is passed to OpenAsync but not to Wait, and
            // a fault during the open comes out of Wait as an AggregateException.
            bool opened = connection.OpenAsync(cancellationToken).Wait(PayloadReader.ReadInt32(2020));

            // A timeout only stops the waiting here, and the open task itself is not cancelled.
            if (!opened)
            {
                throw new TimeoutException("Connection could not be opened within the configured timeout.");
            }
        }
    }
}
#nullable restore
