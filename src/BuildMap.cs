/*
 * Builds a square tile map once at Start: a land block ringed by ocean. Each cell is a copy of
 * BasicCraft, given a sprite from the MAP/MAP resources, placed at (j, i) and parented under
 * BuildingOBJ. The grid side is sealong*2 + landlong. The conditions sort cells into ocean, four
 * corners, four edges and interior.
 */
using UnityEngine;

public class BuildMap : MonoBehaviour
{
    /// <summary>
    /// Indexed up to 13 below, so the MAP/MAP resources must hold at least 14 sprites.
    /// </summary>
    private Sprite[] MAPS;//建图素材
    public GameObject BuildingOBJ;//建筑图层大地图预制体
    public GameObject BasicCraft;
    /// <summary>
    /// Ocean is sealong + 1 cells thick on each side and land is landlong - 2 wide; the defaults
    /// give 13 ocean, 8 land, 13 ocean.
    /// </summary>
    public int sealong = 12;
    public int landlong = 10;
    private void Start()
    {
        // 12*2 + 10 = 34 cells per side with the defaults.
        int number = sealong*2 + landlong;
        MAPS = Resources.LoadAll<Sprite>("MAP/MAP");
        for (int i = 0; i < number; i++)//建地
        {
            for(int j = 0; j < number; j++)
            {
                // With the defaults the land corners sit at 13 and 20. number - sealong - 2 always
                // equals sealong + landlong - 2, so the corners line up with the edge rows.
                if (j == sealong+1 && i == sealong+1)//左上角
                {
                    GameObject tile = Instantiate(BasicCraft);
                    tile.GetComponent<SpriteRenderer>().sprite = MAPS[10];
                    tile.transform.position = new Vector2(j, i);
                    tile.transform.SetParent(BuildingOBJ.transform);
                }
                if (j == sealong+1 && i == number- sealong-2)//左下角
                {
                    GameObject tile = Instantiate(BasicCraft);
                    tile.GetComponent<SpriteRenderer>().sprite = MAPS[13];
                    tile.transform.position = new Vector2(j, i);
                    tile.transform.SetParent(BuildingOBJ.transform);
                }
                if (j == number - sealong - 2 && i == sealong + 1)//右上角
                {
                    GameObject tile = Instantiate(BasicCraft);
                    tile.GetComponent<SpriteRenderer>().sprite = MAPS[11];
                    tile.transform.position = new Vector2(j, i);
                    tile.transform.SetParent(BuildingOBJ.transform);
                }
                if (j == number - sealong - 2 && i == number - sealong - 2)//右下角
                {
                    GameObject tile = Instantiate(BasicCraft);
                    tile.GetComponent<SpriteRenderer>().sprite = MAPS[12];
                    tile.transform.position = new Vector2(j, i);
                    tile.transform.SetParent(BuildingOBJ.transform);
                }
                // Strictly inside the border, 14 to 19 by default.
                if (j > sealong+1 && j < sealong+landlong-2 && i> sealong + 1 && i < sealong + landlong-2)//中间
                {
                    GameObject tile = Instantiate(BasicCraft);
                    tile.GetComponent<SpriteRenderer>().sprite = MAPS[0];
                    tile.transform.position = new Vector2(j, i);
                    tile.transform.SetParent(BuildingOBJ.transform);
                }
                // Anything outside the land block, including the corner and edge rows, gets ocean.
                if (j < sealong + 1 || j > sealong + landlong - 2 || i < sealong + 1 || i > sealong + landlong - 2)//海洋
                {
                    GameObject tile = Instantiate(BasicCraft);
                    tile.GetComponent<SpriteRenderer>().sprite = MAPS[1];
                    tile.transform.position = new Vector2(j, i);
                    tile.transform.SetParent(BuildingOBJ.transform);
                }
                // Edge runs leave out the corner cells. For landlong above 3, every cell meets
                // exactly one condition. Smaller values make corner cells overlap and stack
                // several tiles.
                if (i == sealong + 1 && j>sealong+1 && j < sealong + landlong - 2)//上边
                {
                    GameObject tile = Instantiate(BasicCraft);
                    tile.GetComponent<SpriteRenderer>().sprite = MAPS[4];
                    tile.transform.position = new Vector2(j, i);
                    tile.transform.SetParent(BuildingOBJ.transform);
                }
                if (i == sealong + landlong - 2 && j > sealong + 1 && j < sealong + landlong - 2)//下边
                {
                    GameObject tile = Instantiate(BasicCraft);
                    tile.GetComponent<SpriteRenderer>().sprite = MAPS[5];
                    tile.transform.position = new Vector2(j, i);
                    tile.transform.SetParent(BuildingOBJ.transform);
                }
                if (j == sealong + 1 && i > sealong + 1 && i < sealong + landlong - 2)//左边
                {
                    GameObject tile = Instantiate(BasicCraft);
                    tile.GetComponent<SpriteRenderer>().sprite = MAPS[3];
                    tile.transform.position = new Vector2(j, i);
                    tile.transform.SetParent(BuildingOBJ.transform);
                }
                if (j == sealong + landlong - 2 && i > sealong + 1 && i < sealong + landlong - 2)//右边
                {
                    GameObject tile = Instantiate(BasicCraft);
                    tile.GetComponent<SpriteRenderer>().sprite = MAPS[2];
                    tile.transform.position = new Vector2(j, i);
                    tile.transform.SetParent(BuildingOBJ.transform);
                }
            }
        }
    }
}
