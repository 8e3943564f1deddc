using UnityEngine;

// The mesh-45 net of a frame; its children are the net strips.
public class grilleparefilet45 : MonoBehaviour { }
