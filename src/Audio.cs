/// <summary>
/// The sound-effects switch read before every effect is played.
/// </summary>
public static class Audio
{
    public static bool Sound = true;
}
