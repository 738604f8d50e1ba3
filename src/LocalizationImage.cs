/*
 * Sets an Image's sprite to the entry in imageList whose position matches the current language's
 * position in Localization.Languages. It registers itself on enable so that later language changes
 * refresh it.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

[ExecuteInEditMode]
public class LocalizationImage : MonoBehaviour {
    public Image image;
    public int index;
    
    public List<Sprite> imageList = new List<Sprite>();

	void OnEnable () {
        if(imageList.Count == 0)
        {
            return;
        }

        Localization.SetLocalizationImage(this);
        ChangeImage();
    }

    public void ChangeImage()
    {
        // If no language name matches, the sprite is left as it was, unlike the index-0 fallback
        // used for texts.
        for (int i = 0, length = Localization.Languages.Length; i < length; i++)
        {
            if (Localization.Languages[i] == Localization.CurrentLanguage)
            {
                ChangeImage(i);
                break;
            }
        }
    }

    public void ChangeImage(int index)
    {
        if(this != null && image == null)
        {
            image = GetComponent<Image>();
        }

        if (image != null)
        {
            image.sprite = imageList[index];
        }
    }
}
