/*
 * Tags a strip item with its country and exposes that country's 1-based CountryOrder ID, read once
 * in Start.
 */
using UnityEngine;

public class LocalityItem : MonoBehaviour
{
    public LocaleSelectionManager.Country _Country;
    int Id;
    public int ID
    {
        get
        {
            return Id;
        }
    }
	void Start () 
    {

        Id = LocaleSelectionManager.CountryOrder[_Country];
	}
	
	// Update is called once per frame
	void Update () {

	}
}
