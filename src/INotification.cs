using System;

/// <summary>
/// Message contract: an ENotificationIDs Name, a settable object Body and string Type, and a
/// CanReUse flag.
/// </summary>
public interface INotification
{
    bool CanReUse
    {
        get;
        set;
    }

    ENotificationIDs Name
    {
        get;
    }

    object Body
    {
        get;
        set;
    }

    string Type
    {
        get;
        set;
    }

    string ToString();
}
