/*
 * Runs a country picker: Start lays the child country items out in a horizontal strip by their
 * CountryOrder slot, the arrow handlers move a selection index, Update eases the content toward it
 * each frame, and OnSelect saves the matching item's ID in PlayerPrefs and loads the server login
 * through LoadingScene. CountryOrder gives each country a 1-based ID that LocalityItem also reads,
 * and GetCountry maps an ID back.
 */
using UnityEngine;
using System.Collections.Generic;

public class LocaleSelectionManager : MonoBehaviour
{
    public const string PLAYER_FAV_COUNTRY = "PLAYER_FAV_COUNTRY";
    /// <summary>
    /// Gives each of the 17 countries a distinct ID from 1 to 17; the ID fixes an item's slot in
    /// the strip and is the value saved as the player's country.
    /// </summary>
    public static Dictionary<Country, int> CountryOrder = new Dictionary<Country, int>
    {
        { Country.Australia, 12 },
        { Country.Brazil, 8 },
        { Country.Canada, 4 },
        { Country.China, 6 },
        { Country.England, 3 },
        { Country.France, 7 },
        { Country.Germany, 5 },
        { Country.India, 10 },
        { Country.Iran, 11 },
        { Country.Israel, 13 },
        { Country.Japan, 14 },
        { Country.Pakistan, 15 },
        { Country.Russia, 2 },
        { Country.Thailand, 16 },
        { Country.Ukraine, 9 },
        { Country.USA, 1 },
        { Country.Vietnam, 17 },
    };
    /// <summary>
    /// Lists, for every country, one to three countries it is set against; the table is static and
    /// not changed here.
    /// </summary>
    public static Dictionary<Country, Country[]> EnemyMapping = new Dictionary<Country, Country[]>
    {
        { Country.Australia, new Country[]{ Country.England,Country.India,Country.USA } },
        { Country.China, new Country[]{ Country.USA,Country.England,Country.India } },
        { Country.England, new Country[]{ Country.Germany, Country.Australia , Country.China} },
        { Country.France, new Country[]{ Country.Germany, Country.Israel } },
        { Country.Germany, new Country[]{ Country.England, Country.France } },
        { Country.India, new Country[]{ Country.Pakistan, Country.China } },
        { Country.Iran, new Country[]{ Country.Israel, Country.USA, Country.Australia } },
        { Country.Israel, new Country[]{ Country.China, Country.Iran } },
        { Country.Japan, new Country[]{ Country.USA, Country.England } },
        { Country.Pakistan, new Country[]{ Country.India, Country.Israel } },
        { Country.Russia, new Country[]{ Country.USA } },
        { Country.USA, new Country[]{ Country.Russia, Country.Iran, Country.Vietnam } },
        { Country.Ukraine, new Country[]{ Country.Russia, Country.Japan } },
        { Country.Vietnam, new Country[]{ Country.USA, Country.Israel } },

        { Country.Canada, new Country[]{ Country.Vietnam, Country.Germany } },
        { Country.Brazil, new Country[]{ Country.Germany, Country.Russia } },
        { Country.Thailand, new Country[]{ Country.France } },

    };

    /// <summary>
    /// Reverse lookup by linear scan; an unknown ID, such as the -1 GetLocale returns when nothing
    /// is saved, falls back to USA.
    /// </summary>
    public static Country GetCountry(int id)
    {
        foreach (var item in CountryOrder.Keys)
        {
            if (CountryOrder[item] == id)
                return item;
        }

        return Country.USA;
    }

    public enum Country
    {
       USA ,
        Russia,
        Canada,
        England,
        Germany,
        China,
        France,
        Brazil,
        Ukraine, 
        India,
        Iran, 
        Australia,
        Israel,
        Japan ,
        Pakistan,
        Thailand, 
        Vietnam ,
    }
    public float Jump;
    public Transform Content;
    int ElementCount;
    int Index;
    LocalityItem[] locales;
    void Start()
    {
        // Lays items out Spacing (200) apart starting at -275, e.g. England (3) sits at x = 125.
        // Update scrolls by the Jump field, so the two line up only when that field is also 200.
        float Offset = -275f;
        float Spacing = 200;
        LocalityItem[] items = GetComponentsInChildren<LocalityItem>();

        foreach(LocalityItem item in items)
        {
            item.transform.localPosition = Vector3.right * (Offset + (CountryOrder[item._Country] - 1) * Spacing) + Vector3.up * item.transform.localPosition.y + Vector3.forward * item.transform.localPosition.z;
        }
        
        ElementCount = items.Length;
    }
    void Update()
    {
        // Eases toward slot Index each frame by 3 × deltaTime of the remaining distance, e.g.
        // Index 2 with Jump 200 targets x = -400.
        Content.localPosition = Vector3.Lerp(Content.localPosition, new Vector3(Index * Jump * -1, Content.localPosition.y, Content.localPosition.z), Time.deltaTime * 3);
    }
    void OnRightArrow()
    {
        // Index stays within 0..ElementCount-1, e.g. 0..16 for 17 items.
        if (Index < ElementCount - 1)
        {
            Index += 1;
        }
    }
    void OnLeftArrow()
    {
        if (Index > 0)
        {
            Index -= 1;
        }
    }
    void OnSelect()
    {
        // Picks the item whose ID is Index + 1, e.g. Index 2 selects England (ID 3), since IDs
        // come from CountryOrder and run one ahead of the slot index.
        LocalityItem[] items = GetComponentsInChildren<LocalityItem>();
        foreach(LocalityItem item in items)
        {
            if(item.ID == Index + 1)
            {
                SetLocale(item.ID);
                SwitchScreenScript.Target = "ServerLogin";
                Constants.EventFlowString2 += ":LoadingStart";
                Constants.LogGAEvent(Constants.EventFlowString2);
                Application.LoadLevel("LoadingScene");
            }
        }
    }


    public static int GetLocale()
    {
        // Returns -1 when no country has been saved.
        return PlayerPrefs.GetInt(PLAYER_FAV_COUNTRY, -1);
    }
    public static void SetLocale(int locale)
    {
        PlayerPrefs.SetInt(PLAYER_FAV_COUNTRY, locale);
    }
}
