using UnityEngine;

// A goal end of the field, parent of its posts, frames and accessories.
public class fronton : MonoBehaviour
{
    public float posObjets;
    public GameObject[] tabBase;
}
