/// <summary>
/// A TimeDelay on gameplay time. GameDelta gives no time while the game is paused, so the timer
/// holds still and goes on when the game resumes.
/// </summary>
public class TimeDelayPlayer : TimeDelay
{
    protected override float DeltaTime
    {
        get { return GameDelta.g_playerDTime; }
    }
}
