/*
 * Virtual joystick: dragging moves the knob within a range around its start point. Each physics
 * step publishes the offset divided by CutOff as the static value, which is read for movement and
 * attack direction. Releasing the knob snaps it back and zeroes the output.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class MUWAY : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IDragHandler
{
    private Vector2 m_start;//初始位置
    public float OffRate;//显示范围与位置单位比
    //多边形半径偏移值 比 显示范围 == 显示范围 比 放缩后调整参数 例如12
    //12数值见方格内边长和外边长25比值
    private float CutOff;
    public static Vector2 value;
    public Vector2 m_pos = Vector2.zero;

    private void Start()
    {
        m_start = transform.position;
        // The range in screen units comes from the MUWAY panel width; OffRate must be nonzero.
        CutOff = GameObject.Find("MUWAY").GetComponent<RectTransform>().rect.width / OffRate;
    }

    public void OnDrag(PointerEventData eventData)
    {
        m_pos = eventData.position;
        m_pos = DustMath.ClampVector(m_pos, CutOff, m_start);

        transform.position = new Vector2(m_pos.x, m_pos.y);

        m_pos -= m_start;
    }

    private void FixedUpdate()
    {
        // Example: CutOff 50 and an offset of (25, 0) give a value of (0.5, 0).
        float x = m_pos.x / CutOff;
        float y = m_pos.y / CutOff;
        value = new Vector2(x, y);

    }

    public void OnPointerDown(PointerEventData eventData)
    { }

    public void OnPointerUp(PointerEventData eventData)
    {
        transform.position = m_start;
        m_pos = Vector2.zero;
    }

}
