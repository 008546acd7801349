/*
 * Shopkeeper that loads its goods list from a text asset, greets the player when within 5 units
 * and turns to face them. Pressing E nearby opens the shop UI with these goods.
 */
using UnityEngine;

public class NPC_SHOP : UI_Show {

    private TextMesh tm;
    public TextAsset Shop;
    private string[] goods;
    private void Start()
    {
        tm = transform.FindChild("Text").GetComponent<TextMesh>();
        // The first line is skipped as a header; for example, four lines give three goods. A
        // trailing newline leaves an empty final entry.
        string[] lines = Shop.text.Split('\n');
        //索引商店
        goods = new string[lines.Length - 1];
        for (int i = 0; i < goods.Length; i++)
        {
            goods[i] = lines[i + 1];
        }
    }

    public override void showx()
    {
        base.showx();
        // Passes the list through a static field, so the shop panel shows whichever shopkeeper
        // opened it last.
        UI_SHOP.goods = goods;
        showUI.transform.parent.GetComponent<UI_SHOP>().Update_Shop();
    }

    void Update()
    {
        if (inside == true && MUBTN.E)
        {
            showx();
            inside = false;
        }

        float pd = 0;

        if (PL.me != null)
        {
            pd = DustMath.Dis(PL.me.transform.position, transform.position);
        }

        if (pd <= 5)
        {
            tm.text = "您好！客人，需要点什么吗？";
        }
        else
        {
            tm.text = string.Empty;
        }

        // Flips the sprite toward the player; the text's x scale is flipped as well so it stays
        // readable.
        if (PL.me != null && PL.me.transform.position.x > transform.position.x)
        {
            transform.localScale = new Vector3(1, 1, 1);
            tm.transform.localScale = new Vector3(0.1f, 0.1f, 1);
        }
        else
        {
            transform.localScale = new Vector3(-1, 1, 1);
            tm.transform.localScale = new Vector3(-0.1f, 0.1f, 1);
        }
    }
}
