/*
 * Once at start, sets this object's local x to 125 times the screen's width-to-height ratio.
 */
using UnityEngine;

public class MenuIcon : MonoBehaviour
{
    private void Start()
    {
        float aspect = (float)Screen.width / Screen.height;
        Vector3 position = base.transform.localPosition;
        position.x = aspect * 125f;
        base.transform.localPosition = position;
    }
}
