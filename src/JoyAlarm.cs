/// <summary>
/// A queued joypot notice: event kind, line index and character slot.
/// </summary>
public class JoyAlarm
{
    public enum EVENT
    {
        NORMAL = 0,
        LACK,
        LEVELUP,
        MAXLEVEL,
        GIFT,
    }

    public EVENT mEvent;
    public int mLine;
    public int mCharSlot;
}
