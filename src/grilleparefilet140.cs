using UnityEngine;

// The mesh-140 net of a frame; its children are the net strips.
public class grilleparefilet140 : MonoBehaviour { }
