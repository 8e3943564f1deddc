using UnityEngine;

// A side palisade, parent of its posts, frames and accessories.
public class palissade : MonoBehaviour { }
