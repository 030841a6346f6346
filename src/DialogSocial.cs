using UnityEngine;
using UnityEngine.UI;

// Message popup used by every scene; the OK button closes it.
public class DialogSocial : MonoBehaviour
{
	public static DialogSocial instance;
	public GameObject panelDialog;
	public Text txtContent;
	public Button btnOk;

	void Awake()
	{
		if (instance)
		{
			Destroy(gameObject);
			return;
		}
		instance = this;
		DontDestroyOnLoad(gameObject);
		btnOk.onClick.AddListener(() => panelDialog.SetActive(false));
	}

	public void ShowDialog(string message)
	{
		Debug.Log("Dialog: " + message);
		txtContent.text = message;
		panelDialog.SetActive(true);
	}
}
