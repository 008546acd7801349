/*
 * Sets the attached Light's color every frame from flags and the game clock in PL. PL.Dark forces
 * black and takes precedence over PL.AlwaysLight, which forces white. Otherwise the hour of
 * PL.time picks a gray level. The light ramps up from 4 o'clock, is white from 7 through 15, ramps
 * down from 16 and is black from 19 through 3.
 */
using UnityEngine;

//世界光源
public class World_Light : MonoBehaviour
{
    /// <summary>
    /// Fetched in Start. Update assumes a Light on the same GameObject.
    /// </summary>
    Light lg;
    //光源颜色
    Color c = new Color(0, 0, 0);
    void Start()
    {
        lg = GetComponent<Light>();
    }
    void Update()
    {
        // Dark is checked first, so with both flags set the light is black.
        if (PL.Dark)
        {
            c = new Color(0, 0, 0);
        }
        else if (PL.AlwaysLight)
        {
            c = new Color(1, 1, 1);
        }
        else
        {
            //半夜到凌晨
            if (PL.time.Hour == 0)//0点钟効果(半夜)
            {
                c = new Color(0, 0, 0);
            }
            if (PL.time.Hour == 1)//1点钟効果
            {
                c = new Color(0, 0, 0);
            }
            if (PL.time.Hour == 2)//2点钟効果
            {
                c = new Color(0, 0, 0);
            }
            if (PL.time.Hour == 3)//3点钟効果
            {
                c = new Color(0, 0, 0);
            }
            //凌晨到早晨
            if (PL.time.Hour == 4)//4点钟効果
            {
                c = new Color(0.25f, 0.25f, 0.25f);
            }
            if (PL.time.Hour == 5)//5点钟効果
            {
                c = new Color(0.5f, 0.5f, 0.5f);
            }
            if (PL.time.Hour == 6)//6点钟効果
            {
                c = new Color(0.75f, 0.75f, 0.75f);
            }
            //早晨到中午
            if (PL.time.Hour == 7)//7点钟効果
            {
                c = new Color(1, 1, 1);
            }
            if (PL.time.Hour == 8)//8点钟効果
            {
                c = new Color(1, 1, 1);
            }
            if (PL.time.Hour == 9)//9点钟効果
            {
                c = new Color(1, 1, 1);
            }
            if (PL.time.Hour == 10)//10点钟効果
            {
                c = new Color(1, 1, 1);
            }
            if (PL.time.Hour == 11)//11点钟効果
            {
                c = new Color(1, 1, 1);
            }
            //中午到傍晚
            if (PL.time.Hour == 12)//12点钟効果
            {
                c = new Color(1, 1, 1);
            }
            if (PL.time.Hour == 13)//13点钟効果
            {
                c = new Color(1, 1, 1);
            }
            if (PL.time.Hour == 14)//14点钟効果
            {
                c = new Color(1, 1, 1);
            }
            if (PL.time.Hour == 15)//15点钟効果
            {
                c = new Color(1, 1, 1);
            }
            if (PL.time.Hour == 16)//16点钟効果
            {
                c = new Color(0.75f, 0.75f, 0.75f);
            }
            //傍晚
            if (PL.time.Hour == 17)//17点钟効果
            {
                c = new Color(0.5f, 0.5f, 0.5f);
            }
            if (PL.time.Hour == 18)//18点钟効果
            {
                c = new Color(0.25f, 0.25f, 0.25f);
            }
            //夜晚到半夜
            if (PL.time.Hour == 19)//19点钟効果
            {
                c = new Color(0, 0, 0);
            }
            if (PL.time.Hour == 20)//20点钟効果
            {
                c = new Color(0, 0, 0);
            }
            if (PL.time.Hour == 21)//21点钟効果
            {
                c = new Color(0, 0, 0);
            }
            if (PL.time.Hour == 22)//22点钟効果
            {
                c = new Color(0, 0, 0);
            }
            if (PL.time.Hour == 23)//23点钟効果
            {
                c = new Color(0, 0, 0);
            }
        }

        // Only the color is changed. Intensity and other Light settings stay as set on the
        // component.
        lg.color = c;
    }
}
