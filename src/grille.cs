using UnityEngine;

// A frame of the field.
public class grille : MonoBehaviour
{
    public bool bCompter, bAngleRond, bCombineBresilien, bAngle;
    public int perso, largeurGrille, niveau, palissadeFronton, taille, indice;
}
