// Stands in for Unity's UI package: the Image's fill and the Slider that a script declares.
namespace UnityEngine.UI
{
    public class Image : Behaviour
    {
        float fill = 1;

        /// <summary>Kept within 0..1.</summary>
        public float fillAmount
        {
            get => fill;
            set => fill = System.Math.Clamp(value, 0f, 1f);
        }
    }

    public class Slider : Behaviour
    {
    }
}
