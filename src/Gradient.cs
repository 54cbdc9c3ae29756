/*
 * A UI mesh effect that recolors a graphic's vertices along a vertical or horizontal gradient. It
 * first scans the triangle stream for the lowest and highest coordinate on the chosen axis. It
 * then sets each real vertex to Color32.Lerp(EndColor, StartColor, t), where t is the vertex's
 * normalised position minus Offset, so the low side gets EndColor and the high side gets
 * StartColor.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

[AddComponentMenu("UI/Effects/Gradient")]
public class Gradient : BaseMeshEffect {
    public enum Type {
        Vertical,
        Horizontal
    }

    [SerializeField] public Type GradientType = Type.Vertical;//gradient direction
    [SerializeField]
    private Color32 StartColor = Color.white;//color at start vertex
    [SerializeField]
    private Color32 EndColor = Color.black;//color at end vertex
    [SerializeField, Range(-1.5f, 1.5f)]
    public float Offset=0;//the 0 point of the gradient

    public override void ModifyMesh(VertexHelper helper) {
        if (!IsActive() || helper.currentVertCount == 0) {
            return;
        }

        var vertexList = new List<UIVertex>();
        // The stream repeats shared vertices once per triangle. It is used only to find the
        // bounds, and colors are written through the helper's own vertex indices.
        helper.GetUIVertexStream(vertexList); 
        int nCount = vertexList.Count; 

        switch (GradientType) {
            case Type.Vertical: {
                    float bottomY, topY, yPos = 0;
                    bottomY = vertexList[0].position.y;
                    topY = vertexList[0].position.y;
                    // Both bounds start from vertex 0, so one else-if is enough: a value can't be
                    // both above the top and below the bottom.
                    for (int i = nCount - 1; i >= 1; --i) {
                        yPos = vertexList[i].position.y;
                        if (yPos > topY) {
                            topY = yPos;
                        }
                        else if (yPos < bottomY) {
                            bottomY = yPos;
                        }
                    }
                    // Multiplying by the reciprocal turns each offset from the bottom into a
                    // fraction of the height.
                    float yDelta = 1f/(topY - bottomY);
                    UIVertex vertex;
                    vertex = new UIVertex();
                    for (int i = 0; i < helper.currentVertCount; ++i) {
                        helper.PopulateUIVertex(ref vertex, i);
                        vertex.color = Color32.Lerp(EndColor, StartColor, (vertex.position.y - bottomY) * yDelta-Offset);
                        helper.SetUIVertex(vertex, i);
                    }
                }
                break;
            case Type.Horizontal: {
                    float leftX, rightX, xPos = 0;
                    leftX = vertexList[0].position.x;
                    rightX = vertexList[0].position.x;
                    for (int i = nCount - 1; i >= 1; --i) {
                        xPos = vertexList[i].position.x;
                        if (xPos > rightX) {
                            rightX = xPos;
                        }
                        else if (xPos < leftX) {
                            leftX = xPos;
                        }
                    }
                    // Same as the vertical case, using the left-to-right width.
                    float xDelta =1f/(rightX - leftX);
                    UIVertex vertex;
                    vertex = new UIVertex();
                    for (int i = 0; i < helper.currentVertCount; ++i) {
                        helper.PopulateUIVertex(ref vertex, i);
                        vertex.color = Color32.Lerp(EndColor, StartColor, (vertex.position.x - leftX) * xDelta-Offset);
                        helper.SetUIVertex(vertex, i);
                    }
                }
                break;
        }
    }
}
