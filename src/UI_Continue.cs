using UnityEngine;

public class UI_Continue : MonoBehaviour
{
    public GameObject gb;
    // Use this for initialization
    void Start()
    {
        // If the saved file present, continue with the save file
        if (IO.FileEx("000"))
        {
            // Flags are set before the scene load so the world scene can read them on startup.
            PL.loadfile = true;
            PL.filename = "000";
            GetComponent<UI_loadScene>().loadScene("World00");
            return;
        }
        // Reached only when no save exists; gb stays hidden otherwise.
        gb.SetActive(true);
    }
    // Update is called once per frame
    void Update()
    {
    }
}
