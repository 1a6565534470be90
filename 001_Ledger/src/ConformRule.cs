/*
 * Stores two cursors, an operator, a negate flag and a comparison type that is fixed in the
 * constructor. IsMatch reads both cursors into lists, checks how many items each returned, and
 * passes the selected items with that type to ComparisonOperators.Compare.
 */
using System.Collections.Generic;
using Ledger;

namespace Ledger;

public sealed class ConformRule : IBinaryExpression
{
    private readonly ICursor _left;
    private readonly ICursor _right;
    private readonly OperatorKind _operator;
    /// <summary>
    /// Set once in the constructor and used for every IsMatch call.
    /// </summary>
    private readonly BelteRia.Reference.Primitive widest;
    private readonly bool _negate;

    public ConformRule(ICursor a, ICursor b, OperatorKind e, bool k)
    {
        _left = a;
        _right = b;
        _operator = e;
        _negate = k;

        // Certain pairs of primitive kinds, given by stored constants, get a fixed comparison type
        // instead of the larger of the two.
        if ((byte)CursorWidest.GetPrimitive(a) == EmbeddedData.ReadInt32(4488) && (byte)CursorWidest.GetPrimitive(b) == EmbeddedData.ReadInt32(4492)
            || (byte)CursorWidest.GetPrimitive(a) == EmbeddedData.ReadInt32(4496) && (byte)CursorWidest.GetPrimitive(b) == EmbeddedData.ReadInt32(4500))
        {
            widest = (BelteRia.Reference.Primitive)EmbeddedData.ReadInt32(4504);
            return;
        }

        // In all other cases the kind with the higher enum value is used.
        widest = CursorWidest.GetPrimitive(a) > CursorWidest.GetPrimitive(b) ? CursorWidest.GetPrimitive(a) : CursorWidest.GetPrimitive(b);
    }

    public ICursor Left => _left;
    public ICursor Right => _right;
    public OperatorKind Operator => _operator;
    public BelteRia.Reference.Primitive Widest => widest;
    public bool Negate => _negate;

    public bool IsMatch()
    {
        // Both cursors are read into lists so their counts can be checked before anything is
        // compared.
        var leftMethods = new List<object>(Left.GetItems(EmbeddedData.ReadInt32(4444) != 0));
        var rightMethods = new List<object>(Right.GetItems(EmbeddedData.ReadInt32(4448) != 0));

        if (leftMethods.Count != EmbeddedData.ReadInt32(4452))
        {
            throw new Exception($"Method.Conform Left method contains {leftMethods.Count} when 1 expected. MultiValue fields not currently supported");
        }
            
        if (rightMethods.Count != EmbeddedData.ReadInt32(4464))
        {
            throw new Exception($"Method.Conform Right method contains {rightMethods.Count} when 1 expected. MultiValue fields not currently supported");
        }

        var methodConforms = ComparisonOperators.Compare(leftMethods[EmbeddedData.ReadInt32(4476)], rightMethods[EmbeddedData.ReadInt32(4480)], Operator, Widest);

        if (!Negate)
        {
            return methodConforms;
        }

        // With negation on, the result is compared against a stored constant instead of being
        // flipped directly.
        return (methodConforms ? 1 : 0) == EmbeddedData.ReadInt32(4484);
    }
}
