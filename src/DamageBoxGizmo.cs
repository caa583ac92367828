/*
 * Draws a 2D collider in the editor's Scene view. OnEnable records whether the object has a
 * BoxCollider2D or, failing that, a CircleCollider2D, and OnDrawGizmos draws according to that
 * choice. Drawing happens in the object's local space, so the shape follows its position, rotation
 * and scale. The previous gizmo matrix and color are restored afterwards.
 */
using UnityEngine;

/// <summary>
/// Draws a collider outline in the Scene view for a box, or a solid sphere for a circle.
/// </summary>
// OnEnable also runs in edit mode, so the collider is found before the Scene view draws it.
[ExecuteInEditMode]
public class DamageBoxGizmo : MonoBehaviour
{
    private BoxCollider2D boxCollider2D;
    private CircleCollider2D circleCollider2D;

    private bool isBoxCollider;

    private Vector2 size;
    private Vector2 offset;

    private Vector3 beginPoint;
    private Vector3 endPoint;
    /// <summary>
    /// Set per object in the Inspector; it applies only while this gizmo draws.
    /// </summary>
    public Color m_Color = Color.red;

    private void OnEnable()
    {
        if(transform.HasComponent<BoxCollider2D>())
        {
            boxCollider2D = GetComponent<BoxCollider2D>();
            isBoxCollider = true;
        }
        else if(transform.HasComponent<CircleCollider2D>())
        {
            circleCollider2D = GetComponent<CircleCollider2D>();
            isBoxCollider = false;
        }
    }

    private void OnDrawGizmos()
    {
        Matrix4x4 oldGizmosMatrix = Gizmos.matrix;
        // With localToWorldMatrix in place, the collider's own size and offset can be drawn
        // directly as local coordinates.
        Gizmos.matrix = transform.localToWorldMatrix;
        Color oldGizmosColor = Gizmos.color;
        Gizmos.color = m_Color;

        if(isBoxCollider)
        {
            size = boxCollider2D.size;
            offset = boxCollider2D.offset;
            // The four lines walk the corners counterclockwise from the bottom-left. For size (2,
            // 1) and offset (0, 0), the corners are (-1,-0.5), (1,-0.5), (1,0.5) and (-1,0.5).
            beginPoint = new Vector3(offset.x - size.x / 2, offset.y - size.y / 2, 0f);
            endPoint = new Vector3(offset.x + size.x / 2, offset.y - size.y / 2, 0f);
            Gizmos.DrawLine(beginPoint, endPoint);
            beginPoint = new Vector3(offset.x + size.x / 2, offset.y - size.y / 2, 0f);
            endPoint = new Vector3(offset.x + size.x / 2, offset.y + size.y / 2, 0f);
            Gizmos.DrawLine(beginPoint, endPoint);
            beginPoint = new Vector3(offset.x + size.x / 2, offset.y + size.y / 2, 0f);
            endPoint = new Vector3(offset.x - size.x / 2, offset.y + size.y / 2, 0f);
            Gizmos.DrawLine(beginPoint, endPoint);
            beginPoint = new Vector3(offset.x - size.x / 2, offset.y + size.y / 2, 0f);
            endPoint = new Vector3(offset.x - size.x / 2, offset.y - size.y / 2, 0f);
            Gizmos.DrawLine(beginPoint, endPoint);
        }
        else
        {
            offset = circleCollider2D.offset;
            // The circle is centred on the collider offset in local space.
            Gizmos.DrawSphere(offset, circleCollider2D.radius);
        }
        // Restoring both values keeps other gizmo drawers from inheriting this color and
        // transform.
        Gizmos.color = oldGizmosColor;
        Gizmos.matrix = oldGizmosMatrix;
    }
}
