// Stand-in for Unity's UI (UnityEngine.UI), not Unity itself: only what src/ calls. Nothing is drawn.
namespace UnityEngine.UI
{
    public class Text : MonoBehaviour
    {
        public string text = string.Empty;
    }

    public class Image : MonoBehaviour
    {
        public Sprite sprite;
        public float fillAmount = 1;
        public RectTransform rectTransform = new RectTransform();

        public void SetNativeSize() => rectTransform.sizeDelta = new Vector2(sprite.rect.width, sprite.rect.height);
    }
}
