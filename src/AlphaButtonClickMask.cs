/*
 * Lets UI raycasts hit the attached Image only where its sprite is visibly opaque. Start caches
 * the Image once and logs an error when there is no sprite texture or it cannot be read.
 * IsRaycastLocationValid is the ICanvasRaycastFilter hook. It converts the screen point into the
 * Image's local rect, normalizes it to 0..1 and maps it into the sprite's sub-rect of the texture.
 * It then samples alpha there, so a click is accepted only when alpha exceeds 0.1.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class AlphaButtonClickMask : MonoBehaviour, ICanvasRaycastFilter
{
    protected Image _image;


    public void Start()
    {
        _image = GetComponent<Image>();

        // An Image without a sprite has no texture and gets the error message below.
        Texture2D texture = _image.sprite ? _image.sprite.texture : null;
        bool doTheExceptionsExist = false;

        if (texture != null)
        {
            // Will throw an exceptionif the texture is not readable
            try
            {
                texture.GetPixels32();
            }
            catch (UnityException e)
            {
                Debug.LogError(e.Message);
                doTheExceptionsExist = true;
            }
        }
        else
        {
            doTheExceptionsExist = true;
        }

        if (doTheExceptionsExist)
        {
            Debug.LogError("This script need an Image with a readbale Texture2D to work.");
        }
    }


    public bool IsRaycastLocationValid(Vector2 sp, Camera eventCamera)
    {
        Vector2 localPos;

        RectTransformUtility.ScreenPointToLocalPointInRectangle(_image.rectTransform,
                                                                sp,
                                                                eventCamera,
                                                                out localPos);

        // Image's (0,0) is located on the bottem left, while localPos (0,0) is at the middle, hence the +0.5
        Vector2 normalizedlocalPos = new Vector2(0.5f + localPos.x / _image.rectTransform.rect.width,
                                                 0.5f + localPos.y / _image.rectTransform.rect.height);

        // Example: a rect 200 wide with localPos.x = 50 gives normalized x 0.75. With a sprite
        // rect starting at x 64 and 128 wide, that maps to pixel 64 + 96 = 160. On a 256-wide
        // texture, the division below turns it into a UV of 0.625.
        Vector2 mappedPosition = new Vector2(_image.sprite.rect.x + (normalizedlocalPos.x * _image.sprite.rect.width),
                                             _image.sprite.rect.y + (normalizedlocalPos.y * _image.sprite.rect.height));


        mappedPosition.x /= _image.sprite.texture.width;
        mappedPosition.y /= _image.sprite.texture.height;

        return _image.sprite.texture.GetPixelBilinear(mappedPosition.x, mappedPosition.y).a > 0.1f;

    }
}
