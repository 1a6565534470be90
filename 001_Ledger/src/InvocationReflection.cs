/*
 * Builds the protobuf file descriptor for the invocation protocol once, in the static constructor,
 * and exposes it through Descriptor. The embedded serialized descriptor is joined and decoded. It
 * is then tied to the DataMessage and InvocationReply CLR types through their parsers and property
 * names. The descriptor declares no dependencies on other descriptor files.
 */
using Google.Protobuf.Reflection;
using Google.Protobuf;
using FileDescriptor = Google.Protobuf.Reflection.FileDescriptor;

namespace Ledger
{
    /// <summary>Holder for reflection information of the invocation protocol</summary>
	public static class InvocationReflection {
        #region Descriptor

	    /// <summary>File descriptor for the invocation protocol</summary>
		public static FileDescriptor Descriptor {
			get { return descriptor; }
		}
		    
        #endregion

        #region Static variables

		/// Concatenated serialized descriptor data for the .proto file. Although
		/// this is exposed for completeness, it is subject to change, and the
		/// format may change between releases. Stable applications should not
		/// rely on this data being available.
		private static FileDescriptor descriptor;

		static InvocationReflection() {
            // The chunks form one base64 string and must be joined in this order before decoding,
            // or the descriptor bytes will not parse.
            string[] names = new string[] {
                "ChdQcm90b3MvaW52b2NhdGlvbi5wcm90bxIKaW52b2NhdGlvbiKeAQoNSW52",
                "b2tlUmVxdWVzdBILCgNwbXIYASABKAUSDgoGYmluYXJ5GAIgASgMEhMKC2Nv",
                "bXByZXNzaW9uGAMgASgFEhEKCWZvcndhcmRlZBgEIAEoCBIXCgp0cmFuc2Fj",
                "dElkGAUgASgJSACIAQESFAoHcmVhbG1JZBgGIAEoCUgBiAEBQg0KC190cmFu",
                "c2FjdElkQgoKCF9yZWFsbUlkIioKC0ludm9rZVJlcGx5EgsKA3BjchgBIAEo",
                "BRIOCgZiaW5hcnkYAiABKAwyRwoHSW52b2tlchI8CgZJbnZva2USGS5pbnZv",
                "Y2F0aW9uLkludm9rZVJlcXVlc3QaFy5pbnZvY2F0aW9uLkludm9rZVJlcGx5",
                "QhKqAg9MaW5lYXJCYXNlLkdycGNiBnByb3RvMw=="
            };

            byte[]? buffer = System.Convert.FromBase64String(string.Concat(names));

            FileDescriptor[] dependencies = new FileDescriptor[0];

            // Each property-name array must follow its message's field order, and the second array
            // on DataMessage gives the oneof names for TransactId and RealmId.
            GeneratedClrTypeInfo[] types = new GeneratedClrTypeInfo[] {

                new GeneratedClrTypeInfo(typeof(DataMessage), DataMessage.Parser, new[] { "Pmr", "Binary", "Compression", "Forwarded", "TransactId", "RealmId" }, new[] { "TransactId", "RealmId" }, null, null, null
                ),

                new GeneratedClrTypeInfo(typeof(InvocationReply), InvocationReply.Parser, new[] { "Pcr", "Binary" }, null, null, null, null
                ),
            };

            // The outer GeneratedClrTypeInfo has no CLR type of its own and only groups the
            // message types, whose order must match the message order inside the descriptor.
            descriptor = FileDescriptor.FromGeneratedCode(buffer, dependencies, new GeneratedClrTypeInfo(null, null, types));
        }
	    #endregion
    }
}
