/*
 * Player controller built around a BasicControlSystem that holds stats, inventory and movement.
 * Start resets per-run statics, wires the child sprites, audio and the ROIT and AEX attack
 * children to that system, then either loads a save or grants starting items by difficulty, and
 * starts a clock that adds 30 game seconds per real second. FixedUpdate turns the joystick and
 * button statics into movement, running, attacks and idle chatter while the camera eases toward
 * the player. Freeze, which Teleport sets, stops all of this and holds velocity at zero.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class PL : MonoBehaviour
{
    public static bool CtrlTips = true;
    public static bool loadfile = false;
    public static string filename;//读取存档的路径。
    public static System.DateTime time  = new System.DateTime();//时间
    public static bool AlwaysLight = true;//玩家黑暗偏好。
    public static bool Dark = false;//玩家黑暗偏好。
    public static string PlayerName = "RacMan";//玩家名称。
    public static int HardLevel = 1;//难度等级：0-简单；1-普通；2-困难
    public static int Fsps = 1;
    public static int Fspa = 1;
    public static int Fspe = 1;
    public static int Fspc = 1;
    public static int Fspi = 1;
    public static int Fspl = 1;
    public static int SkillPoint = 1; //玩家技能点
    /// <summary>
    /// Set in Start so that NPCs and Teleport can reach the live player.
    /// </summary>
    public static PL me;
    public static bool FireBar = false;

    public static int Level = 1;
    public static float Exp = 0;

    private RoitAtk roit;
    private Aex aex;
    private TextMesh tm;
    public bool Freeze = false;

    private SpriteRenderer fire;
    private float idletime = 0;
    /// <summary>
    /// Cleared for 0.5 s after each accepted hit, giving brief invulnerability against repeated
    /// contacts.
    /// </summary>
    private bool canbecut = true;
    public void Hit(float atk, BasicControlSystem Hate)
    {
        if (canbecut == true)
        {
            canbecut = false;
            Invoke("resetcut", 0.5f);

            bcs.Hit(atk, Hate);
        }
    }

    private void resetcut()
    {
        canbecut = true;
        CancelInvoke("resetcut");
    }

    //根据等级计算自身经验需求
    public int LVL2EXP(int level)
    {
        int k = 0;

        // Example: level 2 needs 100 + 4 = 104 and level 3 needs 150 + 8 = 158.
        k = level * 50 + (int)Mathf.Pow(2, level);

        return k;
    }

    //基本控制系统
    public BasicControlSystem bcs = new BasicControlSystem();

    // Use this for initialization
    private void Start()
    {
        PublicResources.LoadResources();
        // Replaces the field-initialized instance so each Start begins with fresh state.
        bcs = new BasicControlSystem();
        CtrlTips = true;
        time = new System.DateTime();
        AlwaysLight = true;
        Dark = false;

        Level = 1;
        SkillPoint = 1;
        Exp = 52;

        tm = transform.FindChild("Text").GetComponent<TextMesh>();
        tm.transform.localScale = new Vector3(0.1f, 0.1f, 1);

        me = this;

        //在Unity中初始化各种组件（算是自动完成初始化）

        bcs.rig = GetComponent<Rigidbody2D>();
        bcs.sr = gameObject.GetComponent<SpriteRenderer>();
        bcs.sr_ammor = transform.FindChild("AMMOR").GetComponent<SpriteRenderer>();
        bcs.sr_hammer = transform.FindChild("HELMET").GetComponent<SpriteRenderer>();
        bcs.sr_head = transform.FindChild("HEAD").GetComponent<SpriteRenderer>();
        bcs.sr_roit = transform.FindChild("ROIT").GetComponent<SpriteRenderer>();
        bcs.sr_round = transform.FindChild("AEX").GetComponent<SpriteRenderer>();

        bcs.BuildHM(Color.white, 3);

        bcs.audioX = transform.FindChild("AS").GetComponent<AudioSource>();

        bcs.weapon = Data.weapon[0];

        bcs.IS.BuildSystem();

        // Copies the static starting skill values Fsps to Fspl into the system.
        bcs.sps = Fsps;
        bcs.spa = Fspa;
        bcs.spe = Fspe;
        bcs.spc = Fspc;
        bcs.spi = Fspi;
        bcs.spl = Fspl;

        bcs.Heath = bcs.MaxHeath();
        bcs.Stamina = bcs.MaxStamina();

        roit = transform.FindChild("ROIT").GetComponent<RoitAtk>();
        aex = transform.FindChild("AEX").GetComponent<Aex>();
        roit.bcs = bcs;
        aex.bcs = bcs;

        bcs.isPlayer = true;


        fire = transform.FindChild("Fire").GetComponent<SpriteRenderer>();
        //看看是读取存档还是创建新档
        if (loadfile == true)
        {
            //读取存档

            try
            {
                
                // If the read throws, play continues with the state already built and a warning is
                // shown.
                IO.UI_Read(filename);
            }
            catch
            {
                MessageBox.Show("存档文件错误，数据有可能丢失。\n带来不便，多多见谅。");
            }

            //刷新外观

            if (bcs.Helmeted == true)
            {
                // The loaded helmet and armour are applied to the player's appearance here.
                bcs.sr_hammer.sprite = PublicResources.ICON_HELMET[bcs.helmet.id];
            }

            if (bcs.Ammored == true)
            {
                bcs.sr_ammor.sprite = PublicResources.ICON_AMMOR[bcs.ammor.id];
            }
        }
        else
        {

            //给予开局物品，背包位置默认是从0开始
            if (HardLevel == 1 || HardLevel==0)
            {
                // HardLevel 0 or 1 gets three weapons plus armour and a helmet; 2 gets only two
                // weapons; any other value gets nothing.
                bcs.IS.AddItem(ItemSystem.WEAPON, 1, 1);
                bcs.IS.AddItem(ItemSystem.WEAPON, 2, 1);
                bcs.IS.AddItem(ItemSystem.WEAPON, 4, 1);
                bcs.IS.AddItem(ItemSystem.AMMOR, 3, 1);
                bcs.IS.AddItem(ItemSystem.HELMET, 3, 1);
            }
            if (HardLevel==2)
            {
                bcs.IS.AddItem(ItemSystem.WEAPON, 1, 1);
                bcs.IS.AddItem(ItemSystem.WEAPON, 2, 1);

            }
        }

        // Invoke timers follow Time.timeScale, so this clock stops while TimeCtrl has the game
        // paused.
        InvokeRepeating("TimeTick", 0, 1);
    }
    private void TimeTick()
    {
        // At 30 game seconds per tick, one game minute passes every 2 real seconds.
        time = time.AddSeconds(30);
    }

    private void Update()
    {
        bcs.SkillCount();
        bcs.Drug();

        // Compares Exp against the next level's threshold. At most one level is gained per frame,
        // so a large Exp gain levels up over several frames.
        if (Exp > LVL2EXP(Level+1))
        {
            Level += 1;
            SkillPoint += 1;
        }
    }

    private void FixedUpdate()
    {
        if(bcs.faceleft==true)
        {
            tm.transform.localScale = new Vector3(0.1f, 0.1f, 1);
        }
        else
        {
            tm.transform.localScale = new Vector3(-0.1f, 0.1f, 1);
        }



        if (Freeze==false)
        {
            CamFall();
            if (FireBar == true)
            {
                fire.gameObject.SetActive(true);

            }
            else
            {
                fire.gameObject.SetActive(false);
            }

            if (bcs.Heath <= 0)
            {
                // Health at or below zero ends the run by loading the GameOver scene.
                SceneManager.LoadScene("GameOver");
            }
            if (MUBTN.B == true)
            {
                bcs.isRuning = true;
                //负重小于最大负重，耐力大于0，饱食度大于20可以奔跑
                if (bcs.Carry() < bcs.MaxCarry() && bcs.Stamina > 0 && bcs.eat > 20)
                {
                    // Runs at speed 4 only when the carried load is below the maximum, stamina is
                    // above 0 and eat is above 20; otherwise it moves at walking speed 2 while
                    // isRuning still stays true.
                    bcs.Move(MUWAY.value, 4);
                    // Stamina drain scales with step time and SkillRunRate; for example, a rate of
                    // 1 drains 2 per second of running.
                    bcs.Stamina -= Time.deltaTime * 2 * bcs.SkillRunRate;
                }
                else
                {
                    bcs.Move(MUWAY.value, 2);
                }
            }
            else
            {
                bcs.isRuning = false;

                bcs.Move(MUWAY.value, 2);
            }

            if (MUBTN.C == true)
            {
                Time.timeScale = 0.5f;
            }

            bcs.AutoDry();
            bcs.AutoHeal();
            bcs.AutoJZ();

            // The joystick gives the attack direction and the A button decides whether to attack.
            bcs.Atk(MUWAY.value, MUBTN.A);

            if (MUWAY.value == Vector2.zero)
            {
                idletime += Time.deltaTime;
            }
            else
            {
                idletime = 0;
            }

            // Later checks overwrite earlier ones, so the last threshold passed wins. For example,
            // an idletime of 35 shows the third line; dropping to 10 or below clears the text.
            if (idletime > 10)
            {
                tm.text = "今天真是个好日子。";
            }
            if (idletime > 20)
            {
                tm.text = "应该活动一下身体。";
            }
            if (idletime > 30)
            {
                tm.text = "骨头快僵硬了。";
            }
            if (idletime > 40)
            {
                tm.text = "生命在于运动。";
            }
            if (idletime > 50)
            {
                tm.text = "人呢？在发呆吗？";

            }
            if (idletime > 60)
            {
                tm.text = "喂！快给我下指令。\n难道你指望我和\n那些Ai一样自己动么？";
            }
            if (idletime <= 10)
            {
                tm.text = string.Empty;
            }
        }
        else
        {
            // While frozen, only velocity is zeroed; input, stamina, death checks and the camera
            // follow are all skipped.
            bcs.rig.velocity = Vector2.zero;
        }

    }

    private void CamFall()
    {
        //统计差值
        float x1, y1, x2, y2, dv1, dv2;
        x1 = transform.position.x;
        y1 = transform.position.y;

        x2 = Camera.main.transform.position.x;
        y2 = Camera.main.transform.position.y;

        dv1 = x1 - x2;
        dv2 = y1 - y2;

        // Moves the camera 10% of the remaining gap each physics step: a 10-unit gap closes by 1,
        // then by 0.9, easing in without overshoot. Only x and y change, so the camera keeps its
        // depth.
        Camera.main.transform.Translate(new Vector3(dv1, dv2, 0) * 0.1f);

    }
}
