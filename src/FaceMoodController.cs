using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Runs in edit mode too, so faces and colours update in the editor.
/// </summary>
[ExecuteInEditMode]
public class FaceMoodController : MonoBehaviour
{
    public SpriteRenderer faceSprite;
    public List<SpriteRenderer> colorSprites;

    // Start is called before the first frame update
    void Start()
    {
        faceSprite = GetComponent<SpriteRenderer>();
    }

    // Update is called once per frame
    void Update()
    {
        // find mood controller
        var moodController = GetComponentInParent<MoodController>();
        // Faces that are not under a MoodController are left unchanged.
        if (moodController == null)
        {
            return;
        }
        // moodSpec is refreshed by MoodController every frame; it is null if no spec matches the
        // mood, and the face is then left unchanged.
        var moodSpec = moodController.moodSpec;
        if (moodSpec == null)
        {
            return;
        }

        // update mood state
        faceSprite.sprite = moodSpec.faceSprite;
        foreach (var sprite in colorSprites)
        {
            sprite.color = moodSpec.color;
        }
    }
}
