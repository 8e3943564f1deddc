using UnityEngine;

// The welcome screen, whose entries describe the customer.
public class accueil : MonoBehaviour
{
    public static string ville, CodePostal, international, telephone;
}
