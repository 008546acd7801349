/*
 * Runs a new-game setup screen. Start finds the six stat labels and their minus and plus buttons
 * by object name, wires their clicks to spm and spp, wires the three difficulty buttons to PickND,
 * and resets every stat to 1 with 2 free points. NewGame reads the difficulty label text back,
 * checks the stat and name rules, and writes the choices into PL's static fields. It loads scene
 * "World00" only if every check passed.
 */
using UnityEngine;
using UnityEngine.UI;

public class UI_NewGame : MonoBehaviour {

    /// <summary>
    /// Index k in M, P, T and sp always refers to the same stat. M buttons call spm, P buttons call
    /// spp, and T shows the value of sp.
    /// </summary>
    private Button[] M = new Button[6];
    private Button[] P = new Button[6];
    private Text[] T = new Text[6];
    public Text sptext;
    private int[] sp = new int[6];
    /// <summary>
    /// Pool of unassigned points that spm adds to and spp draws from. Start resets it to 2.
    /// </summary>
    private int Freesp = 2;
    private UI_loadScene uload;
    Text ND;
    Button JD;
    Button ZC;
    Button KN;
    // Use this for initialization
    void Start () {
        M[0] = GameObject.Find("spsm").GetComponent<Button>();
        M[1] = GameObject.Find("spam").GetComponent<Button>();
        M[2] = GameObject.Find("spem").GetComponent<Button>();
        M[3] = GameObject.Find("spcm").GetComponent<Button>();
        M[4] = GameObject.Find("spim").GetComponent<Button>();
        M[5] = GameObject.Find("splm").GetComponent<Button>();

        P[0] = GameObject.Find("spsp").GetComponent<Button>();
        P[1] = GameObject.Find("spap").GetComponent<Button>();
        P[2] = GameObject.Find("spep").GetComponent<Button>();
        P[3] = GameObject.Find("spcp").GetComponent<Button>();
        P[4] = GameObject.Find("spip").GetComponent<Button>();
        P[5] = GameObject.Find("splp").GetComponent<Button>();

        T[0] = GameObject.Find("sps").GetComponent<Text>();
        T[1] = GameObject.Find("spa").GetComponent<Text>();
        T[2] = GameObject.Find("spe").GetComponent<Text>();
        T[3] = GameObject.Find("spc").GetComponent<Text>();
        T[4] = GameObject.Find("spi").GetComponent<Text>();
        T[5] = GameObject.Find("spl").GetComponent<Text>();

        ND = GameObject.Find("ND").GetComponent<Text>();

        JD = GameObject.Find("JD").GetComponent<Button>();
        ZC = GameObject.Find("ZC").GetComponent<Button>();
        KN = GameObject.Find("KN").GetComponent<Button>();

        JD.onClick.AddListener(() => { PickND("难度：简单"); });
        ZC.onClick.AddListener(() => { PickND("难度：正常"); });
        KN.onClick.AddListener(() => { PickND("难度：困难"); });

        for (int i = 0; i < 6; i++) {
            // Copies the loop variable so each lambda keeps its own index. Capturing i directly
            // would leave all twelve handlers reading 6 after the loop ends.
            int index = i;
            M[index].onClick.AddListener(() => { spm(index); });
            P[index].onClick.AddListener(() => { spp(index); });
        }
        // Starting totals are six stats at 1 plus 2 free points, which makes 8. spm and spp move
        // points one at a time between a stat and Freesp, so that sum of 8 never changes.
        Freesp = 2;
        uload = GetComponent<UI_loadScene>();
        sptext.text = "剩余技能点数：" + Freesp;
        for (int i = 0; i < 6; i++) {
            sp[i] = 1;
            T[i].text = sp[i].ToString();
        }
        ND.text = "难度：简单";
        PublicResources.loaded = false;
    }
    public void PickND(string nandu) {
        ND.text = nandu;
    }
    public void NewGame() {
        bool canStart = true;
        // The difficulty is recovered from the label text, so it must equal one of the three
        // strings passed to PickND. Text that matches none leaves PL.HardLevel as it was.
        switch (ND.text) {
            case "难度：简单":
                PL.HardLevel = 1;
                break;
            case "难度：正常":
                PL.HardLevel = 2;
                break;
            case "难度：困难":
                PL.HardLevel = 3;
                break;
        }
        for (int i = 0; i < 6; i++) {
            if (sp[i] == 0) {
                canStart = false;
                MessageBox.Show("请确保每项属性最少分配一点属性点。");
                break;
            }
        }
        // Every check runs even after an earlier one fails, so one click can show several
        // messages.
        if (Freesp > 0) {
            MessageBox.Show("存在仍未使用的属性点。");
            canStart = false;
        }
        if (IF.text.Length <= 0) {
            canStart = false;
            MessageBox.Show("名称不能为空。");
        }
        PL.PlayerName = IF.text;
        PL.loadfile = false;
        if (canStart)
            uload.loadScene("World00");
    }
    public InputField IF;
    private void spm(int spid) {
        // A stat at 0 can't be lowered further, so sp never goes negative. Labels and PL fields
        // are refreshed whether or not a point moved.
        if (sp[spid] > 0) {
            sp[spid]--;
            Freesp++;
            sptext.text = "剩余技能点数：" + Freesp;
        }
        #region Props refresh
        for (int i = 0; i < 6; i++) {
            T[i].text = sp[i].ToString();
        }
        // PL receives the current stats on every click, not only when NewGame runs.
        PL.Fsps = sp[0];
        PL.Fspa = sp[1];
        PL.Fspe = sp[2];
        PL.Fspc = sp[3];
        PL.Fspi = sp[4];
        PL.Fspl = sp[5];
        #endregion
    }
    private void spp(int spid) {
        if (Freesp > 0) {
            Freesp--;
            sp[spid]++;
            sptext.text = "剩余技能点数：" + Freesp;
        }
        #region Props refresh
        for (int i = 0; i < 6; i++) {
            T[i].text = sp[i].ToString();
        }
        PL.Fsps = sp[0];
        PL.Fspa = sp[1];
        PL.Fspe = sp[2];
        PL.Fspc = sp[3];
        PL.Fspi = sp[4];
        PL.Fspl = sp[5];
        #endregion
    }
}
