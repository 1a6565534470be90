/*
 * Processor count raised by Chat: with a count, that many export processors are starting; without
 * one, a single processor has finished.
 */
namespace BelteRia.Domain;

public partial class AquariumEventArgs : EventArgs
{
    public AquariumEventArgs() { }

    public AquariumEventArgs(int count) => Count = count;

    public int? Count { get; }
}
