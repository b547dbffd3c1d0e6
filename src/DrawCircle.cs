/*
 * In Start, which also runs in the editor, fills the required LineRenderer with a closed circle of
 * points in local space, using the set width and colour.
 */
using System.Runtime.InteropServices.WindowsRuntime;
using System.Security.Cryptography;
using UnityEngine;
using UnityEngine.UI;

[ExecuteInEditMode]
[RequireComponent(typeof(LineRenderer))]
public class DrawCircle : MonoBehaviour
{
    private LineRenderer line;

    [Range(0, 70)]
    private int segments = 60;
    [Range(0.1f,2)]
    public float radius = 0.25f;
    [Range(0.0025f, 0.01f)]
    public float lineWidth = 0.0025f;

    public Color lineColor = Color.red;
         
    void Start()
    {
        line = gameObject.GetComponent<LineRenderer>();
        line.startWidth = lineWidth;
        line.endWidth = lineWidth;

        line.startColor = lineColor;
        line.endColor = lineColor;

        // One extra point lands back on the starting angle, which closes the loop.
        line.positionCount = segments + 1;
            
        line.useWorldSpace = false;
        CreatePoints();
    }
       
    private void CreatePoints()
    {
        float x, y;
        float angle = 20f;
   
        for (int i = 0; i < (segments + 1); i++)
        {
            // Sine for x and cosine for y walk clockwise from the top. With radius 0.25 the first
            // point, at 20°, is about (0.086, 0.235), and each later point is 6° further round for
            // 60 segments.
            x = Mathf.Sin(Mathf.Deg2Rad * angle) * radius;
            y = Mathf.Cos(Mathf.Deg2Rad * angle) * radius;
                
            line.SetPosition (i,new Vector3(x,y,0) );
                
            angle += (360f / segments);
        }
    }
}
