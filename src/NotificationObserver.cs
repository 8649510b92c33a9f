/// <summary>
/// Pairs an INotification callback with an object; Init assigns both from its last two arguments,
/// Reset nulls them.
/// </summary>
public class NotificationObserver
{
	// the method that handle the notification
	public System.Action<INotification> Handle { get; set; }

	public object Obj { get; set; }

	public void Reset()
	{
		Handle = null;
		Obj = null;
	}

	public void Init(object target, System.Action<INotification> handle, object obj)
	{
		this.Handle = handle;
		this.Obj = obj;
	}
}
