using Xunit;

// The save files are scrambled with Constants.Encrypt when written and read back through it again
// (SaveMgr.Save_CommonFile / Load_CommonFile, GlobalMyInfo's profile).
public class SaveFileTests
{
    [Fact]
    public void EncryptScramblesTheSaveAndReadsItBack()
    {
        string save = "2\n100000000000001\nplayer one\n1\n0\n";
        string written = Constants.Encrypt(save);

        Assert.NotEqual(save, written);
        Assert.Equal(save, Constants.Encrypt(written));
    }
}
