using UnityEngine;

public static class ExtensionMethods
{
    public static TextMesh TextMesh(this Transform transform)
    {
        return transform.GetComponent<TextMesh>();
    }

    public static Animator Animator(this Transform transform)
    {
        return transform.GetComponent<Animator>();
    }

    /// <summary>
    /// Scales characterSize so the text fills its parent's renderer along the axes given, growing or
    /// shrinking it.
    /// </summary>
    public static void AdjustFontSize(this TextMesh text, bool fitWidth, bool fitHeight)
    {
        Vector3 size = text.renderer.bounds.size;
        Vector3 space = text.transform.parent.renderer.bounds.size;
        float scale = 0f;
        if (fitWidth && size.x > 0f)
            scale = space.x / size.x;
        if (fitHeight && size.y > 0f && (scale == 0f || space.y / size.y < scale))
            scale = space.y / size.y;
        if (scale > 0f)
            text.characterSize *= scale;
    }
}
