/*
 * Extension shortcuts for reading and writing positions. The GameObject overloads work on the
 * world-space transform.position. The RectTransform overloads work on anchoredPosition, which is
 * relative to the anchors, so the same numbers place an object differently depending on the
 * receiver type.
 */
using UnityEngine;

public static class ELVOVEXGameExtension
{

    //GAME OBJECT

    public static void SetPosition(this GameObject gameObject_, float x, float y, float z)
    {
        gameObject_.transform.position = new Vector3(x, y, z);
    }

    public static void SetPosition(this GameObject gameObject_, Vector3 position)
    {
        gameObject_.transform.position = position;
    }

    public static void SetPosition(this RectTransform recttransfrom_, float x, float y)
    {
        recttransfrom_.anchoredPosition = new Vector2(x, y);
    }

    public static void SetPosition(this RectTransform recttransform, Vector2 position)
    {
        recttransform.anchoredPosition = position;
    }

    public static Vector3 GetPosition(this GameObject gameObject_)
    {
        return gameObject_.transform.position;
    }

    public static Vector2 GetPosition(this RectTransform recttransform)
    {
        return recttransform.anchoredPosition;
    }

    public static void SetPositionZ(this GameObject gameObject_, float z)
    {
        // Rebuilds the whole vector from the current x and y, because a single component of
        // transform.position cannot be assigned directly; for (1, 2, 3) and z = 5 the result is
        // (1, 2, 5).
        gameObject_.transform.position = new Vector3(gameObject_.transform.position.x, gameObject_.transform.position.y, z);

    }

}
