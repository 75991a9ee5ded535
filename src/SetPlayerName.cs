/*
 * Keeps the player name for the connect screen in PlayerPrefs under "PlayerName", the key
 * PlayerSetup reads on the local player. Start fills the InputField from it, SetName tracks edits,
 * and SaveName stores the name and disables the connect button for ten real-time seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SetPlayerName : MonoBehaviour
{
    [SerializeField]
    string name;

    [SerializeField]
    Button connectButton;

    void Start()
    {
        if(PlayerPrefs.HasKey("PlayerName"))
        {
            name = PlayerPrefs.GetString("PlayerName");
            GetComponent<InputField>().text = name;
        }
        else
        {
            // On first run this stores "player" but shows "Player" in the field.
            PlayerPrefs.SetString("PlayerName", "player");
            GetComponent<InputField>().text = "Player";
        }
    }

    public void SetName(string _name)
    {
        name = _name;
    }

    public void SaveName()
    {
        if(name == null || name == "Character_V2(Clone)")
        {
            name = "player";
        }

        StartCoroutine(ConnectButton());
        PlayerPrefs.SetString("PlayerName", name);
    }

    IEnumerator ConnectButton()
    {
        connectButton.interactable = false;

        yield return new WaitForSecondsRealtime(10f);

        connectButton.interactable = true;
    }
}
