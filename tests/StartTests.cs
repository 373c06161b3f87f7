/*
 * Each test runs the game on a script of show, tap and wait commands, splits the output with
 * Game.Shows into one snapshot per show, and checks the buttons, titles, sounds and ads it lists.
 * A shared data handle from Game.NewData carries saved state across separate launches.
 */
using Xunit;

// Jobs of the Start scene (JOBS.md 1-5).
public class StartTests
{
    [Fact]
    public void LaunchShowsTheMenuAndPlaysBGM0()
    {
        string s = Game.Shows(Game.Run("show\n"))[0];
        Assert.StartsWith("Start\n", s);
        Assert.Contains("[button] btnPlay\n", s);
        Assert.Contains("[playing] BGM0\n", s);
    }

    [Fact]
    public void AnotherPackageQuitsAtStart()
    {
        Assert.Equal("quit", Game.Run("show\n", args: "--package other.id").Trim());
    }

    [Fact]
    public void MoreOpensThePanelAndClosesIt()
    {
        string[] s = Game.Shows(Game.Run("tap btnMore\nshow\ntap btnClose\nshow\n"));
        Assert.Contains("txtTitle: MORE\n", s[0]);
        Assert.DoesNotContain("txtTitle", s[1]);
    }

    [Fact]
    public void ExitShowsAnAdThenTheQuitDialog()
    {
        string o = Game.Run("wait 2\ntap btnExit\nshow\ntap btnNo\nshow\ntap btnExit\nwait 3\ntap btnYes\nshow\n");
        string[] s = Game.Shows(o);
        Assert.Contains("[ad] unity video\n", s[0]);
        Assert.Contains("txtTitle: QUIT\n", s[0]);
        Assert.DoesNotContain("btnYes", s[1]);
        // Only two snapshots: btnYes quits the game, so the last show never prints and "quit" ends
        // the output.
        Assert.Equal(2, s.Length);
        Assert.EndsWith("\nquit", o.Trim());
    }

    [Fact]
    public void TheDailyOfferShowsFromTheSecondLaunchAndStaysUnpaid()
    {
        string data = Game.NewData();
        Assert.DoesNotContain("btnGetGift", Game.Run("show\n", data));
        // Second launch on the same data: the offer shows and survives a get-gift tap, until
        // btnCanel hides it.
        string[] s = Game.Shows(Game.Run("show\ntap btnGetGift\nwait 1\nshow\ntap btnCanel\nshow\n", data));
        Assert.Contains("[button] btnGetGift\n", s[0]);
        Assert.Contains("[button] btnGetGift\n", s[1]);
        Assert.DoesNotContain("btnGetGift", s[2]);
        // A third launch shows no offer again.
        Assert.DoesNotContain("btnGetGift", Game.Run("show\n", data));
    }
}
