using UnityEngine;

// An accessory placed on the field (gate, bench, bin, bike rack, PMR passage).
public class accessoires : MonoBehaviour
{
    public string nomAccessoire;
}
