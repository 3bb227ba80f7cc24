// Stand-in for NGUI's UICamera: the UI camera, touches by id, and the host's taps and held fingers (Tap/Press/Release).
using System.Collections.Generic;
using UnityEngine;

public class UICamera : MonoBehaviour
{
    public class MouseOrTouch
    {
        public Vector2 pos;
        public GameObject pressed;
    }

    static readonly List<UICamera> list = new List<UICamera>();
    static readonly SortedDictionary<int, MouseOrTouch> mTouches = new SortedDictionary<int, MouseOrTouch>();
    static int mLastID;

    public static Camera currentCamera;
    public static int currentTouchID = -100;

    public static Camera mainCamera
    {
        get
        {
            list.RemoveAll(c => c == null);
            foreach (UICamera c in list)
            {
                Camera cam = c.GetComponent<Camera>();
                if (cam != null) return cam;
            }
            return null;
        }
    }

    void OnEnable() { list.Add(this); }
    void OnDisable() { list.Remove(this); }

    public static MouseOrTouch GetTouch(int id, bool createIfMissing = false)
    {
        MouseOrTouch t;
        if (!mTouches.TryGetValue(id, out t) && createIfMissing) mTouches[id] = t = new MouseOrTouch();
        return t;
    }

    // A finger that goes down on go's screen position plus offset; the new touch becomes the current one.
    static int Begin(GameObject go, Vector2 offset)
    {
        int id = ++mLastID;
        currentCamera = mainCamera;
        Vector2 p = currentCamera != null ? (Vector2)currentCamera.WorldToScreenPoint(go.transform.position) : Vector2.zero;
        MouseOrTouch t = GetTouch(id, true);
        t.pos = new Vector2(p.x + offset.x, p.y + offset.y);
        t.pressed = go;
        currentTouchID = id;
        return id;
    }

    static void SetInputTouches()
    {
        List<Vector2> held = new List<Vector2>();
        foreach (MouseOrTouch t in mTouches.Values) held.Add(t.pos);
        Input.SetTouches(held.ToArray());
    }

    public static void Tap(GameObject go)
    {
        int id = Begin(go, Vector2.zero);
        go.SendMessage("OnPress", true);
        go.SendMessage("OnPress", false);
        go.SendMessage("OnClick");
        mTouches.Remove(id);
    }

    public static void Press(GameObject go, Vector2 offsetPixels)
    {
        Begin(go, offsetPixels);
        SetInputTouches();
        go.SendMessage("OnPress", true);
    }

    public static void Release(GameObject go)
    {
        foreach (KeyValuePair<int, MouseOrTouch> kv in mTouches)
        {
            if (kv.Value.pressed != go) continue;
            currentTouchID = kv.Key;
            currentCamera = mainCamera;
            go.SendMessage("OnPress", false);
            mTouches.Remove(kv.Key);
            SetInputTouches();
            return;
        }
    }
}
