using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows the images named in frameNames from folderPath in turn on its Image: the first (eyes
/// open) for openTime, each other (the blink) for blinkTime.
/// </summary>
[RequireComponent(typeof(Image))]
public class ResourceImageBlinker : MonoBehaviour
{
    public string folderPath;
    public string[] frameNames = { "0", "1" };
    public float openTime = 2.5f;
    public float blinkTime = 0.15f;

    private Image image;
    private Sprite[] frames;
    private int frame;
    private float nextSwitch;

    /// <summary>Loads the frames of folderPath (set it first) and starts on the open image.</summary>
    protected void OnEnable()
    {
        image = GetComponent<Image>();
        frames = new Sprite[frameNames.Length];
        for (int i = 0; i < frames.Length; i++)
        {
            frames[i] = Resources.Load<Sprite>(folderPath + frameNames[i]);
        }
        ShowFrame(0);
    }

    private void Update()
    {
        if (frames.Length > 1 && Time.time >= nextSwitch)
        {
            ShowFrame((frame + 1) % frames.Length);
        }
    }

    private void ShowFrame(int index)
    {
        frame = index;
        if (frames.Length > 0)
        {
            image.sprite = frames[frame];
        }
        nextSwitch = Time.time + (frame == 0 ? openTime : blinkTime);
    }
}
