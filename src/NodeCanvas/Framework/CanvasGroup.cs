/*
 * Serializable data holder for a named, colored rectangle on the canvas; it can be built empty or
 * from a rect and a name.
 */
namespace NodeCanvas.Framework
{
    using UnityEngine;

    [System.Serializable]
    public class CanvasGroup
    {
        public string name;
        public Rect rect;
        public Color color;

        public CanvasGroup() { }
        public CanvasGroup(Rect rect, string name)
        {
            this.rect = rect;
            this.name = name;
        }
    }
}
