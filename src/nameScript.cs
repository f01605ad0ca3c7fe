using UnityEngine;
using UnityEngine.UI;

public class nameScript : MonoBehaviour
{
    public static nameScript instance;
    public InputField nameInputField;

    void Awake()
    {
        instance = this;
    }

    public string getPlayerName()
    {
        return nameInputField.text;
    }
}
