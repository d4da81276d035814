/*
 * Checks the country picker that Scenes.BuildCountryPicker builds: where its carousel places the
 * country items, how the arrow messages move the content and stop at both ends, and how OnSelect
 * saves the locale and then heads for ServerLogin through the loading scene. World's constructor
 * resets the saved prefs before each test, so at first no locale is saved.
 */
using UnityEngine;
using Xunit;
using static Program;
using Country = LocaleSelectionManager.Country;

public class CountryPickerTests : World
{
    [Fact]
    public void Carousel_LaysOutTheCountries_MovesWithTheArrows_AndSelectSavesTheChoice()
    {
        LocaleSelectionManager picker = Scenes.BuildCountryPicker();
        Engine.Step(0.25f);
        // The fifth item in the content is England, placed at x 125.
        LocalityItem england = picker.Content.GetComponentsInChildren<LocalityItem>()[4];
        Assert.Equal(Country.England, england._Country);
        Assert.Equal(125, england.transform.localPosition.x);
        picker.gameObject.SendMessage("OnRightArrow");
        picker.gameObject.SendMessage("OnRightArrow");
        Engine.Step(0.25f);
        // A quarter second after two presses, the content is still on its way. After five more
        // seconds it rests at -400.
        Assert.InRange(picker.Content.localPosition.x, -399, -1);
        Run(5);
        Assert.Equal(-400, picker.Content.localPosition.x, 0.01);
        picker.gameObject.SendMessage("OnSelect");
        Assert.Equal(Country.England, LocaleSelectionManager.GetCountry(LocaleSelectionManager.GetLocale()));
        Assert.Equal("ServerLogin", SwitchScreenScript.Target);
        Logged("Application.LoadLevel LoadingScene");
    }

    [Fact]
    public void Arrows_ReachTheLastCountryAndStopAtBothEnds()
    {
        LocaleSelectionManager picker = Scenes.BuildCountryPicker();
        Engine.Step(0.25f);
        // Sixteen presses reach the last country; the seventeenth stays there.
        for (int press = 0; press < 17; press++)
            picker.gameObject.SendMessage("OnRightArrow");
        picker.gameObject.SendMessage("OnSelect");
        // Locale numbers run from 1 to 17. Sixteen right presses carry 1 to 17, and seventeen left
        // presses bring it back to 1.
        Assert.Equal(17, LocaleSelectionManager.GetLocale());
        Assert.Equal(Country.Vietnam, LocaleSelectionManager.GetCountry(17));
        for (int press = 0; press < 17; press++)
            picker.gameObject.SendMessage("OnLeftArrow");
        picker.gameObject.SendMessage("OnSelect");
        Assert.Equal(1, LocaleSelectionManager.GetLocale());
    }

    [Fact]
    public void Lookups_GiveTheSavedCountryOrUsaAndItsRivals()
    {
        // With nothing saved, the locale reads -1, and GetCountry maps that to USA. Locale 13 maps
        // to Israel.
        Assert.Equal(-1, LocaleSelectionManager.GetLocale());
        Assert.Equal(Country.USA, LocaleSelectionManager.GetCountry(LocaleSelectionManager.GetLocale()));
        LocaleSelectionManager.SetLocale(13);
        Assert.Equal(Country.Israel, LocaleSelectionManager.GetCountry(LocaleSelectionManager.GetLocale()));
        Assert.Equal(new[] { Country.USA }, LocaleSelectionManager.EnemyMapping[Country.Russia]);
    }
}
