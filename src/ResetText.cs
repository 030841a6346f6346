/*
 * Empties the input field each time this object is enabled.
 */
using UnityEngine.UI;
using UnityEngine;

public class ResetText : MonoBehaviour
{

    public InputField inputText;

    private void OnEnable()
    {
        inputText.text = "";
    }

}
