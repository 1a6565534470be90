/*
 * Holds a program's header values and its entity, range and tag collections, and resolves
 * references between the entities after loading. The constructor passes each argument, together
 * with this, through its own Ledger helper. Only readHash and linearId8 are stored directly. The
 * properties read and write the backing fields plainly. Flush must run once the entities are in
 * place: it walks every association and every peer, swapping ids for objects through FindEntity
 * and FindColumn, and both throw on the first id that matches nothing.
 */
#nullable enable

namespace Ledger
{
	public sealed class ProgramRecord : global::Ledger.IRecordEnvelope
	{
		private global::System.DateTime effective;
		private string programId;
		private string alias;
		private byte protocol;
		private string transactionId;
		private string company;
		private string origin;
		private string formal;
		private string ns;
		private bool meta;
		private bool content;
		private global::System.Collections.Generic.IEnumerable<global::Ledger.IModelEntity> entities;
		private global::System.Collections.Generic.IEnumerable<global::Ledger.INumeratorRange> ranges;
		private global::System.Collections.Generic.IEnumerable<global::Ledger.IKeyValue> programTags;
		private global::System.Collections.Generic.IEnumerable<global::Ledger.ITagValue2> modelTags;
		/// <summary>
		/// readHash and linearId8 are readonly and set only in the constructor; omitted arguments
		/// leave 0 and the text IDENTITY.
		/// </summary>
		private readonly int readHash;
		private readonly string linearId8;
		/// <summary>
		/// The constructor does not take this value, so it keeps its default until MetaFleName is
		/// assigned.
		/// </summary>
		private string metaFileName;

		public ProgramRecord(
			global::System.DateTime effective,
			string programId,
			string alias,
			byte protocol,
			string transactionId,
			string company,
			string origin,
			string formal,
			string ns,
			bool meta,
			bool content,
			global::System.Collections.Generic.IEnumerable<global::Ledger.IModelEntity> entities,
			global::System.Collections.Generic.IEnumerable<global::Ledger.INumeratorRange> ranges,
			global::System.Collections.Generic.IEnumerable<global::Ledger.IKeyValue> programTags,
			global::System.Collections.Generic.IEnumerable<global::Ledger.ITagValue2> modelTags,
			int readHash = default,
			string linearId8 = @"IDENTITY"
		)
		{
			
			// Each argument goes with this to a separate Ledger helper rather than straight into a
			// field, so keep each argument paired with its helper when adding or reordering
			// parameters.
			global::Ledger.ProgramRecordEffectiveSetter.Invoke(this, effective);
			
			global::Ledger.ProgramRecordProgramIdSetter.Invoke(this, programId);
			
			global::Ledger.ProgramRecordAliasSetter.Invoke(this, alias);
			
			global::Ledger.ProgramRecordProtocolSetter.Invoke(this, protocol);
			
			global::Ledger.ProgramRecordTransactionIdSetter.Invoke(this, transactionId);
			
			global::Ledger.ProgramRecordCompanySetter.Invoke(this, company);
			
			global::Ledger.OriginSetter.Invoke(this, origin);
			
			global::Ledger.ProgramRecordFormalSetter.Invoke(this, formal);
			
			global::Ledger.NsSetter.Invoke(this, ns);
			
			global::Ledger.ProgramRecordMetaSetter.Invoke(this, meta);
			
			global::Ledger.ProgramRecordContentSetter.Invoke(this, content);
			
			global::Ledger.ProgramRecordEntitiesSetter.Invoke(this, entities);
			
			global::Ledger.ProgramRecordRangesSetter.Invoke(this, ranges);
			
			global::Ledger.ProgramRecordProgramTagsSetter.Invoke(this, programTags);
			
			global::Ledger.ProgramRecordModelTagsSetter.Invoke(this, modelTags);
			
			this.readHash = readHash;
			
			this.linearId8 = linearId8;
		}

		public global::System.DateTime Effective
		{
			get
			{
				return this.effective;
			}

			set
			{
				this.effective = value;
			}
		}

		public string ProgramId
		{
			get
			{
				return this.programId;
			}

			set
			{
				this.programId = value;
			}
		}

		public string Alias
		{
			get
			{
				return this.alias;
			}

			set
			{
				this.alias = value;
			}
		}

		public byte Protocol
		{
			get
			{
				return this.protocol;
			}

			set
			{
				this.protocol = value;
			}
		}

		public string TransactionId
		{
			get
			{
				return this.transactionId;
			}

			set
			{
				this.transactionId = value;
			}
		}

		public string Company
		{
			get
			{
				return this.company;
			}

			set
			{
				this.company = value;
			}
		}

		public string Origin
		{
			get
			{
				return this.origin;
			}

			set
			{
				this.origin = value;
			}
		}

		public string Formal
		{
			get
			{
				return this.formal;
			}

			set
			{
				this.formal = value;
			}
		}

		public string Ns
		{
			get
			{
				return this.ns;
			}

			set
			{
				this.ns = value;
			}
		}

		public bool Meta
		{
			get
			{
				return this.meta;
			}

			set
			{
				this.meta = value;
			}
		}

		public bool Content
		{
			get
			{
				return this.content;
			}

			set
			{
				this.content = value;
			}
		}
		
		public global::System.Collections.Generic.IEnumerable<global::Ledger.IModelEntity> Entities
		{
			get
			{
				return this.entities;
			}

			set
			{
				this.entities = value;
			}
		}
		public global::System.Collections.Generic.IEnumerable<global::Ledger.INumeratorRange> Ranges
		{
			get
			{
				return this.ranges;
			}

			set
			{
				this.ranges = value;
			}
		}
		public global::System.Collections.Generic.IEnumerable<global::Ledger.IKeyValue> ProgramTags
		{
			get
			{
				return this.programTags;
			}

			set
			{
				this.programTags = value;
			}
		}
		public global::System.Collections.Generic.IEnumerable<global::Ledger.ITagValue2> ModelTags
		{
			get
			{
				return this.modelTags;
			}

			set
			{
				this.modelTags = value;
			}
		}

		/// <summary>
		/// Read from EmbeddedData at a fixed offset on every access rather than cached; each record
		/// type in this set reads a different offset.
		/// </summary>
		public static int TypeId
		{
			get
			{
				return global::Ledger.EmbeddedData.ReadInt32(12260);
			}
		}

		public int ReadHash
		{
			get
			{
				return this.readHash;
			}
		}

		public string LinearId8
		{
			get
			{
				return this.linearId8;
			}
		}

		public string MetaFleName
		{
			get
			{
				return this.metaFileName;
			}

			set
			{
				this.metaFileName = value;
			}
		}
		
		/// <summary>
		/// Per association the order is source entity, then the second entity, then both columns of
		/// each peer. A lookup that throws stops the walk partway, leaving earlier associations
		/// linked and later ones untouched. Each lookup rescans all entities, so cost grows with
		/// entity count times association count.
		/// </summary>
		public void Flush()
		{
			foreach (var entity in global::Ledger.ProgramRecordEntities.Invoke(this))
			{
				foreach (var association in global::Ledger.ModelEntityAssociates.Call(entity))
				{
					// The id from AssociationRecordHost is resolved and handed to AssociationRecordHostEntitySetter; the next
					// line does the same for the id from AssociationRecordDonor via AssociationRecordDonorEntitySetter.
					global::Ledger.AssociationRecordHostEntitySetter.Call(association, this.FindEntity(global::Ledger.AssociationRecordHost.Call(association)));
					global::Ledger.AssociationRecordDonorEntitySetter.Call(association, this.FindEntity(global::Ledger.AssociationRecordDonor.Call(association)));
					foreach (var peer in global::Ledger.AssociationRecordAssociations.Call(association))
					{
						// Peer ids from PeerInfoHost and PeerInfoDonor are matched against the
						// columns of every entity, not only the two entities linked above.
						global::Ledger.PeerInfoHostAttributeSetter.Call(peer, this.FindColumn(global::Ledger.PeerInfoHost.Call(peer)));
						global::Ledger.PeerInfoDonorAttributeSetter.Call(peer, this.FindColumn(global::Ledger.PeerInfoDonor.Call(peer)));
					}
				}
			}
		}

		/// <summary>
		/// Returns the first entity in enumeration order whose id matches under ordinal,
		/// case-sensitive comparison, so duplicate ids resolve to the earliest entity. A null id
		/// matches only an entity whose id is also null.
		/// </summary>
		private global::Ledger.IModelEntity FindEntity(string id)
		{
			foreach (var entity in global::Ledger.ProgramRecordEntities.Invoke(this))
			{
				if (0 == string.CompareOrdinal(global::Ledger.EntityHolder.Call(entity), id))
				{
					return entity;
				}
			}

			// With an empty entity collection, every lookup ends here.
			throw new global::System.Exception("Entity not found for id " + id);
		}

		/// <summary>
		/// Labels are searched across all entities in order and the first match wins, so a label
		/// shared by columns of two entities resolves to the earlier entity's column.
		/// </summary>
		private global::Ledger.IColumnDefinition FindColumn(string id)
		{
			foreach (var entity in global::Ledger.ProgramRecordEntities.Invoke(this))
			{
				foreach (var column in global::Ledger.ModelEntityAttributes.Call(entity))
				{
					if (0 == string.CompareOrdinal(global::Ledger.ColumnDefinitionOrigin.Call(column), id))
					{
						return column;
					}
				}
			}

			throw new global::System.Exception("Attribute not found for id " + id);
		}
	}
}
