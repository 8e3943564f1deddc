// Plain stand-in for the Unity engine, the host program that runs these scripts and is not
// rebuilt here. It holds only the members that the project's scripts and the example call: a
// GameObject tree with components, the UI fields they read, and the logging they write.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Component
    {
        internal GameObject objet;

        public GameObject gameObject { get { return objet; } }
        public Transform transform { get { return objet.transform; } }

        public T[] GetComponentsInChildren<T>() { return objet.GetComponentsInChildren<T>(); }

        public T GetComponentInChildren<T>()
        {
            T[] trouves = objet.GetComponentsInChildren<T>();
            return trouves.Length > 0 ? trouves[0] : default(T);
        }
    }

    /// <summary>
    /// Empty here: Unity itself calls Awake, Start and Update on an active MonoBehaviour, while
    /// this stub never does, so such methods run only when code calls them.
    /// </summary>
    public class MonoBehaviour : Component { }

    public class Transform : Component
    {
        internal Transform parent;
        private readonly List<Transform> enfants = new List<Transform>();

        public int childCount { get { return enfants.Count; } }
        public Transform GetChild(int index) { return enfants[index]; }

        public void SetParent(Transform nouveauParent)
        {
            if (parent != null) parent.enfants.Remove(this);
            parent = nouveauParent;
            if (parent != null) parent.enfants.Add(this);
        }
    }

    public class GameObject
    {
        private static readonly List<GameObject> crees = new List<GameObject>();
        private readonly List<Component> composants = new List<Component>();

        public string name;
        public Transform transform { get; private set; }
        public bool activeSelf { get; private set; }

        public GameObject(string name)
        {
            this.name = name;
            activeSelf = true;
            transform = AddComponent<Transform>();
            crees.Add(this);
        }

        public void SetActive(bool value) { activeSelf = value; }

        public T AddComponent<T>() where T : Component, new()
        {
            T composant = new T();
            composant.objet = this;
            composants.Add(composant);
            return composant;
        }

        public T GetComponent<T>()
        {
            foreach (Component composant in composants)
            {
                if (composant is T trouve) return trouve;
            }
            return default(T);
        }

        /// <summary>Components of this object and of all its descendants, inactive objects skipped.</summary>
        public T[] GetComponentsInChildren<T>()
        {
            List<T> trouves = new List<T>();
            Ajoute(this, trouves);
            return trouves.ToArray();
        }

        private static void Ajoute<T>(GameObject objet, List<T> trouves)
        {
            if (!objet.activeSelf) return;
            foreach (Component composant in objet.composants)
            {
                if (composant is T trouve) trouves.Add(trouve);
            }
            for (int i = 0; i < objet.transform.childCount; i++)
            {
                Ajoute(objet.transform.GetChild(i).gameObject, trouves);
            }
        }

        private bool activeInHierarchy
        {
            get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public static GameObject Find(string name)
        {
            return crees.Find(objet => objet.name == name && objet.activeInHierarchy);
        }
    }

    public class CanvasGroup : Component
    {
        public float alpha = 1;
        public bool interactable = true;
        public bool blocksRaycasts = true;
    }

    /// <summary>
    /// Has no alpha; Unity's Color also carries a, which its three-argument constructor sets to 1.
    /// </summary>
    public struct Color
    {
        public float r, g, b;

        public Color(float r, float g, float b)
        {
            this.r = r;
            this.g = g;
            this.b = b;
        }
    }

    public static class Mathf
    {
        public static float Ceil(float f) { return (float)Math.Ceiling(f); }
    }

    public static class Debug
    {
        /// <summary>
        /// Writes to standard error; Unity sends the message to its Console window and log file.
        /// </summary>
        public static void Log(object message) { Console.Error.WriteLine(message); }
    }
}

namespace UnityEngine.UI
{
    public class Text : MonoBehaviour
    {
        public string text;
        public Color color;
    }

    public class InputField : MonoBehaviour
    {
        public string text = string.Empty;
    }
}

namespace UnityEngine.SceneManagement { }
