// Stand-in for the NGUI interface kit: the button colour and its tween, labels, the popup list,
// localization, the camera's input focus and NGUITools. A tween ends on the next frame.
using System.Collections.Generic;
using UnityEngine;

public class UIButtonColor : MonoBehaviour {
    public GameObject tweenTarget;
    public Color hover = new Color(0.6f, 1f, 0.2f, 1f);
    public Color pressed = Color.grey;

    protected bool mStarted;
    protected Color defaultColor;

    void Start() {
        if (!mStarted) {
            mStarted = true;
            Init();
        }
    }

    protected void Init() {
        if (tweenTarget == null) tweenTarget = gameObject;
        UILabel label = tweenTarget.GetComponent<UILabel>();
        if (label != null) defaultColor = label.color;
    }

    protected virtual void OnEnable() {
        if (mStarted) TweenColor.Begin(tweenTarget, 0.15f, defaultColor);
    }

    public virtual void OnHover(bool isOver) {
        Start();
        TweenColor.Begin(tweenTarget, 0.15f, isOver ? hover : defaultColor);
    }

    public virtual void OnPress(bool isPressed) {
        Start();
        TweenColor.Begin(tweenTarget, 0.15f, isPressed ? pressed : defaultColor);
    }
}

public class TweenColor : MonoBehaviour {
    Color to;

    public Color color {
        // Only a UILabel on the same object takes the colour here, where NGUI's tween also colours
        // other widgets, lights and materials.
        get { return GetComponent<UILabel>().color; }
        set { GetComponent<UILabel>().color = value; }
    }

    /// <summary>
    /// The duration is ignored: the colour jumps on the next Update, where NGUI's tween blends over
    /// that many seconds.
    /// </summary>
    public static TweenColor Begin(GameObject go, float duration, Color color) {
        TweenColor tc = go.GetComponent<TweenColor>() ?? go.AddComponent<TweenColor>();
        tc.to = color;
        tc.enabled = true;
        return tc;
    }

    void Update() {
        color = to;
        enabled = false;
    }
}

public class UILabel : MonoBehaviour {
    public string text;
    public Color color;
}

public class UIPopupList : MonoBehaviour {
    public List<string> items = new List<string>();
    public GameObject eventReceiver;
    public string functionName;
    string mSelection;

    public string selection {
        get { return mSelection; }
        set {
            mSelection = value;
            if (eventReceiver != null) eventReceiver.SendMessage(functionName, value, SendMessageOptions.DontRequireReceiver);
        }
    }
}

public class Localization : MonoBehaviour {
    public static Localization instance;
    public TextAsset[] languages;
    public string currentLanguage;

    public Localization() { instance = this; }
}

public class UICamera : MonoBehaviour {
    public static bool inputHasFocus;
}

public static class NGUITools {
    public static void SetActive(GameObject go, bool state) { go.active = state; }
}
