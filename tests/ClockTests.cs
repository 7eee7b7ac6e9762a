/*
 * Checks three time formatters: the menu clock shows time left in white and negative time as
 * plus-signed overtime in red, Baston keeps the minus sign, and RunesManager writes the plus form
 * and turns the text it is given red.
 */
using TMPro;
using UnityEngine;
using Xunit;

public class ClockTests : Play
{
    private static readonly Color red = new Color(.8f, .1f, .1f, 1);

    [Fact]
    public void ClocksShowMinutesAndSecondsAndOvertime()
    {
        TextMeshProUGUI menuText = new GameObject("Clock").AddComponent<TextMeshProUGUI>();
        BaseMenuManager menu = new GameObject("Menu").AddComponent<BaseMenuManager>();
        menu.timeReferences = new[] { menuText };
        // 125.7 s is 2 min 5.7 s and shows as 02:05, so the fraction is cut off rather than
        // rounded up to 02:06.
        menu.UpdateTimeReferences(125.7f);
        Assert.Equal("02:05", menuText.text);
        Assert.Equal(Color.white, menuText.color);
        menu.UpdateTimeReferences(-30);
        Assert.Equal("+00:30", menuText.text);
        Assert.Equal(red, menuText.color);

        Assert.Equal("-01:05", new GameObject("Fight").AddComponent<Baston>().ConvertToTime(-65));

        TextMeshProUGUI runesText = new GameObject("RunesClock").AddComponent<TextMeshProUGUI>();
        Assert.Equal("+01:05", RunesManager.ConvertToTime(-65, runesText));
        Assert.Equal(red, runesText.color);
    }
}
