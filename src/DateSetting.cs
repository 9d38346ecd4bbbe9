/*
 * Extension methods that change one part of a Transform position, rotation or scale, a Rigidbody
 * velocity, or a color's alpha, and keep the other parts. Each method reads the current vector or
 * color, builds a new one with the chosen part replaced or offset, and assigns it back. This round
 * trip is needed because these Unity properties return struct copies, so changing a field of the
 * returned value would not change the object. The local variants work in the parent's space, and
 * the others work in world space.
 */
using UnityEngine;
using UnityEngine.UI;

public static class DateSetting
{
    /// <summary>
    /// This adds to the local y instead of replacing it, so local (1, 2, 0) with y 3 becomes (1, 5,
    /// 0).
    /// </summary>
    public static void AddLocalPositionY(this Transform transform, float y)
    {
        Vector3 v3 = new Vector3(transform.localPosition.x, transform.localPosition.y + y, transform.localPosition.z);
        transform.localPosition = v3;
    }

    public static void SetLocalPositionX(this Transform transform, float x)
    {
        Vector3 v3 = new Vector3(x, transform.localPosition.y, transform.localPosition.z);
        transform.localPosition = v3;
    }

    public static void SetLocalPositionY(this Transform transform, float y)
    {
        Vector3 v3 = new Vector3(transform.localPosition.x, y, transform.localPosition.z);
        transform.localPosition = v3;
    }

    public static void SetLocalPositionZ(this Transform transform, float z)
    {
        Vector3 v3 = new Vector3(transform.localPosition.x, transform.localPosition.y, z);
        transform.localPosition = v3;
    }

    /// <summary>
    /// This sets world-space x; Unity then works out whatever local position under the parent gives
    /// that world x.
    /// </summary>
    public static void SetPositionX(this Transform transform, float x)
    {
        Vector3 v3 = new Vector3(x, transform.position.y, transform.position.z);
        transform.position = v3;
    }

    public static void SetPositionY(this Transform transform, float y)
    {
        Vector3 v3 = new Vector3(transform.position.x, y, transform.position.z);
        transform.position = v3;
    }

    public static void SetPositionZ(this Transform transform, float z)
    {
        Vector3 v3 = new Vector3(transform.position.x, transform.position.y, z);
        transform.position = v3;
    }

    /// <summary>
    /// The two kept angles are read back from the stored rotation, which Unity can report in a
    /// different but equal form, for example -10 read back as 350.
    /// </summary>
    public static void SetLocalEulerAnglesX(this Transform transform, float x)
    {
        Vector3 v3 = new Vector3(x, transform.localEulerAngles.y, transform.localEulerAngles.z);
        transform.localEulerAngles = v3;
    }

    public static void SetLocalEulerAnglesY(this Transform transform, float y)
    {
        Vector3 v3 = new Vector3(transform.localEulerAngles.x, y, transform.localEulerAngles.z);
        transform.localEulerAngles = v3;
    }

    public static void SetLocalEulerAnglesZ(this Transform transform, float z)
    {
        Vector3 v3 = new Vector3(transform.localEulerAngles.x, transform.localEulerAngles.y, z);
        transform.localEulerAngles = v3;
    }

    /// <summary>
    /// This is the world-space version, built from eulerAngles, so the parent's rotation is
    /// included in the values that are read and written.
    /// </summary>
    public static void SetEulerAnglesX(this Transform transform, float x)
    {
        Vector3 v3 = new Vector3(x, transform.eulerAngles.y, transform.eulerAngles.z);
        transform.eulerAngles = v3;
    }

    public static void SetEulerAnglesY(this Transform transform, float y)
    {
        Vector3 v3 = new Vector3(transform.eulerAngles.x, y, transform.eulerAngles.z);
        transform.eulerAngles = v3;
    }

    public static void SetEulerAnglesZ(this Transform transform, float z)
    {
        Vector3 v3 = new Vector3(transform.eulerAngles.x, transform.eulerAngles.y, z);
        transform.eulerAngles = v3;
    }


    /// <summary>
    /// Only local scale is offered because Unity's world scale, lossyScale, is read-only.
    /// </summary>
    public static void SetLocalScaleX(this Transform transform, float x)
    {
        Vector3 v3 = new Vector3(x, transform.localScale.y, transform.localScale.z);
        transform.localScale = v3;
    }

    public static void SetLocalScaleY(this Transform transform, float y)
    {
        Vector3 v3 = new Vector3(transform.localScale.x, y, transform.localScale.z);
        transform.localScale = v3;
    }

    public static void SetLocalScaleZ(this Transform transform, float z)
    {
        Vector3 v3 = new Vector3(transform.localScale.x, transform.localScale.y, z);
        transform.localScale = v3;
    }

    /// <summary>
    /// This replaces one velocity component directly instead of applying a force.
    /// </summary>
    public static void SetVelocityX(this Rigidbody rigidbody, float x)
    {
        Vector3 v3 = new Vector3(x, rigidbody.velocity.y, rigidbody.velocity.z);
        rigidbody.velocity = v3;
    }

    public static void SetVelocityY(this Rigidbody rigidbody, float y)
    {
        Vector3 v3 = new Vector3(rigidbody.velocity.x, y, rigidbody.velocity.z);
        rigidbody.velocity = v3;
    }

    public static void SetVelocityZ(this Rigidbody rigidbody, float z)
    {
        Vector3 v3 = new Vector3(rigidbody.velocity.x, rigidbody.velocity.y, z);
        rigidbody.velocity = v3;
    }

    /// <summary>
    /// This adds to the current velocity, so (2, 0, 0) with x 3 becomes (5, 0, 0).
    /// </summary>
    public static void AddVelocityX(this Rigidbody rigidbody, float x)
    {
        Vector3 v3 = new Vector3(rigidbody.velocity.x + x, rigidbody.velocity.y, rigidbody.velocity.z);
        rigidbody.velocity = v3;
    }

    public static void AddVelocityY(this Rigidbody rigidbody, float y)
    {
        Vector3 v3 = new Vector3(rigidbody.velocity.x, rigidbody.velocity.y + y, rigidbody.velocity.z);
        rigidbody.velocity = v3;
    }

    public static void AddVelocityZ(this Rigidbody rigidbody, float z)
    {
        Vector3 v3 = new Vector3(rigidbody.velocity.x, rigidbody.velocity.y, rigidbody.velocity.z + z);
        rigidbody.velocity = v3;
    }

    /// <summary>
    /// Alpha uses Unity's 0 to 1 range; red, green and blue come from the current color.
    /// </summary>
    public static void SetTextA(this Text text, float a)
    {
        Color color = new Color(text.color.r, text.color.g, text.color.b, a);
        text.color = color;
    }


    public static void SetImageA(this Image image, float a)
    {
        Color color = new Color(image.color.r, image.color.g, image.color.b, a);
        image.color = color;
    }

    /// <summary>
    /// Material.color is the shader's main color property, and only its alpha is replaced.
    /// </summary>
    public static void SetColorA(this Material matrial,float a)
    {
        Color color = new Color(matrial.color.r, matrial.color.g, matrial.color.b, a);
        matrial.color = color;
    }
}
