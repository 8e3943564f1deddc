using UnityEngine;

// A post of the field.
public class poteau : MonoBehaviour
{
    public bool bPoteauCoteAccessoire1m, bPoteauCoteAccessoire2m, bPoteauCoteAccessoire3m;
    public bool bVolley, bBut, bDouble, bPareBallon;
    public int taille, palissadeFronton, indice;
}
