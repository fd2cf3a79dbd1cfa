// Stand-in for UnityEngine's immediate-mode GUI and its value types. Standard output stands for the screen:
// Label and Button print their text, a line each; Button answers a click that the host has queued.
using System;

namespace UnityEngine {
    public struct Color {
        public float r, g, b, a;

        public Color(float r, float g, float b, float a) {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }

        public static Color grey { get { return new Color(0.5f, 0.5f, 0.5f, 1f); } }

        public override string ToString() { return string.Format("RGBA({0}, {1}, {2}, {3})", r, g, b, a); }
    }

    public struct Rect {
        public float x, y, width, height;

        public Rect(float x, float y, float width, float height) {
            this.x = x;
            this.y = y;
            this.width = width;
            this.height = height;
        }
    }

    public class GUISkin : Object { }

    public class TextAsset : Object { }

    public class Texture2D : Object { }

    public static class GUI {
        public delegate void WindowFunction(int id);

        public static GUISkin skin;
        // Clicks the host has queued; each Button drawn takes one.
        public static int clicks;

        public static Rect Window(int id, Rect clientRect, WindowFunction func, string text) {
            func(id);
            return clientRect;
        }

        public static void Label(Rect position, string text) { Console.WriteLine(text); }

        public static bool Button(Rect position, string text) {
            Console.WriteLine("[" + text + "]");
            if (clicks == 0) return false;
            clicks--;
            return true;
        }

        public static float HorizontalScrollbar(Rect position, float value, float size, float leftValue, float rightValue) {
            return value;
        }
    }
}
