// Stand-in for Unity's UI module (UnityEngine.UI): not the game's own code. Nothing is drawn; the host reads the values.
namespace UnityEngine.UI
{
    public class Text : MonoBehaviour
    {
        public string text = "";
    }

    /// <summary>Its value is kept between minValue and maxValue.</summary>
    public class Slider : MonoBehaviour
    {
        [SerializeField] float min, max = 1, current;
        public float minValue { get => min; set { min = value; this.value = current; } }
        public float maxValue { get => max; set { max = value; this.value = current; } }
        public float value { get => current; set => current = Mathf.Clamp(value, min, max); }
    }
}
