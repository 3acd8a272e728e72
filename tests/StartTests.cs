/*
 * Start-up tests: the first run on an empty data path shows the story and its OK button opens a
 * battle, and a second App on the same path skips the story and shows load progress before the
 * main menu. Old saves are turned into the 1.5 layout when the game starts.
 */
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

public class StartTests
{
    [Fact]
    public void FirstPlayShowsTheStoryAndOkOpensTheBattleLaterPlaysPreloadTheMenu()
    {
        App first = new App();
        Assert.Contains("Year 3127", first.Line("MessageBoxStory/TextStory"));
        Assert.Contains("scene VSBattle", first.Do("click MessageBoxStory/ButtonOk", "wait 1"));

        App later = new App(first.dataPath);
        Assert.DoesNotContain("MessageBoxStory", later.Do("show"));
        // The progress text is read nine times, with a 0.03-second wait after each read but the
        // last.
        var shown = Enumerable.Range(0, 9).Select(i => later.Line("Canvas/TextProgress") + (i < 8 ? later.Do("wait 0.03") : "")).ToList();
        var percents = shown.Select(s => int.Parse(Regex.Match(s, "(\\d+)%").Groups[1].Value)).ToList();
        Assert.Equal(70, percents[0]);
        // The readings must end at 97 or more and never drop, which holds when the list already
        // matches its sorted order.
        Assert.True(percents.Last() >= 97 && percents.SequenceEqual(percents.OrderBy(p => p)));
        Assert.Contains("scene VSMainMenu", later.Do("wait 0.2"));
    }

    [Fact]
    public void A14SaveIsMovedTo15OnStart()
    {
        App app = new App(App.Save("VSResearch2",
            "<VSResearch><Item name=\"BaseHumanBoss\" blueprintCount=\"10\" /><Item name=\"BaseHumanBoss2\" blueprintCount=\"0\" /></VSResearch>", "VSDriverData",
            "<VSDriverData><Item name=\"BaseHumanBoss\"><Slot state=\"Installed\" driverName=\"Armor_1\" level=\"3\" />" +
            "<Slot state=\"Empty\" driverName=\"\" level=\"0\" /></Item><Item name=\"Light1\"><Slot state=\"Locked\" driverName=\"\" level=\"0\" /></Item></VSDriverData>"));

        string research = app.File("VSResearch2.xml");
        // Level 3 refunds 200 from its last digit plus 20 for each level.
        Assert.Contains("name=\"Human_Boss1\" blueprintCount=\"270\"", research);
        // The second boss entry is renamed as well, and the old boss name leaves the driver file.
        Assert.Contains("name=\"Human_Boss2\"", research);
        string drivers = app.File("VSDriverData.xml");
        Assert.DoesNotContain("BaseHumanBoss", drivers);
        Assert.Contains("Light1", drivers);
        // The version file is rewritten to 1.5.
        Assert.Contains("<Version>1.5</Version>", app.File("VSDataVersion.xml"));
    }
}
