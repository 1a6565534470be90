using System;
using BelteRia.Reference;
using Ledger;
using Xunit;

namespace Backend.Tests.Ledger;

public class OperatorEvaluatorTests
{
    [Fact]
    public void EvaluateOperator_computes_checked_and_flags_float_overflow()
    {
        Assert.Equal(5, OperatorEvaluator.EvaluateOperator(2, "3", OperatorKind.Add, Primitive.I32, out bool overflow));
        Assert.False(overflow);
        Assert.Equal((byte)1, OperatorEvaluator.EvaluateOperator(7, 3, OperatorKind.Remainder, Primitive.U8, out _));
        Assert.Throws<OverflowException>(() => OperatorEvaluator.EvaluateOperator(int.MaxValue, 1, OperatorKind.Add, Primitive.I32, out _));
        OperatorEvaluator.EvaluateOperator(1e308, 10.0, OperatorKind.Multiply, Primitive.F64, out overflow);
        Assert.True(overflow);
        Assert.Throws<Exception>(() => OperatorEvaluator.EvaluateOperator("a", "b", OperatorKind.Subtract, Primitive.String, out _));
    }
}
