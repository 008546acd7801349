/*
 * Sizes each GridLayoutGroup cell so that x columns by y rows fill this RectTransform, so 400 wide
 * with x = 4 gives 100-wide cells.
 */
using UnityEngine;
using UnityEngine.UI;

public class UI_AutoGirl : MonoBehaviour {

	public int x;
	public int y;

	// Use this for initialization
	void Start () {

		RectTransform rt = GetComponent<RectTransform>();
		float width = rt.rect.width;
		float height = rt.rect.height;
	
		GridLayoutGroup glg = GetComponent<GridLayoutGroup>();
		float w = width / x;
		float h = height / y;
		glg.cellSize = new Vector2(w, h);
	
	}
}
