/// <summary>
/// iTween action kinds; all = 0 sits beside the seven specific kinds, valued 1 to 7.
/// </summary>
public enum iTweenFSMType
{
    all = 0,
    move = 1,
    rotate = 2,
    scale = 3,
    shake = 4,
    position = 5,
    value = 6,
    look = 7,
}
