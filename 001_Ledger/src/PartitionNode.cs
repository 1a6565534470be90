/*
 * Stores balance records in a node that keeps them in a sorted list and, once the list outgrows
 * its overflow limit, moves them into an array of child nodes picked from the bits of each
 * record's key. AddOrSplit and Find first check whether the node has split. Before the split they
 * binary-search the sorted list; after it they route through the selector to a child, which makes
 * the same choice one level deeper. Children receive records through AddOrSplit, so they search
 * and split the same way. Sorting and splitting each run under their own lock, and
 * ExportStatistics walks the children recursively to total the records.
 */
namespace Ledger
{
	using System;
	using System.Collections.Generic;
	using System.Collections.ObjectModel;

	/// <summary>
	/// Represents a tree node that keeps its items in a sorted list until the list
	/// overflows, then distributes them over child nodes.
	/// </summary>
	public sealed class PartitionNode : ICapacityInfo
	{
		/// <summary>Collection containing all items. Cleared when the node is initialized.</summary>
		private readonly List<IBalance> start;
		/// <summary>Selects the child node index for a key.</summary>
		private readonly BucketSelector selector;
		/// <summary>When <see langword="true" /> the <see cref="nodes" /> have been initialized.</summary>
		private bool initialized;
		/// <summary>When <see langword="true" /> the <see cref="start" /> list has been sorted.</summary>
		private bool sorted;
		/// <summary>Capacity used when the collection is initialized.</summary>
		private readonly PriorityLevel2 capacity;
		/// <summary>Number of nodes split for each depth.</summary>
		private readonly byte splits;
		/// <summary>Number of items held before the node is split.</summary>
		private readonly int overflow;
		/// <summary>Zero index distance from root node.</summary>
		private byte depth;
		/// <summary>When <see langword="true" /> duplicates are not allowed.</summary>
		private readonly bool unique;

		/// <summary>
		/// Passes a start depth from embedded data; the private constructor clamps it and picks the
		/// list size, split count and overflow limit.
		/// </summary>
		public PartitionNode(PriorityLevel2 capacity, bool unique)
			: this(capacity, (byte)EmbeddedData.ReadInt32(444), unique)
		{
		}

		private PartitionNode(PriorityLevel2 capacity, byte depth, bool unique)
		{
			// The child array stays empty until Init replaces it; the routing paths only index it
			// once initialized is true.
			this.nodes = Array.Empty<PartitionNode?>();
			this.lockInited = new object();
			this.lockStart = new object();

			// The capacity level, shifted by an embedded offset, selects one of four presets; an
			// offset result of 2, or any unlisted value, takes the default preset.
			switch ((byte)capacity - EmbeddedData.ReadInt32(448))
			{
				case 0:
					this.start = new List<IBalance>(EmbeddedData.ReadInt32(452));
					this.splits = (byte)EmbeddedData.ReadInt32(456);
					this.overflow = EmbeddedData.ReadInt32(460);
					break;
				case 1:
					this.start = new List<IBalance>(EmbeddedData.ReadInt32(464));
					this.splits = (byte)EmbeddedData.ReadInt32(468);
					this.overflow = EmbeddedData.ReadInt32(472);
					break;
				case 3:
					this.start = new List<IBalance>(EmbeddedData.ReadInt32(476));
					this.splits = (byte)EmbeddedData.ReadInt32(480);
					this.overflow = EmbeddedData.ReadInt32(484);
					break;
				default:
					this.start = new List<IBalance>(EmbeddedData.ReadInt32(488));
					this.splits = (byte)EmbeddedData.ReadInt32(492);
					this.overflow = EmbeddedData.ReadInt32(496);
					break;
			}

			this.capacity = capacity;
			// A depth at or above the embedded limit is replaced by a fixed embedded value.
			this.Depth = (byte)(depth < EmbeddedData.ReadInt32(500) ? depth : EmbeddedData.ReadInt32(504));
			this.unique = unique;

			// The selector is chosen once per node from a constant shift test and never changes
			// afterwards.
			if ((byte)(EmbeddedData.ReadInt32(508) >> EmbeddedData.ReadInt32(512)) == 0)
			{
				this.selector = this.ZeroShift;
				return;
			}

			this.selector = this.RightShift;
		}

		/// <summary>Child nodes allocated by this node. Does not include self.</summary>
		private PartitionNode?[] nodes;
		/// <summary>Object used when the node is split.</summary>
		private readonly object lockInited;
		/// <summary>Object used when sorting the <see cref="start" /> collection.</summary>
		private readonly object lockStart;

		/// <summary>Specifies the capacity of this instance.</summary>
		public PriorityLevel2 Capacity => this.capacity;

		/// <summary>Number of nodes split for each depth.</summary>
		public byte Splits => this.splits;

		/// <summary>Number of items held before the node is split.</summary>
		public int Overflow => this.overflow;

		/// <summary>Zero index distance from root node.</summary>
		public byte Depth
		{
			get => this.depth;
			private set => this.depth = value;
		}

		/// <summary>When <see langword="true" /> duplicates are not allowed.</summary>
		public bool Unique => this.unique;

		/// <summary>Adds an item, or returns the equal item already held.</summary>
		/// <param name="item">Item to add.</param>
		/// <returns>The item held by the node.</returns>
		public IBalance AddOrSplit(IBalance item)
		{
			if (this.initialized)
			{
				return this.TreeAdd(item);
			}

			if (!this.sorted)
			{
				this.Sort();
			}

			lock (this.lockStart)
			{
				if (this.initialized)
				{
					return this.TreeAdd(item);
				}

				int index = this.start.BinarySearch(item);

				// In a unique node a match is refused with an exception instead of being returned.
				if (index >= EmbeddedData.ReadInt32(196) && this.Unique)
				{
					throw new IncidentException(IdentityFactory.Get("GYXKV4V4"), Array.Empty<string>());
				}

				if (index >= EmbeddedData.ReadInt32(200))
				{
					return this.start[index];
				}

				// A miss gives the bitwise complement of the insertion point, so ~index is the
				// position that keeps the list sorted.
				this.start.Insert(~index, item);

				// The list may exceed Overflow by one before a split is tried; if Init declines at the
				// depth limit, the list keeps growing and later inserts try again.
				if (this.start.Count <= this.Overflow)
				{
					return item;
				}
			}

			// Init rechecks initialized under this lock, so two callers that both pass the
			// overflow test split the node only once.
			lock (this.lockInited)
			{
				this.Init();
			}

			return item;
		}

		/// <summary>
		/// Looks up without inserting, returning the held equal item or null, through the list
		/// before the split and the selected child after it.
		/// </summary>
		public IBalance? Find(IBalance item)
		{
			if (this.initialized)
			{
				return this.TreeRetrieve(item);
			}

			if (!this.sorted)
			{
				this.Sort();
			}

			lock (this.lockStart)
			{
				if (this.initialized)
				{
					return this.TreeRetrieve(item);
				}

				int index = this.start.BinarySearch(item);
				return index >= EmbeddedData.ReadInt32(208) ? this.start[index] : null;
			}
		}

		/// <summary>Gets the fill statistics of this node and its child nodes.</summary>
		/// <returns>Statistics of the node.</returns>
		public ITreeNode ExportStatistics()
		{
			var gaps = new Collection<ITreeNode>();

			if (!this.initialized)
			{
				// An unsplit node reports its depth, a fixed marker and its list count, with no
				// children.
				return new DepthNode(this.Depth, (char)EmbeddedData.ReadInt32(212), this.start.Count, gaps);
			}

			long free = EmbeddedData.ReadInt32(216);

			// Null slots are skipped, and each child's total is added to free, so a node reports
			// every record below it.
			for (int index = EmbeddedData.ReadInt32(220); index < this.nodes.Length; index += EmbeddedData.ReadInt32(228))
			{
				var inital = this.nodes[index];

				if (inital == null)
				{
					continue;
				}

				var node = inital.ExportStatistics();
				// The tag character comes from the slot index plus an embedded offset, so the
				// statistics keep each child's position.
				var order = (char)(ushort)(index + EmbeddedData.ReadInt32(224));

				gaps.Add(new DepthNode(node.Depth, order, node.Count, node.Dense));
				free += node.Count;
			}

			return new DepthNode(this.Depth, (char)EmbeddedData.ReadInt32(232), free, gaps);
		}

		private void Sort()
		{
			lock (this.lockStart)
			{
				// Multiple threads could attempt to complete this function as we wait for lock.
				if (this.sorted)
				{
					return;
				}

				// Sort and BinarySearch both use the items' default comparer, so lookups depend on
				// that ordering.
				this.start.Sort();
				this.sorted = EmbeddedData.ReadInt32(240) != 0;
			}
		}

		private IBalance? TreeRetrieve(IBalance item)
		{
			// A key that maps to an empty slot raises an exception instead of returning null.
			var target = this.nodes[this.selector(item.Key)];

			if (target == null)
			{
				throw new IncidentException(IdentityFactory.Get("E310IW31"), Array.Empty<string>());
			}

			return target.Find(item);
		}

		private void Init()
		{
			if (this.initialized)
			{
				return;
			}

			if (this.Depth + EmbeddedData.ReadInt32(244) > EmbeddedData.ReadInt32(248))
			{
				return;
			}

			var nodes = new PartitionNode?[EmbeddedData.ReadInt32(252)];

			// The assignment inside the argument raises this node's own Depth before the children
			// are built, so the children and this node's later selector calls use the new depth.
			nodes[EmbeddedData.ReadInt32(256)] = new PartitionNode(this.Capacity, this.Depth = (byte)(this.Depth + EmbeddedData.ReadInt32(260)), this.Unique);

			// Slot offsets step by four through the embedded table; each entry names one child
			// index to fill.
			for (int slot = 264; slot <= 400; slot += 4)
			{
				nodes[EmbeddedData.ReadInt32(slot)] = new PartitionNode(this.Capacity, this.Depth, this.Unique);
			}

			// The array is stored before the records are re-added because TreeAdd reads
			// this.nodes.
			this.nodes = nodes;

			lock (this.lockStart)
			{
				foreach (var item in this.start)
				{
					_ = this.TreeAdd(item);
				}

				// initialized is set only after every record has moved to a child.
				this.start.Clear();
				this.initialized = EmbeddedData.ReadInt32(404) != 0;
			}
		}

		private IBalance TreeAdd(IBalance item)
		{
			var target = this.nodes[this.selector(item.Key)];

			if (target == null)
			{
				throw new IncidentException(IdentityFactory.Get("PN3J0LQ7"), Array.Empty<string>());
			}

			return target.AddOrSplit(item);
		}

		private int ZeroShift(long key)
		{
			// The shift amount comes from the depth times an embedded factor, masked. The result
			// is cut to a byte and offset to give the slot, so each depth selects on different key
			// bits.
			return (byte)(key << ((this.Depth - EmbeddedData.ReadInt32(412)) * EmbeddedData.ReadInt32(416) & EmbeddedData.ReadInt32(420))) - EmbeddedData.ReadInt32(424);
		}

		private int RightShift(long key)
		{
			return (byte)(key >> ((this.Depth - EmbeddedData.ReadInt32(428)) * EmbeddedData.ReadInt32(432) & EmbeddedData.ReadInt32(436))) - EmbeddedData.ReadInt32(440);
		}

		/// <summary>Selects the child node index for a key.</summary>
		/// <param name="key">Key of the item.</param>
		/// <returns>Index of the child node.</returns>
		private delegate int BucketSelector(long key);
	}
}
