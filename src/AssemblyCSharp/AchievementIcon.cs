/*
 * Sets a caption and puts one sprite on every listed image.
 */
using UnityEngine;
using UnityEngine.UI;

namespace AssemblyCSharp
{
    public class AchievementIcon : MonoBehaviour
    {
        public Image[] images;
        public Text text;

        public void SetImage(Sprite sprite, string name)
        {
            text.text = name;

            // An empty array changes only the caption.
            foreach (var image in images)
            {
                image.sprite = sprite;
            }
        }
    }
}
