/*
 * Static UI helpers: three shared colour constants, a recursive pass that sets the outline colour
 * of every UILabel under a transform, and a routine that destroys all children of a transform.
 */
using UnityEngine;


public class csUTILLHelper
{

    public static Color _color_01 = new Color( 0.27058825f, 0.5176471f, 0.023529412f);
    public static Color _color_02 = new Color( 0.5019608f, 0.27450982f, 0.07058824f);
    public static Color _color_03 = new Color(0.36862746f, 0.36862746f, 0.36862746f);

    /// <summary>
    /// Walks all descendants depth-first; a label on _parent itself is left unchanged.
    /// </summary>
    public static void ChangeColorLabelOutLineInChild(Transform _parent, Color _color)
    {
        for (int i = 0; i < _parent.childCount; i++)
        {
            Transform _child = _parent.GetChild(i);
            UILabel _label = _child.GetComponent<UILabel>();
            if (_label != null)
            {
                _label.effectColor = _color;

            }

            if (_child.childCount > 0)
            {
                ChangeColorLabelOutLineInChild(_child, _color);
            }
        }
    }

    /// <summary>
    /// Destroys every child of _parent, as a list does before it is built again.
    /// </summary>
    public static void DestroyChildren(Transform _parent)
    {
        // Counts down from the last child so each index stays valid; Destroy takes effect later in
        // the frame, not at the call.
        for (int i = _parent.childCount - 1; i >= 0; i--)
        {
            Object.Destroy(_parent.GetChild(i).gameObject);
        }
    }

}
