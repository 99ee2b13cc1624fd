using System.IO;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Loads resources by name: prefabs are instantiated (under a parent or at a position), sprites
/// are returned; screenshots are taken and saved to the cache folder.
/// </summary>
public static class CCLoad
{
    /// <summary>
    /// A new instance of the prefab under parent, keeping the prefab's local position, rotation
    /// and scale; null when there is no such prefab.
    /// </summary>
    public static GameObject LoadGameObject(string name, Transform parent)
    {
        return LoadGameObject(name, parent, true);
    }

    /// <param name="keepLocal">true: the prefab's local position, rotation and scale are kept under
    /// the parent (what every caller asks for); false: its world ones are.</param>
    public static GameObject LoadGameObject(string name, Transform parent, bool keepLocal)
    {
        // Made under the parent, so its Awake already finds what is above it.
        GameObject obj = Instantiate(name, keepLocal ? parent : null);
        if (obj != null && !keepLocal)
        {
            obj.transform.SetParent(parent, true);
        }
        return obj;
    }

    /// <summary>
    /// A new instance under parent at the given local position.
    /// </summary>
    public static GameObject LoadGameObject(string name, Transform parent, Vector3 localPos)
    {
        GameObject obj = LoadGameObject(name, parent, true);
        if (obj != null)
        {
            obj.transform.localPosition = localPos;
        }
        return obj;
    }

    /// <summary>
    /// A new instance at the given world position, with no parent.
    /// </summary>
    public static GameObject LoadGameObject(string name, Vector3 pos)
    {
        GameObject obj = Instantiate(name);
        if (obj != null)
        {
            obj.transform.position = pos;
        }
        return obj;
    }

    /// <summary>
    /// The T component of a new instance under parent; null when the prefab is missing.
    /// </summary>
    public static T Load<T>(string name, Transform parent) where T : Component
    {
        GameObject obj = LoadGameObject(name, parent);
        return obj != null ? obj.GetComponent<T>() : null;
    }

    public static T LoadResource<T>(string name, Transform parent) where T : Component
    {
        return Load<T>(name, parent);
    }

    /// <summary>
    /// The T of a new instance, found on it or below it (a target's callers remove the loaded
    /// instance as the component's parent).
    /// </summary>
    public static T LoadResource<T>(string name, Transform parent, bool keepLocal) where T : Component
    {
        GameObject obj = LoadGameObject(name, parent, keepLocal);
        return obj != null ? obj.GetComponentInChildren<T>() : null;
    }

    public static Sprite LoadSprite(string name)
    {
        return Resources.Load<Sprite>(name);
    }

    public static void SetSprite(Image image, string name)
    {
        image.sprite = LoadSprite(name);
    }

    /// <summary>
    /// The screen at scale times its size. Nothing is drawn in this build, so the texture is blank.
    /// </summary>
    public static Texture2D GetScreenShot(float scale)
    {
        int width = (int)(Screen.width * scale);
        int height = (int)(Screen.height * scale);
        return new Texture2D(width, height);
    }

    /// <summary>
    /// Writes the texture as PNG to the cache folder, where GameMainController.LoadTexture reads
    /// it back.
    /// </summary>
    public static void SaveTexture(string fileName, Texture2D texture)
    {
        Directory.CreateDirectory(Application.temporaryCachePath);
        File.WriteAllBytes(Path.Combine(Application.temporaryCachePath, fileName), texture.EncodeToPNG());
    }

    static GameObject Instantiate(string name, Transform parent = null)
    {
        GameObject prefab = Resources.Load<GameObject>(name);
        if (prefab == null)
            return null;
        return parent != null ? Object.Instantiate(prefab, parent) : Object.Instantiate(prefab);
    }
}
