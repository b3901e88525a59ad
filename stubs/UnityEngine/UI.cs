// Stand-in for UnityEngine.UI.Image (Unity UI): only the colour the code sets.
namespace UnityEngine.UI
{
    public class Image : MonoBehaviour
    {
        public Color color { get; set; } = new Color(1, 1, 1, 1);
    }
}
