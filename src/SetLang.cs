/*
 * Keeps a UI Text showing entry id of the current language, loading resources in Start and
 * rewriting the text each frame so a language change shows at once.
 */
using UnityEngine;
using UnityEngine.UI;

public class SetLang : MonoBehaviour
{
    public Text Target;
    public int id;
    void Start()
    {
        PublicResources.LoadResources();
    }

    void Update()
    {
        Target.text = Data.languages[Language.LanguageID].ch[id];
    }

}
