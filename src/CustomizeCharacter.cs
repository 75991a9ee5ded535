/*
 * SelectName copies the name field's current text into the linked PlayerSetup's name.
 */
using UnityEngine;
using UnityEngine.UI;

public class CustomizeCharacter : MonoBehaviour
{
    [SerializeField] private InputField nameInput = null;

    public PlayerSetup playerSetup;

    public void SelectName()
    {
        playerSetup.name = nameInput.text;
    }

}
