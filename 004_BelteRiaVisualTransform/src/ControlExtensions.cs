namespace BelteRia.Visual.Transform;

/// <summary>
/// Runs a call on the thread that owns the control's window, directly when already there. A
/// control without a window yet is judged by the nearest parent that has one, so its window is
/// never made on a worker thread.
/// </summary>
public static class ControlExtensions
{
    public static void InvokeEx<TControl>(this TControl control, Action<TControl> action)
        where TControl : Control
        => control.InvokeEx(c =>
        {
            action(c);
            return true;
        });

    public static TResult InvokeEx<TControl, TResult>(this TControl control, Func<TControl, TResult> func)
        where TControl : Control
    {
        Control owner = control;
        while (!owner.IsHandleCreated && owner.Parent is not null)
            owner = owner.Parent;
        return owner.InvokeRequired ? (TResult)owner.Invoke(func, control) : func(control);
    }
}
