// Stand-in for Graph Maker's WMG_Node and WMG_Link: the graph's dots and the lines between them.
using UnityEngine;

public class WMG_Node : MonoBehaviour
{
    public GameObject objectToScale;
    public GameObject objectToColor;
}

[BlankInScene]
public class WMG_Link : MonoBehaviour
{
    public GameObject fromNode;
    public GameObject toNode;

    // Puts the link midway between its nodes, turned along the line, as wide as the nodes are apart.
    public void Reposition()
    {
        Transform space = transform.parent;
        Vector3 a = space != null ? space.InverseTransformPoint(fromNode.transform.position) : fromNode.transform.position;
        Vector3 b = space != null ? space.InverseTransformPoint(toNode.transform.position) : toNode.transform.position;
        Vector3 d = b - a;
        transform.localPosition = (a + b) * 0.5f;
        transform.localEulerAngles = new Vector3(0, 0, Mathf.Rad2Deg * (float)System.Math.Atan2(d.y, d.x));
        UIWidget widget = GetComponent<UIWidget>();
        if (widget != null) widget.width = (int)System.Math.Sqrt(d.x * d.x + d.y * d.y);
    }
}
