/*
 * Drives the game through the static Driver helpers (Title, Click, Scene, Shown). It checks that
 * each title button loads its scene and sets GameControl.Game. It also checks that the profile
 * screen steps through the first 24 names of Wrestlername.txt, wraps back to the first, draws a
 * random one from that same set, and returns to the title.
 */
using System.IO;
using System.Linq;
using Xunit;
using static Driver;

public class TitleAndProfileTests
{
    [Theory]
    [InlineData("PushExhibisionButton", "ExhibisionSelect", 1)]
    [InlineData("PushTournamentButton", "TournamentSet", 2)]
    [InlineData("PushLeagueButton", "TournamentSet", 3)]
    [InlineData("PushShowProfileButton", "ShowProfile", 0)]
    public void TitleButtonsOpenTheirScenes(string button, string scene, int game)
    {
        Title();
        Click(button);
        Assert.Equal(scene, Scene);
        // The mode number is checked as well as the scene, so both tournament buttons share
        // TournamentSet yet are told apart as 2 and 3.
        Assert.Equal(game, GameControl.Game);
    }

    [Fact]
    public void ProfilesStepWrapAndReturnToTitle()
    {
        string[] names = File.ReadAllLines(Path.Combine(System.AppContext.BaseDirectory, "Resources/Text/Wrestlername.txt"));
        Title();
        Click("PushShowProfileButton");
        Assert.Equal(names[0], Shown("NameText"));
        Assert.EndsWith("出身", Shown("BirthplaceText"));
        Assert.EndsWith("生", Shown("BirthdayText"));
        Assert.EndsWith("型", Shown("BloodtypeText"));
        Assert.EndsWith("cm", Shown("HeightText"));
        Assert.EndsWith("kg", Shown("WeightText"));
        // Twenty-three presses show names 1 to 23, and the next press wraps to name 0.
        for (int i = 1; i < 24; i++)
        {
            Click("SeqDisplay");
            Assert.Equal(names[i], Shown("NameText"));
        }
        Click("SeqDisplay");
        Assert.Equal(names[0], Shown("NameText"));
        Click("RandomDisplay");
        Assert.Contains(Shown("NameText"), names.Take(24));
        Click("PushGotoTitle");
        Assert.Equal("TitleScene", Scene);
    }
}
