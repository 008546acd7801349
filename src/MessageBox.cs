/*
 * Modal message driven by static state. Show stores the text and raises a flag; any MessageBox
 * instance's Update copies the text into its label and shows or hides the box; the OK button
 * clears the flag.
 */
using UnityEngine;
using UnityEngine.UI;

public class MessageBox : MonoBehaviour
{
    public GameObject Box;
    public Text Msg;
    public Button OK;
    private static string StaticMsg;
    private static bool isShowed;

    private void Start()
    {
        OK.onClick.AddListener(Click);
    }

    public static void Show(string msg)
    {
        isShowed = true;
        StaticMsg = msg;
    }
    public void UI_Show(string msg)
    {
        isShowed = true;
        StaticMsg = msg;
    }

    private void Click()
    {
        isShowed = false;
    }

    private void Update()
    {
        if (isShowed)
        {
            // Assigns the text only when it has changed, so the label isn't rewritten every frame.
            if (Msg.text != StaticMsg)
            {
                Msg.text = StaticMsg;
            }
            Box.SetActive(true);
        }
        else
        {
            Box.SetActive(false);
        }
    }
}
