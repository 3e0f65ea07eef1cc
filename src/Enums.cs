/// <summary>
/// Four enums: statistics, storage kinds, save tabs, and TimerController's Start/Pause/Resume
/// states.
/// </summary>
public enum StatisticsType
{
    Fatigue,
    Hunger,
    Misery,
    Wounds,
    Illness,
}

public enum StorageType
{
    Wood,
    Components,
}

public enum SaveTabType
{
    Characters,
    Storage,
    Map,
    Notes,
}

public enum State
{
    Start,
    Pause,
    Resume
}
