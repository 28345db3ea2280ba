/// <summary>
/// Plain record of a gift: id, code, sender and new flag.
/// </summary>
public class Gift
{
    public int mId;
    public int mCode;
    public string mFrom;
    public byte mIsNew;
}
