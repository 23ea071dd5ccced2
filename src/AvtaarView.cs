/*
 * Fills an avatar tile with its sprite and id, stores the color, and tints this object's Image
 * with it at full opacity.
 */
using UnityEngine;
using UnityEngine.UI;

public class AvtaarView : MonoBehaviour
{
    public int Id;
    public Image Avtaar;
    public Color BG_Color;
    public GameObject Selection;
    public void SetAvtaarImage(Sprite sprite, Color color, int id)
    {
        Avtaar.sprite = sprite;
        Id = id;
        BG_Color = color;
        GetComponent<Image>().color = new Color(color.r, color.g, color.b, 1f);
    }
}
