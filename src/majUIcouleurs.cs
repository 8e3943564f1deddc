using UnityEngine;

// The colour choices of the field.
public class majUIcouleurs : MonoBehaviour
{
    public int indiceCouleurTerrain, indiceCouleurRaquette, indiceCouleurPoteaux, indiceCouleurGrilles, indiceCouleurPlastique, indiceCouleurBois;
}
