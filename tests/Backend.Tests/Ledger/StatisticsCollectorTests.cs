using System;
using System.Reflection;
using BelteRia.Bind.Interfaces;
using Ledger;
using Xunit;

namespace Backend.Tests.Ledger;

public class StatisticsCollectorTests
{
    public class UnusedClient : DispatchProxy
    {
        protected override object? Invoke(MethodInfo? targetMethod, object?[]? args) => throw new NotSupportedException();
    }

    [Fact]
    public void StatisticsCollector_keeps_one_change_set_per_cluster_client()
    {
        var collector = new StatisticsCollector(null!);
        IClusterClient first = DispatchProxy.Create<IClusterClient, UnusedClient>(), second = DispatchProxy.Create<IClusterClient, UnusedClient>();
        Assert.Equal(1, collector.Add(first, (IWrite)null!));
        Assert.Equal(1, collector.Add(first, (IDelete)null!));
        Assert.Equal(2, collector.Add(second, (IWrite)null!));
    }
}
