/*
 * Tints a list of materials with one color while the watched MoodController is in a given mood and
 * another color otherwise. If no controller is assigned, Start uses the first MoodController found
 * in the scene.
 */
using System.Collections.Generic;
using UnityEngine;

public class MoodMaterialColor : MonoBehaviour
{
    public MoodController moodController;
    public Color matchColor;
    public Color noMatchColor;
    public Mood mood;
    public List<Material> materials;

    // Start is called before the first frame update
    void Start()
    {
        if (!moodController)
        {
            moodController = FindObjectOfType<MoodController>();
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (!moodController)
        {
            return;
        }

        Color color = moodController.mood == mood ? matchColor : noMatchColor;
        foreach (var material in materials)
        {
            // Every renderer that shares one of these materials changes color along with it.
            material.color = color;
        }
    }
}
