using System;
using System.Globalization;
using LitJson;
using strange.extensions.context.impl;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Small helpers: positions between the scene camera, the UI camera and the screen, the context's
/// instances for code without injection, enum parsing, saved vectors and JSON keys, alpha.
/// </summary>
public static class CCTool
{
    /// <summary>
    /// The instance the game's context binds for T (e.g. SoundManager, GameRecordStateModel).
    /// </summary>
    public static T GetInstance<T>()
    {
        CrossContext context = (CrossContext)Context.firstContext;
        return context.injectionBinder.GetInstance<T>();
    }

    /// <summary>
    /// Parses an enum value by its name.
    /// </summary>
    public static T GetEnmu<T>(string name)
    {
        return (T)Enum.Parse(typeof(T), name);
    }

    public static bool RandomBool
    {
        get { return UnityEngine.Random.Range(0, 2) == 0; }
    }

    /// <summary>
    /// A random element of the array.
    /// </summary>
    public static T GetRandomItem<T>(this T[] array)
    {
        return array[UnityEngine.Random.Range(0, array.Length)];
    }

    public static bool GetKeyDown(KeyCode key)
    {
        return Input.GetKeyDown(key);
    }

    public static Color Color255To1(int r, int g, int b, int a)
    {
        return new Color(r / 255f, g / 255f, b / 255f, a / 255f);
    }

    /// <summary>
    /// Length in seconds of the legacy animation clip on the object or its children; 0 when there
    /// is no such clip.
    /// </summary>
    public static float GetAnimLength(GameObject obj, string animName)
    {
        Animation anim = obj.GetComponentInChildren<Animation>();
        if (anim == null)
            return 0f;
        AnimationClip clip = anim.GetClip(animName);
        if (clip == null)
            return 0f;
        return clip.length;
    }

    #region positions

    /// <summary>
    /// The size of the main camera's view at world depth z.
    /// </summary>
    public static Vector2 GetSceneSize(float z)
    {
        Camera cam = Camera.main;
        float distance = Mathf.Abs(z - cam.transform.position.z);
        Vector3 min = cam.ViewportToWorldPoint(new Vector3(0, 0, distance));
        Vector3 max = cam.ViewportToWorldPoint(new Vector3(1, 1, distance));
        return new Vector2(Mathf.Abs(max.x - min.x), Mathf.Abs(max.y - min.y));
    }

    /// <summary>
    /// The screen size in pixels.
    /// </summary>
    public static Vector2 GetWindowSize()
    {
        return new Vector2(Screen.width, Screen.height);
    }

    public static Vector3 GetSceneToScreenPos(Vector3 scenePos)
    {
        return Camera.main.WorldToScreenPoint(scenePos);
    }

    /// <summary>
    /// The UI world position over a scene point: on screen where the main camera shows it.
    /// </summary>
    public static Vector3 GetSceneToUIWorldPos(Vector3 scenePos)
    {
        return GetScreenToUIWorldPos(GetSceneToScreenPos(scenePos));
    }

    public static Vector3 GetUIToScreenPos(Vector3 uiPos)
    {
        return GameMainController.UICamera.WorldToScreenPoint(uiPos);
    }

    /// <summary>
    /// The point of the UI canvas (Canvas_UI's depth before the UI camera) under a screen position.
    /// </summary>
    public static Vector3 GetScreenToUIWorldPos(Vector3 screenPos)
    {
        Camera cam = GameMainController.UICamera;
        GameObject canvas = GameMainController.Canvas_UI;
        float depth = canvas != null ? Mathf.Abs(canvas.transform.position.z - cam.transform.position.z) : 0f;
        return cam.ScreenToWorldPoint(new Vector3(screenPos.x, screenPos.y, depth));
    }

    #endregion

    #region save data

    /// <summary>
    /// "x,y,z", read back by CreateVecotr3.
    /// </summary>
    public static string Vector3ToString(Vector3 v)
    {
        return string.Format(CultureInfo.InvariantCulture, "{0},{1},{2}", v.x, v.y, v.z);
    }

    public static Vector3 CreateVecotr3(string text)
    {
        string[] parts = text.Split(',');
        return new Vector3(float.Parse(parts[0], CultureInfo.InvariantCulture),
                           float.Parse(parts[1], CultureInfo.InvariantCulture),
                           float.Parse(parts[2], CultureInfo.InvariantCulture));
    }

    /// <summary>
    /// Whether the JSON object has the key; false for anything that is not an object.
    /// </summary>
    public static bool JSContainsKey(JsonData data, string key)
    {
        return data != null && data.IsObject && data.ContainsKey(key);
    }

    /// <summary>
    /// The text of a JSON string value.
    /// </summary>
    public static string GetString(this JsonData data)
    {
        return ((IJsonWrapper)data).GetString();
    }

    #endregion

    #region alpha

    public static void SetImageOpacity(Image image, float alpha)
    {
        Color color = image.color;
        color.a = alpha;
        image.color = color;
    }

    /// <summary>
    /// Sets the alpha of every Image on the object and its children.
    /// </summary>
    public static void SetImageOpacity(GameObject obj, float alpha)
    {
        foreach (Image image in obj.GetComponentsInChildren<Image>())
        {
            SetImageOpacity(image, alpha);
        }
    }

    public static void SetMaterialAlpha(Material material, float alpha)
    {
        Color color = material.color;
        color.a = alpha;
        material.color = color;
    }

    #endregion
}
