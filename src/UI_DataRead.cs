/*
 * Pages through a string array in a shared text panel. The static show opens the panel at page 0,
 * and UpPage and DownPage step the page, clamped to the array bounds. Start copies the inspector
 * references into the statics, so show depends on Start having run.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.EventSystems;
using UnityEngine.UI;
public class UI_DataRead : MonoBehaviour {

	public static string[] Sdata = null;

	public GameObject read;
	public Text text; 

	public static GameObject Sread;
	public static Text Stext;
	public static void show(string[] data)
	{
		Sread.SetActive (true);

		Sdata = data;
		page = 0;
		StringPoc ();
	}

	static int page = 0;
	public static void StringPoc()
	{
		string str = Sdata [page];

		Stext.text = str;
	}

	public void UpPage()
	{
		page--;
		if (page < 0) {
			page = 0;
		}
		StringPoc();
	}
	public void DownPage()
	{
		page++;
		if (page >= Sdata.Length) {
			page = Sdata.Length - 1;
		}
		StringPoc();
	}

	void Start()
	{
		Sread = read;
		Stext = text;
	}

	void Update()
	{
	}
}
