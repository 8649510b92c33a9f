/// <summary>
/// The notification that NotificationCenter passes to observers. GlobalFunction takes one from the
/// pool for each post and releases it afterwards, so observers must not keep it.
/// </summary>
public class Notification : INotification
{
    private static ObjectPool<Notification> m_pool = new ObjectPool<Notification>(null, n => n.Init(default(ENotificationIDs), null, null));

    private ENotificationIDs m_name;
    private object m_body;
    private string m_type;
    private bool m_canReUse = true;

    public Notification()
    {
    }

    public static Notification Get()
    {
        return m_pool.Get();
    }

    /// <summary>
    /// An instance marked CanReUse = false is not taken back.
    /// </summary>
    public static void Release(Notification notification)
    {
        if (notification.CanReUse)
        {
            m_pool.Release(notification);
        }
    }

    public void Init(ENotificationIDs name, object body, string type)
    {
        m_name = name;
        m_body = body;
        m_type = type;
    }

    public bool CanReUse
    {
        get { return m_canReUse; }
        set { m_canReUse = value; }
    }

    public ENotificationIDs Name
    {
        get { return m_name; }
    }

    public object Body
    {
        get { return m_body; }
        set { m_body = value; }
    }

    public string Type
    {
        get { return m_type; }
        set { m_type = value; }
    }

    public override string ToString()
    {
        return "Notification " + m_name + " (" + m_type + "): " + m_body;
    }
}
