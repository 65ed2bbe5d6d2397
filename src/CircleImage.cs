using UnityEngine;
using UnityEngine.Sprites;
using UnityEngine.UI;

public class CircleImage : Image {
    // Segment count of the circle.
    private int segementCount;
    // Vertex count of the circle.
    private int circleVertexCount;

    // Override, real time mesh creation.
    protected override void OnPopulateMesh(VertexHelper vertexHelper) {
        // Init segment count of circle. You can change these scripts as your wish.
        segementCount
            = 100;
        // 100 segments give 102 vertices: the centre plus 101 rim points, the last repeating the
        // first at 2π to close the ring.
        circleVertexCount
            = segementCount + 2;

        // Clear old mesh data.
        vertexHelper.Clear();

        // Get Vertex Element.
        float width = this.rectTransform.rect.width;
        float height = this.rectTransform.rect.height;

        // Get outer UV of the sprite, or zero when there is none.
        Vector4 v = overrideSprite != null ?
        DataUtility.GetOuterUV(overrideSprite) : Vector4.zero;

        // Define a triangle circle, get a center pos & two direction difference by every single vertex.
        float uvcenterX = (v.x + v.z) * 0.5f;
        float uvcenterY = (v.y + v.w) * 0.5f;
        // UVs are scaled per unit of rect size, so a zero width or height gives non-finite UVs.
        float uvscaleX = (v.z - v.x) / width;
        float uvscaleY = (v.w - v.y) / height;

        float deltaRad = Mathf.PI * 2 / segementCount;

        // Generate circle mesh data, but UV pos is equals control's size pos.
        float radius = this.rectTransform.pivot.x * width;
        // The centre sits at the pivot. The radius uses width only, so pivot 0.5 and width 200
        // give radius 100.
        UIVertex centerVertex = new UIVertex() {
            position = Vector2.zero, color = this.color, uv0 = new Vector2(uvcenterX, uvcenterY)
        };
        vertexHelper.AddVert(centerVertex);
        float newRad = 0;
        for (int i = 0; i < circleVertexCount - 1; i++) {
            // Define every single vertex element in circle vertex.
            UIVertex vertex = new UIVertex();
            float dx = Mathf.Cos(newRad) * radius;
            float dy = Mathf.Sin(newRad) * radius;
            vertex.position
                = new Vector2(centerVertex.position.x + dx, centerVertex.position.y + dy);
            vertex.color
                = this.color;
            vertex.uv0
                = new Vector2(dx * uvscaleX + uvcenterX, dy * uvscaleY + uvcenterY);
            vertexHelper.AddVert(vertex);
            // Loop.
            newRad += deltaRad;
        }

        // Define a circle by triangle composition.
        for (int i = 1; i < circleVertexCount - 1; i++) {
            // Fan triangles (i, 0, i+1) for i = 1..100 make 100 triangles. Their winding decides
            // which side faces the camera.
            vertexHelper.AddTriangle(i, 0, i + 1);
        }
    }
}
