/*
 * Randomizes a book's look once at start: a cover material for the first renderer slot, a title, a
 * subtitle and a scale, each drawn from the configured arrays.
 */
using UnityEngine;
using TMPro;

public class Book : MonoBehaviour
{
    [SerializeField] Material[] materials;
    [SerializeField] string[] titles;
    [SerializeField] string[] subTitles;
    [SerializeField] MeshRenderer renderer;
    [SerializeField] TMP_Text titleText;
    [SerializeField] TMP_Text subTitleText;

    private void Start()
    {
        int rand = Random.Range(0, materials.Length);
        Material[] mats = renderer.materials;
        // Random.Range(0, 0) returns 0, so this guard keeps an empty material list from being
        // indexed.
        if(materials.Length >= 1)
        {
            mats[0] = materials[rand];
            renderer.materials = mats;
        }

        rand = Random.Range(0, titles.Length);
        titleText.text = titles[rand];

        rand = Random.Range(0, subTitles.Length);
        subTitleText.text = subTitles[rand];


        transform.localScale = new Vector3(Random.Range(0.5f, 0.7f), Random.Range(-0.7f, -0.5f), Random.Range(0.1f, 0.3f));
    }

}
