/*
 * Shows and hides four overlay sprites, and provides helpers that build sprites from a flat color
 * or from encoded image bytes. Each ON method creates its sprite through CreateSprite on the first
 * call and caches it in a private static field. Later ON calls only move the cached object back
 * into view. The matching OFF method parks the object at (100, 10, 10) instead of destroying it,
 * so it can be shown again without being rebuilt. An OFF call does nothing if ON was never called.
 * SetSprite swaps the image on an existing sprite object.
 */
using UnityEngine;
public class GO : MonoBehaviour
{
    #region Global variables
    public static Color32 Color_bg1 = new Color32(159, 159, 159, 255);
    public static Color32 Color_bg2 = new Color32(188, 165, 116, 255);
    public static Color32 ColorRed = new Color32(255, 0, 0, 255);
    public static Color32 ColorDarkViolet = new Color32(148, 0, 211, 255);
    public static Color32 ColorTransparent = new Color32(0, 0, 0, 0);
    /// <summary>
    /// Cached sprite objects, null until the matching ON method first runs, then shared by every
    /// caller for as long as the static fields live.
    /// </summary>
    private static GameObject GOrepStart = null;
    private static GameObject GOrepUpdate = null;
    private static GameObject GOrepStop = null;
    private static GameObject GOwin = null;
    #endregion

    #region GameObject creating events
    public static void ONrepStart()
    {
        if (GOrepStart == null)
        {
            GOrepStart = CreateSprite("repStart", ColorRed, new Vector3(0, 5, 1), 440, 10, false);
        }
        else
        {
            GOrepStart.transform.position = new Vector3(0, 5, 1);
        }
    }
    public static void OFFrepStart()
    {
        if (GOrepStart != null)
        {
            // Off-screen parking spot shared by every OFF method; showing the sprite again only
            // resets its position.
            GOrepStart.transform.position = new Vector3(100, 10, 10);
        }
    }

    public static void ONrepUpdate()
    {
        if (GOrepUpdate == null)
        {
            GOrepUpdate = CreateSprite("repUpdate", ColorDarkViolet, new Vector3(0, 4.9f, 1), 440, 10, false);
        }
        else
        {
            GOrepUpdate.transform.position = new Vector3(0, 4.9f, 1);
        }
    }
    public static void OFFrepUpdate()
    {
        if (GOrepUpdate != null)
        {
            GOrepUpdate.transform.position = new Vector3(100, 10, 10);
        }
    }

    public static void ONrepStop()
    {
        if (GOrepStop == null)
        {
            // repStop uses the same color and position as repUpdate, so showing both at once
            // stacks them in one place.
            GOrepStop = CreateSprite("repStop", ColorDarkViolet, new Vector3(0, 4.9f, 1), 440, 10, false);
        }
        else
        {
            GOrepStop.transform.position = new Vector3(0, 4.9f, 1);
        }
    }

    public static void OFFrepStop()
    {
        if (GOrepStop != null)
        {
            GOrepStop.transform.position = new Vector3(100, 10, 10);
        }
    }

    public static void ONwin()
    {
        if (GOwin == null)
        {
            // Here the image bytes decide the size; the sprite is scaled three times in x and y
            // and placed at z = -3.
            GOwin = CreateSprite("win", Res.win, new Vector3(0, 0, -3), new Vector3(3, 3, 0), false);
        }
        else
        {
            GOwin.transform.position = new Vector3(0, 0, -3);
        }
    }
    public static void OFFwin()
    {
        if (GOwin != null)
        {
            GOwin.transform.position = new Vector3(100, 10, 10);
        }
    }
    #endregion

    #region Creating Sprite
    public static GameObject CreateSprite(string name, Color32 color, Vector3 position, int width, int height, bool fCollider)
    {
        var GOsprite = new GameObject(name);
        GOsprite.transform.position = position;
        GOsprite.transform.localScale = new Vector3(1f, 1f, 1f);
        var sr = GOsprite.AddComponent<SpriteRenderer>();
        // With Unity's default of 100 pixels per unit, the 440×10 texture used by the ON methods
        // gives a bar 4.4 units wide and 0.1 high, tinted by the color argument.
        Texture2D tex = new Texture2D(width, height);
        Sprite spr = Sprite.Create(tex, new Rect(0, 0, tex.width, tex.height), new Vector2(0.5f, 0.5f));
        sr.sprite = spr;
        sr.color = color;
        if (fCollider)
        {
            BoxCollider bc = GOsprite.AddComponent<BoxCollider>();
            // Keeps the collider's x and y and gives it a depth of 0.1.
            bc.size = new Vector3(bc.size.x, bc.size.y, 0.1f);
        }
        GOsprite.isStatic = true;
        return GOsprite;
    }
    public static GameObject CreateSprite(string name, byte[] image, Vector3 position, Vector3 scale, bool fCollider)
    {
        var GOsprite = new GameObject(name);
        GOsprite.transform.position = position;
        GOsprite.transform.localScale = scale;
        var sr = GOsprite.AddComponent<SpriteRenderer>();
        // LoadImage resizes the texture to the decoded image, so the 0×0 start size does not
        // matter and the Rect covers the whole picture.
        Texture2D tex = new Texture2D(0, 0);
        tex.LoadImage(image);
        Sprite spr = Sprite.Create(tex, new Rect(0, 0, tex.width, tex.height), new Vector2(0.5f, 0.5f));
        sr.sprite = spr;
        if (fCollider)
        {
            BoxCollider bc = GOsprite.AddComponent<BoxCollider>();
            bc.size = new Vector3(bc.size.x, bc.size.y, 0.1f);
        }
        GOsprite.isStatic = true;
        return GOsprite;
    }

    public static void SetSprite(byte[] image, GameObject spriteGO)
    {
        // Requires spriteGO to already have a SpriteRenderer, such as one made by CreateSprite;
        // otherwise sr is null and setting its sprite throws.
        var sr = spriteGO.GetComponent<SpriteRenderer>();
        Texture2D tex = new Texture2D(0, 0);
        tex.LoadImage(image);
        Sprite spr = Sprite.Create(tex, new Rect(0, 0, tex.width, tex.height), new Vector2(0.5f, 0.5f));
        sr.sprite = spr;
    }
    #endregion
}
