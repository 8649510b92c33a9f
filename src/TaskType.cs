/// <summary>
/// 任务类型
/// </summary>
public enum TaskType
{
    /// <summary>
    /// There is no zero member, so default(TaskType) matches no task type.
    /// </summary>
    MAIN = 1,
    SUB = 2,
    DAILY = 3,
}

/// <summary>
/// 任务条件类型
/// </summary>
public enum TaskConditionType
{
    none = 0,
    auto = 1,
    trigger = 2,
    killMonster = 3,
    playerLevel = 4,
}
