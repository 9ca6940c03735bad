/*
 * Editor gizmos that draw lines through the children in order, with each segment colored by the
 * Image of its starting child.
 */
using UnityEngine;
using UnityEngine.UI;

public class LineMiniGame : MonoBehaviour
{
    void Start()
    {

    }

    void OnDrawGizmos()
    {
        var targetsCount = transform.childCount;
        for (int i = 0; i < targetsCount - 1; i++)
        {
            var fromObj = transform.GetChild(i);
            var toObj = transform.GetChild(i + 1);
            // Every child except the last needs an Image component.
            Gizmos.color = fromObj.GetComponent<Image>().color;
            Gizmos.DrawLine(fromObj.position, toObj.position);
        }
    }
}
