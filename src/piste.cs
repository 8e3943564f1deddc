using UnityEngine;

// The running track beside the field.
public class piste : MonoBehaviour
{
    public int nbCouloirs;
    public float largeurCouloirs;
}
