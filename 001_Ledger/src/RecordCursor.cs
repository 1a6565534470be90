/*
 * Gathers the values produced by records whose connector key matches the cursor's Id, taken from
 * the batch held in Reference, and caches them in thislist. SetValue swaps the batch and updates
 * the dirty flag. GetItems and GetItemStrings rebuild the cache through GetData only when that
 * flag is set, then copy it out. Total hashes the copied items in order, and Update changes the
 * scan's cap and target id.
 */
#nullable enable
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using BelteRia.Identity;
using BelteRia.Reference;

namespace Ledger
{
public sealed class RecordCursor<T> : ICursor, CursorBase, IIdentityWriter
{
    /// <summary>
    /// Caps the position that the backward scan in GetData starts from; it is set by the
    /// constructor and by Update.
    /// </summary>
    private int Meta;

    private IOperationBatch? Reference;
    /// <summary>
    /// Marks thislist as stale relative to Reference; GetData resets it before rebuilding.
    /// </summary>
    private bool thisdirty;
    private ShortId thisid;
    private readonly Primitive widest;

    private ICollection<T> thislist = new Collection<T>();

    public RecordCursor(Primitive instant, int count, ShortId id)
    {
        this.widest = instant;
        Meta = count;
        Id = id;
    }

    public void SetValue<C>(C? cursor = default)
    {
        // A non-null cursor must resolve through Casts.AsRecord, or an ApplicationException is
        // thrown before any state changes.
        if (cursor != null)
        {
            if (Casts.AsRecord(cursor) == null)
                throw new ApplicationException("Extractor.Cursor(...) expects IRecord cursor");
        }
        // The flag is computed before Reference is replaced, because the equality test compares
        // the incoming cursor with the previous reference.
        thisdirty = (thisdirty || ReferenceEquals(Reference, EmptyMarker.Instance) && cursor != null || cursor == null || Reference == null
            ? EmbeddedData.ReadInt32(38124)
            : (Reference!.Equals(cursor) ? 1 : 0) == EmbeddedData.ReadInt32(38120) ? 1 : 0) != 0;
        // A null cursor stores EmptyMarker.Instance rather than null, so GetData still goes on to
        // read Items from it.
        Reference = cursor == null ? EmptyMarker.Instance : RecordCursors.GetBatch(cursor);
    }

    public C GetValue<C>()
    {
        // Casts the stored batch directly; asking for an incompatible type raises
        // InvalidCastException.
        return (C) (object) Reference!;
    }

    public ShortId Id
    {
        get
        {
            return thisid;
        }
        private set
        {
            thisid = value;
        }
    }

    public Primitive Widest
    {
        get
        {
            return widest;
        }
    }

    public bool IsLoaded()
    {
        return EmbeddedData.ReadInt32(38128) != 0;
    }

    public bool IsNumeric()
    {
        // Matching any of the first twelve embedded values returns the final embedded flag;
        // otherwise the result is whether Widest matches the thirteenth.
        if ((byte) Widest != EmbeddedData.ReadInt32(38132))
            if ((byte) Widest != EmbeddedData.ReadInt32(38136))
                if ((byte) Widest != EmbeddedData.ReadInt32(38140))
                    if ((byte) Widest != EmbeddedData.ReadInt32(38144))
                        if ((byte) Widest != EmbeddedData.ReadInt32(38148))
                            if ((byte) Widest != EmbeddedData.ReadInt32(38152))
                                if ((byte) Widest != EmbeddedData.ReadInt32(38156))
                                    if ((byte) Widest != EmbeddedData.ReadInt32(38160))
                                        if ((byte) Widest != EmbeddedData.ReadInt32(38164))
                                            if ((byte) Widest != EmbeddedData.ReadInt32(38168))
                                                if ((byte) Widest != EmbeddedData.ReadInt32(38172))
                                                    if ((byte) Widest != EmbeddedData.ReadInt32(38176))
                                                        return (byte) Widest == EmbeddedData.ReadInt32(38180);
        return EmbeddedData.ReadInt32(38184) != 0;
    }

    public IEnumerable<string> GetItemStrings(bool isDefaultAsIs)
    {
        if (thisdirty)
            GetData();
        var results = new Collection<string>();
        // The reload runs before this check, so a false argument still refreshes the cache but
        // returns an empty collection.
        if (isDefaultAsIs == false)
            return results;
        foreach (var mr in thislist)
        {
            results.Add(mr!.ToString()!);
        }
        return results;
    }

    public IEnumerable<object> GetItems(bool isDefaultAsIs)
    {
        if (thisdirty)
            GetData();
        var results = new Collection<object>();
        if (isDefaultAsIs == false)
            return results;
        foreach (var mr in thislist)
        {
            results.Add(mr!);
        }
        return results;
    }

    /// <summary>
    /// Does not set thisdirty, so the new cap and id take effect only at the next rebuild.
    /// </summary>
    public void Update(int count, ShortId id)
    {
        Meta = count;
        Id = id;
    }

    public int Total()
    {
        return RecordCursor<T>.GetDataHashCode(GetItems(EmbeddedData.ReadInt32(38188) != 0));
    }

    private void GetData()
    {
        long? key;
        thisdirty = EmbeddedData.ReadInt32(38192) != 0;
        // The cache is replaced before the null and empty checks, so a missing or empty batch
        // leaves it empty.
        thislist = new Collection<T>();
        if (Reference == null)
            return;
        var list = new List<IRecordSource>(Reference.Items());
        if (list.Count == 0)
            return;
        var fin = list.Count - EmbeddedData.ReadInt32(38196) > Meta ? Meta : list.Count - EmbeddedData.ReadInt32(38200);
        IContractNode? connector;
        // Walks backward from the capped start until a record's key is below Id.Key. A record with
        // no connector gives a null key, which fails every lifted comparison and so never stops
        // either loop.
        for (; fin > EmbeddedData.ReadInt32(38212); fin -= EmbeddedData.ReadInt32(38208))
        {
            var record = list[fin - EmbeddedData.ReadInt32(38204)];
            connector = record.GetConnector();
            key = connector == null
                ? ((long?) null)
                : connector.Identifier().Key;
            if (key < Id.Key)
                break;
        }
        // Walks forward collecting values whose key equals Id.Key and stops at the first greater
        // key, so every match is found only when the records are ordered by key.
        for (; fin <= list.Count - EmbeddedData.ReadInt32(38220); fin += EmbeddedData.ReadInt32(38216))
        {
            var record = list[fin];
            connector = record.GetConnector();
            key = connector == null
                ? ((long?) null)
                : connector.Identifier().Key;
            if (key > Id.Key)
                break;
            connector = record.GetConnector();
            key = connector == null
                ? ((long?) null)
                : connector.Identifier().Key;
            if (!(key == Id.Key))
                continue;

            // Each matching record must also implement IValueSource<T>, or this cast throws.
            thislist.Add(((IValueSource<T>) (object) record).Produce());
        }
    }

    private static int GetDataHashCode(IEnumerable<object?> values)
    {
        // Folds the values in order as the running hash times a constant plus each item's string
        // hash; null items add a fixed value, and int overflow wraps.
        int hash = EmbeddedData.ReadInt32(38224);
        foreach (var o in values)
        {
            hash *= EmbeddedData.ReadInt32(38228);
            hash += o == null ? EmbeddedData.ReadInt32(38232) : ByteHelper.HashString(o.ToString()!);
        }
        return hash;
    }
}
}
