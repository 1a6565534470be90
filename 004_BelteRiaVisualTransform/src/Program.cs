namespace BelteRia.Visual.Transform;

internal static class Program
{
    [STAThread]
    private static void Main() => Application.Run(new Identify());
}
