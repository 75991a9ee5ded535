// Stand-in for the outline-effect asset that Hightlight drives: it holds the width, draws nothing.
using UnityEngine;

public class Outline : MonoBehaviour
{
    public float OutlineWidth;
}
