/*
 * Turns a list of where-clauses into a list of records. Each clause names a class-qualified field,
 * which the planner resolves to a single contract node. The matching Prediction method answers the
 * clause's comparison by walking that node's ordered values and gathering their segments for the
 * given path. Every Prediction method returns records sorted and without duplicates, inserting
 * each at its BinarySearch position, so MergeRecords and ListExclude can combine lists in one pass
 * over ascending Record.Sequence() values. Negated comparisons take every record from node.Filter and
 * remove the positive matches.
 */
using System;
using System.Collections.Generic;
using BelteRia.Bind.Interfaces;
using BelteRia.Identity;
using BelteRia.Reference;

namespace Ledger
{
    public static class CriteriaResolver
    {
        /// <summary>
        /// Each clause's result is merged into the running result in order, using that clause's own
        /// union: Or gives a union and anything else an intersection with what came before.
        /// Clauses are applied strictly left to right with no precedence, so A or B and C is
        /// evaluated as (A or B) and C.
        /// </summary>
        public static ICollection<IQuotaRecord> ResolveRecords(IQueryPlanner planner, ShortId classId, BindPath path, IEnumerable<IWhere> e)
        {
            // Copied into a list so the enumerable is read once and the clauses can be indexed.
            var where = new List<IWhere>(e);

            var ret = new List<IQuotaRecord>();
            if (where.Count == 0)
            {
                // With no criteria, the class is resolved with an empty projection, so ElementGet
                // takes its classId branch and every element found for the path is returned.
                ret = new List<IQuotaRecord>(ElementGet(planner, classId, Array.Empty<string>()).FindElements(path));
                return ret;
            }
            for (var i = 0; i < where.Count; i++)
            {
                if (string.IsNullOrWhiteSpace(where[i].ClassId))
                    throw new ApplicationException("Digest.Reader.Where.ClassId is a required field");
                if (string.IsNullOrWhiteSpace(where[i].Field))
                    throw new ApplicationException("Digest.Reader.Where.Field is a required field");
                // Qualified name; for example, class Order with field Total gives Order.Total. The
                // planner receives it as-is and, unless it reports read-only, also upper-cased.
                var field = $"{where[i].ClassId}.{where[i].Field}";
                var descriptor =
                    planner.Apply(field, planner.IsReadOnly() ? field : field.ToUpper());
                if (descriptor == null)
                    throw new ApplicationException($"Digest.Reader.Where.Field '{field}' not found");
                // More than one matching node is an error; otherwise the first node is the one
                // used.
                var nodes = new List<IContractNode>(descriptor.Items());
                if (nodes.Count > 1)
                    throw new ApplicationException($"Digest.Reader.Where.Field '{field}' is ambiguous, {nodes.Count} matches found");

                var node = nodes[0];

                // Values are copied so the Prediction methods can check their count and index
                // them.
                var s = new List<object>(where[i].Criteria);
                List<IQuotaRecord> r;
                // GreaterThanOrEqualTo and NotLesserThan share one handler, as do
                // LesserThanOrEqualTo and NotGreaterThan.
                switch (where[i].Equate)
                {
                    case Equate.EqualTo: r = PredictionEqualTo(node, s, path); break;
                    case Equate.NotEqualTo: r = PredictionNotEqualTo(node, s, path); break;
                    case Equate.GreaterThan: r = PredictionGreaterThan(node, s, path); break;
                    case Equate.GreaterThanOrEqualTo:
                    case Equate.NotLesserThan: r = PredictionGreaterThanOrEqualTo(node, s, path); break;
                    case Equate.LesserThan: r = PredictionLesserThan(node, s, path); break;
                    case Equate.LesserThanOrEqualTo:
                    case Equate.NotGreaterThan: r = PredictionLesserThanOrEqualTo(node, s, path); break;
                    case Equate.Between: r = PredictionBetween(node, s, path); break;
                    case Equate.NotBetween: r = PredictionNotBetween(node, s, path); break;
                    case Equate.Like: throw new NotImplementedException("Digest.Reader.Like predicate not implemented");
                    case Equate.NotLike: throw new NotImplementedException("Digest.Reader.NotLike predicate not implemented");
                    case Equate.In: r = PredictionIn(node, s, path); break;
                    case Equate.NotIn: r = PredictionNotIn(node, s, path); break;
                    default: throw new ArgumentOutOfRangeException();
                }

                // An Or clause with no matches leaves the running result as it is; any other
                // clause with no matches empties it through the intersection below.
                if (r.Count == 0 && where[i].Union == Union.Or) continue;
                // The first clause's result becomes the running result. Later results are merged
                // with the shorter of the two lists passed first.
                if (i == 0) ret = r;
                else
                    ret = MergeRecords(ret.Count <= r.Count ? ret : r, ret.Count <= r.Count ? r : ret,
                        where[i].Union == Union.Or);
            }
            
            return ret;
        }

        /// <summary>
        /// Merges two lists sorted by ascending Record.Sequence() in one pass. For a union, every record
        /// from both lists is kept once; otherwise only records whose id appears in both are kept.
        /// Example: ids [1,3,5] and [3,4] give [1,3,4,5] as a union and [3] as an intersection.
        /// </summary>
        public static List<IQuotaRecord> MergeRecords(List<IQuotaRecord> a, List<IQuotaRecord> b, bool union)
        {
            var ret = new List<IQuotaRecord>();

            if (union)
            {
                // A union with an empty side is the other list itself, returned without copying.
                if ((a.Count == 0 || b.Count == 0))
                {
                    if (a.Count != 0) return a;
                    return b;
                }
            }

            var ai = 0;
            var bi = 0;

            while (ai < a.Count && bi < b.Count)
            {
                // Equal ids add the record from a only, so a record present in both lists appears
                // once in the result.
                switch (a[ai].Record.Sequence().CompareTo(b[bi].Record.Sequence()))
                {
                    case -1:
                        if (union) ret.Add(a[ai]);
                        ai++;
                        break;
                    case 1:
                        if (union) ret.Add(b[bi]);
                        bi++;
                        break;
                    default:
                        ret.Add(a[ai]);
                        ai++;
                        bi++;
                        break;
                }
                // Once b is used up, no further id in a can match. The union appends the rest of a
                // below, and the intersection is already finished.
                if (bi == b.Count) break;
            }

            if (!union) return ret; // intersection is complete at this point
            // At most one of these tails has records left, since the loop ends as soon as either
            // list runs out.
            for (; ai < a.Count; ai++) ret.Add(a[ai]);
            for (; bi < b.Count; bi++) ret.Add(b[bi]);

            return ret;
        }

        /// <summary>
        /// Finds the element a query reads from. With a projection, only its first name is resolved
        /// through the planner to a single contract node, and that node's parent is returned.
        /// Otherwise the class id, as a string, is resolved to a single element. A missing or
        /// ambiguous name raises ApplicationException.
        /// </summary>
        static IElement ElementGet(IQueryPlanner planner, ShortId classId, IReadOnlyList<string> projection)
        {
            if (projection.Count != 0)
            {
                var projectionedName = projection[0];
                var descriptor = planner.Apply(planner.Compose(projectionedName, projectionedName));
                if (descriptor == null)
                    throw new ApplicationException(
                        $"Digest.Reader Projection '{projectionedName}' comparison not found, match is case sensitive");
                var nodes = new List<IContractNode>(descriptor.Items());
                if (nodes.Count > 1)
                    throw new ApplicationException(
                        $"Digest.Reader Projection '{projectionedName}' is ambiguous, {nodes.Count} matches found");
                return nodes[0].GetParent();
            }
            else
            {
                var source = planner.Transform(planner.Build(classId.ToString(), classId.ToString()));
                if (source == null)
                    throw new ApplicationException($"Digest.Reader IReadApi.ClassId '{classId}' comparison not found, match is case sensitive");
                var elements = new List<IElement>(source.GetItems());
                if (elements.Count > 1)
                    throw new ApplicationException($"Digest.Reader IReadApi.ClassId '{classId}' is ambiguous, {elements.Count} matches found");
                return elements[0];
            }
        }

        /// <summary>
        /// Looks up the single value's entry on the node. A value the node does not hold gives an
        /// empty list rather than an error.
        /// </summary>
        static List<IQuotaRecord> PredictionEqualTo(IContractNode node, IReadOnlyList<object> values, BindPath path)
        {
            if (values.Count != 1) throw new Exception($"EqualTo criteria contains {values.Count} when 1 was expected");
            var source = node.GetChild(values[0]);
            return source == null ? new List<IQuotaRecord>() : new List<IQuotaRecord>(source.GetSegments(path));
        }
        /// <summary>
        /// IndexOf follows the BinarySearch convention, returning the complement of the insertion
        /// point for a missing value, as the ~i below shows. With node values [10,20,30], 20 is
        /// found at 1 and the scan starts at 2, while 25 gives ~2, which becomes 2. Both return
        /// only the records of 30.
        /// </summary>
        static List<IQuotaRecord> PredictionGreaterThan(IContractNode node, IReadOnlyList<object> values, BindPath path)
        {
            if (values.Count != 1)
                throw new Exception($"GreaterThan criteria contains {values.Count} when 1 was expected");
            var i = node.IndexOf(values[0]);
            if (i >= 0)
                i++; // We need the next one up, matching ones are excluded.
            else
                i = ~i;
            // The value is at or above the largest held value, so nothing is greater.
            if (i >= node.GetCount()) return new List<IQuotaRecord>();

            return PredictionGetAfter(node, i, path);
        }
        /// <summary>
        /// A found value starts the scan at its own index, and a missing one at its insertion
        /// point: with [10,20,30], 20 starts at 1 and 25 at 2. An insertion point past the end
        /// makes PredictionGetAfter loop zero times.
        /// </summary>
        static List<IQuotaRecord> PredictionGreaterThanOrEqualTo(IContractNode node, IReadOnlyList<object> values, BindPath path)
        {
            if (values.Count != 1)
                throw new Exception($"GreaterThan criteria contains {values.Count} entries when 1 was expected");
            var i = node.IndexOf(values[0]);
            if (i < 0)
                i = ~i; // Look for next or >value
            
            return PredictionGetAfter(node, i, path);
        }
        /// <summary>
        /// The last included index is one below the match or the insertion point. With [10,20,30],
        /// 20 gives 0 and collects 10; 25 gives 1 and collects 10 and 20; 5 gives -1 and returns an
        /// empty list.
        /// </summary>
        static List<IQuotaRecord> PredictionLesserThan(IContractNode node, IReadOnlyList<object> values, BindPath path)
        {
            if (values.Count != 1)
                throw new Exception($"GreaterThan criteria contains {values.Count} entries when 1 was expected");
            var i = node.IndexOf(values[0]);
            if (i >= 0)
                i--; // Matching ones are excluded.
            else
            {
                i = ~i;
                i--;
            }
            if (i < 0) return new List<IQuotaRecord>();

            return PredictionGetBefore(node, i, path);
        }
        /// <summary>
        /// A found value keeps its own index as the last one included. A missing value uses the
        /// index just below its insertion point, so 25 in [10,20,30] includes everything up to 20.
        /// </summary>
        static List<IQuotaRecord> PredictionLesserThanOrEqualTo(IContractNode node, IReadOnlyList<object> values, BindPath path)
        {
            if (values.Count != 1)
                throw new Exception($"GreaterThan criteria contains {values.Count} entries when 1 was expected");
            var i = node.IndexOf(values[0]);
            if (i < 0)
            {
                i = ~i; // Look for next or <value
                i--;
            }
            if (i < 0) return new List<IQuotaRecord>();

            return PredictionGetBefore(node, i, path);
        }
        /// <summary>
        /// Returns all records at the node for the path, minus those holding the value; if the
        /// value is absent, every record is returned. The matches are sorted and de-duplicated
        /// first because ListExclude walks both lists in order.
        /// </summary>
        static List<IQuotaRecord> PredictionNotEqualTo(IContractNode node, IReadOnlyList<object> values, BindPath path)
        {
            if (values.Count != 1)
                throw new Exception($"NotEqualTo criteria contains {values.Count} entries when 1 was expected");
            var source = node.GetChild(values[0]);
            if (source == null) return new List<IQuotaRecord>(node.Filter(path));
            var ret = new List<IQuotaRecord>();
            foreach (var l in source.GetSegments(path))
            {
                var j = ret.BinarySearch(l);
                if (j < 0) ret.Insert(~j, l);
            }

            return ListExclude(new List<IQuotaRecord>(node.Filter(path)), ret);
        }
        /// <summary>
        /// Collects records for every node index from the position of the first value through the
        /// position of the second, inclusive, inserting each record once in sorted order. As in
        /// GreaterThanOrEqualTo and LesserThanOrEqualTo, a missing first value starts at its
        /// insertion point and a missing second value ends just below its own: with [10,20,30],
        /// 15 to 25 collects only 20, and 12 to 18 nothing. The first position must not exceed
        /// the second.
        /// </summary>
        static List<IQuotaRecord> PredictionBetween(IContractNode node, IReadOnlyList<object> values, BindPath path)
        {
            if (values.Count != 2)
                throw new Exception($"Between criteria contains {values.Count} entries when 2 were expected");
            var from = node.IndexOf(values[0]);
            var to = node.IndexOf(values[1]);
            // Two missing bounds with one insertion point lie between the same held values, so no
            // value falls in the range.
            if (from < 0 && from == to) return new List<IQuotaRecord>();
            if (from < 0) from = ~from; // A missing lower bound starts at its insertion point
            if (to < 0) to = ~to - 1; // and a missing upper bound ends just below its own.

            if (from > to) throw new Exception($"Between From must be less than or equal to Between To");
            var ret = new List<IQuotaRecord>();

            for (var i = from; i <= to; i++)
            {
                var source = node.GetChild(i);
                if (source == null) continue;
                foreach (var l in source.GetSegments(path))
                {
                    var j = ret.BinarySearch(l);
                    if (j < 0) ret.Insert(~j, l);
                }
            }

            return ret;
        }
        
        /// <summary>
        /// Uses the same range collection as PredictionBetween, then removes those records from all
        /// records of the node for the path.
        /// </summary>
        static List<IQuotaRecord> PredictionNotBetween(IContractNode node, IReadOnlyList<object> values, BindPath path)
        {
            if (values.Count != 2)
                throw new Exception($"NotBetween criteria contains {values.Count} entries when 2 were expected");
            var from = node.IndexOf(values[0]);
            var to = node.IndexOf(values[1]);
            // Two missing bounds with one insertion point lie between the same held values, so no
            // value falls in the range.
            if (from < 0 && from == to) return new List<IQuotaRecord>(node.Filter(path));
            if (from < 0) from = ~from; // A missing lower bound starts at its insertion point
            if (to < 0) to = ~to - 1; // and a missing upper bound ends just below its own.

            if (from > to) throw new Exception($"NotBetween From must be less than or equal to NotBetween To");
            var ret = new List<IQuotaRecord>();

            for (var i = from; i <= to; i++)
            {
                var source = node.GetChild(i);
                if (source == null) continue;
                foreach (var l in source.GetSegments(path))
                {
                    var j = ret.BinarySearch(l);
                    if (j < 0) ret.Insert(~j, l);
                }
            }

            return ListExclude(new List<IQuotaRecord>(node.Filter(path)), ret);
        }

        /// <summary>
        /// Returns the union of the records of each listed value. Values the node lacks are
        /// skipped, and an empty list of values matches nothing.
        /// </summary>
        static List<IQuotaRecord> PredictionIn(IContractNode node, IReadOnlyCollection<object> values, BindPath path)
        {
            var ret = new List<IQuotaRecord>();
            if (values.Count == 0)
                return ret;
            
            foreach (var value in values)
            {
                var source = node.GetChild(value);
                if (source == null) continue;
                foreach (var l in source.GetSegments(path))
                {
                    var j = ret.BinarySearch(l);
                    if (j < 0) ret.Insert(~j, l);
                }
            }

            return ret;
        }
        /// <summary>
        /// Returns all records for the path except those holding any listed value. Unlike In, an
        /// empty list of values is rejected.
        /// </summary>
        static List<IQuotaRecord> PredictionNotIn(IContractNode node, IReadOnlyCollection<object> values, BindPath path)
        {
            if (values.Count == 0) throw new Exception($"NotIn criteria expects at least one entry");
            var ret = new List<IQuotaRecord>();
            foreach (var value in values)
            {
                var source = node.GetChild(value);
                if (source == null) continue;
                foreach (var l in source.GetSegments(path))
                {
                    var j = ret.BinarySearch(l);
                    if (j < 0) ret.Insert(~j, l);
                }
            }

            return ListExclude(new List<IQuotaRecord>(node.Filter(path)), ret);
        }

        /// <summary>
        /// Gathers the records of every node index from offset to the end into one sorted,
        /// duplicate-free list. ComparisonGet is called here with the position i rather than with a
        /// value.
        /// </summary>
        static List<IQuotaRecord> PredictionGetAfter(IContractNode node, int offset, BindPath path)
        {
            var ret = new List<IQuotaRecord>();
            var i = offset;
            for (; i < node.GetCount(); i++)
            {
                var source = node.GetChild(i);
                if (source == null) continue;
                foreach (var l in source.GetSegments(path))
                {
                    var j = ret.BinarySearch(l);
                    if (j < 0) ret.Insert(~j, l);
                }
            }

            return ret;
        }
        /// <summary>
        /// Gathers the records of node indexes 0 through offset inclusive, so callers pass the last
        /// index to keep, not a count.
        /// </summary>
        static List<IQuotaRecord> PredictionGetBefore(IContractNode node, int offset, BindPath path)
        {
            var ret = new List<IQuotaRecord>();
            for (var i = 0; i <= offset; i++)
            {
                var source = node.GetChild(i);
                if (source == null) continue;
                foreach (var l in source.GetSegments(path))
                {
                    var j = ret.BinarySearch(l);
                    if (j < 0) ret.Insert(~j, l);
                }
            }

            return ret;
        }

        /// <summary>
        /// Returns the records of a whose id is not in b, walking both lists in ascending
        /// Record.Sequence() order. Example: ids [1,2,3,4] minus [2,4,7] give [1,3]. When b is empty, a
        /// itself is returned.
        /// </summary>
        static List<IQuotaRecord> ListExclude(List<IQuotaRecord> a, IReadOnlyList<IQuotaRecord> b)
        {
            var ret = new List<IQuotaRecord>();
            if (b.Count == 0) return a;

            var ai = 0;
            var bi = 0;
            while (ai < a.Count)
            {
                // Once b is used up, every remaining record in a is kept.
                if (bi == b.Count)
                {
                    ret.Add(a[ai]);
                    ai++;
                    continue;
                }

                switch (a[ai].Record.Sequence().CompareTo(b[bi].Record.Sequence()))
                {
                    case -1:
                        ret.Add(a[ai]);
                        ai++;
                        break;
                    // b's id is smaller than a's current id and cannot match anything later in a,
                    // so only b advances.
                    case 1:
                        bi++;
                        break;
                    default:
                        ai++;
                        bi++;
                        break;
                }
            }

            return ret;
        }
    }
}
