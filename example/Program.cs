// Plays Unity's part for the scripts: builds a small field scene, wires the UI into
// decompteAccessoires, then calls its jobs as the engine and the quote buttons do.
// Usage: Example <quote number> [admin]
using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Stands in for the Unity engine around decompteAccessoires. It builds the scene objects by hand,
/// fills the static Global choices, calls the private Start through reflection, then drives the
/// quote steps as the buttons would. CreeDecompte resets Global, so every Global value has to be
/// set after it. Main takes the quote number from its first argument and prints which panels each
/// step left open. It then prints the quote file, whose path it reads from the private fields
/// fileName and filePath.
/// </summary>
public static class Program
{
    /// <summary>
    /// Creates the decompteAccessoires object with its four empty sides and its UI, as the scene
    /// wires them. The configurator's choices start from their defaults, as after Unity's domain
    /// reload on entering play mode.
    /// </summary>
    public static decompteAccessoires CreeDecompte()
    {
        // Every public static field of Global is reset: value types to their default and reference
        // types to null. Without this, choices set by an earlier run in the same process, such as
        // a previous test, would carry into this scene.
        foreach (FieldInfo choix in typeof(Global).GetFields(BindingFlags.Public | BindingFlags.Static))
        {
            // Activator.CreateInstance on a value type gives its zero value, for example 0 for an
            // int and false for a bool.
            choix.SetValue(null, choix.FieldType.IsValueType ? Activator.CreateInstance(choix.FieldType) : null);
        }
        decompteAccessoires decompte = new GameObject("decompteAccessoires").AddComponent<decompteAccessoires>();
        decompte.palissadeHaut = Enfant<palissade>(decompte, "palissadeHaut");
        decompte.palissadeBas = Enfant<palissade>(decompte, "palissadeBas");
        decompte.frontonGauche = Enfant<fronton>(decompte, "frontonGauche");
        decompte.frontonDroite = Enfant<fronton>(decompte, "frontonDroite");
        decompte.scriptCouleurs = Enfant<majUIcouleurs>(decompte, "couleurs");
        decompte.scriptPiste = Enfant<piste>(decompte, "piste");

        // The alert container starts invisible (alpha 0), takes no input and lets raycasts
        // through.
        decompte.ContainerAlerte = Enfant<CanvasGroup>(decompte, "ContainerAlerte");
        decompte.ContainerAlerte.alpha = 0;
        decompte.ContainerAlerte.interactable = false;
        decompte.ContainerAlerte.blocksRaycasts = false;
        decompte.panelAlerte = Objet(decompte.ContainerAlerte, "panelAlerte");
        decompte.panelDEVISCREE = Objet(decompte.ContainerAlerte, "panelDEVISCREE");
        decompte.panelNumDevis = Objet(decompte.ContainerAlerte, "panelNumDevis");
        // The quote-number text and input are created as children of panelNumDevis, not of the
        // container.
        decompte.textNumDevis = Enfant<Text>(decompte.panelNumDevis.transform, "textNumDevis");
        decompte.inputNumDevis = Enfant<InputField>(decompte.panelNumDevis.transform, "inputNumDevis");
        // All three panels start inactive, so PanelsOuverts reports only the panels that the later
        // calls open.
        decompte.panelAlerte.SetActive(false);
        decompte.panelDEVISCREE.SetActive(false);
        decompte.panelNumDevis.SetActive(false);
        return decompte;
    }

    /// <summary>A new child object of parent.</summary>
    public static GameObject Objet(Component parent, string nom)
    {
        GameObject objet = new GameObject(nom);
        objet.transform.SetParent(parent.transform);
        return objet;
    }

    /// <summary>A new child object of parent holding a component T.</summary>
    public static T Enfant<T>(Component parent, string nom) where T : Component, new()
    {
        return Objet(parent, nom).AddComponent<T>();
    }

    /// <summary>
    /// palissadeFronton numbers the side the post belongs to: ConstruitTerrain uses 0 and 1 for the
    /// palisades and 2 and 3 for the frontons.
    /// </summary>
    public static poteau Poteau(Component cote, int palissadeFronton, int indice, int taille)
    {
        poteau nouveau = Enfant<poteau>(cote, "poteau" + indice);
        nouveau.palissadeFronton = palissadeFronton;
        nouveau.indice = indice;
        nouveau.taille = taille;
        return nouveau;
    }

    /// <summary>A counted first-row frame; largeurGrille 0, 1 and 2 are 1 m, 1m50 and 2 m.</summary>
    public static grille Cadre(Component cote, int palissadeFronton, int largeurGrille, int taille)
    {
        grille nouveau = Enfant<grille>(cote, "grille");
        nouveau.bCompter = true;
        nouveau.niveau = 1;
        nouveau.palissadeFronton = palissadeFronton;
        nouveau.largeurGrille = largeurGrille;
        nouveau.taille = taille;
        return nouveau;
    }

    /// <summary>An accessory named nom, with one child per given state (the gate variants).</summary>
    public static accessoires Accessoire(Component cote, string nom, params bool[] enfantsActifs)
    {
        accessoires nouveau = Enfant<accessoires>(cote, nom);
        nouveau.nomAccessoire = nom;
        // Each flag gives one child. For example, Accessoire(x, "Portail2m", false, true) adds two
        // children, the first inactive and the second active.
        foreach (bool actif in enfantsActifs)
        {
            Objet(nouveau, "variante").SetActive(actif);
        }
        return nouveau;
    }

    /// <summary>Calls the private Start(), as Unity does when the scene starts.</summary>
    public static void Demarre(decompteAccessoires decompte)
    {
        typeof(decompteAccessoires).GetMethod("Start", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(decompte, null);
    }

    /// <summary>
    /// Returns the names of the active panels, comma-separated in the fixed order alert, quote
    /// number, quote created, or "none" when no panel is active.
    /// </summary>
    public static string PanelsOuverts(decompteAccessoires decompte)
    {
        string ouverts = string.Empty;
        foreach (GameObject panel in new[] { decompte.panelAlerte, decompte.panelNumDevis, decompte.panelDEVISCREE })
        {
            if (panel.activeSelf)
            {
                // The separator goes only before the second and later names, so panelAlerte and
                // panelDEVISCREE give "panelAlerte, panelDEVISCREE".
                ouverts += (ouverts == string.Empty ? string.Empty : ", ") + panel.name;
            }
        }
        return ouverts == string.Empty ? "none" : ouverts;
    }

    /// <summary>The path of the last quote file written, or null before any.</summary>
    public static string CheminDevis(decompteAccessoires decompte)
    {
        string fileName = (string)Prive(decompte, "fileName");
        // The folder and the file name are joined by plain concatenation, with no separator added.
        return fileName == null ? null : (string)Prive(decompte, "filePath") + fileName;
    }

    static object Prive(decompteAccessoires decompte, string champ)
    {
        return typeof(decompteAccessoires).GetField(champ, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(decompte);
    }

    /// <summary>The example's field: two palisades with 2 m parapets over 1 m frames, two frontons.</summary>
    static decompteAccessoires ConstruitTerrain()
    {
        // This call has to come first: it resets Global and would wipe the settings below.
        decompteAccessoires decompte = CreeDecompte();
        Global.hauteurCadresDefaut0 = 1;
        Global.hauteurCadresDefaut1 = 1;
        Global.hauteurPareBallonDefaut0 = 2;
        Global.hauteurPareBallonDefaut1 = 2;
        Global.hauteurPareBallonDefaut2 = 3;
        Global.hauteurPareBallonDefaut3 = 3;
        Global.bVolley = true;
        Global.bEntretoiseVisible = true;
        Global.bPlatine = true;
        Global.butDroiteRemplissageCoteDroite = 2;
        Global.butDroiteRemplissageCoteGauche = 2;
        Global.butGaucheRemplissageCoteDroite = 2;
        Global.butGaucheRemplissageCoteGauche = 2;

        // Sides 0 and 1 each get three size-2 posts with parapets at indices 0, 8 and 16, with the
        // middle one marked volley. Each side also gets two frames of width 2 (2 m) and size 1.
        for (int cote = 0; cote < 2; cote++)
        {
            palissade paliss = cote == 0 ? decompte.palissadeHaut : decompte.palissadeBas;
            Poteau(paliss, cote, 0, 2).bPareBallon = true;
            poteau volley = Poteau(paliss, cote, 8, 2);
            volley.bVolley = true;
            volley.bPareBallon = true;
            Poteau(paliss, cote, 16, 2).bPareBallon = true;
            Cadre(paliss, cote, 2, 1);
            Cadre(paliss, cote, 2, 1);
        }
        // Adds a second post at index 16 on side 1, of size 3 and marked double.
        Poteau(decompte.palissadeBas, 1, 16, 3).bDouble = true;
        Accessoire(decompte.palissadeHaut, "Banc");
        Accessoire(decompte.palissadeBas, "Portail2m", false, true);

        for (int cote = 2; cote < 4; cote++)
        {
            fronton Fronton = cote == 2 ? decompte.frontonGauche : decompte.frontonDroite;
            Fronton.posObjets = 6;
            // Gives the fronton 25 empty slots; every entry starts as null.
            Fronton.tabBase = new GameObject[25];
            // The goal post sits at index 12, with size 5 on the left fronton and 3 on the right.
            // A frame of width 1 (1m50) and size 2 follows it.
            poteau but = Poteau(Fronton, cote, 12, cote == 2 ? 5 : 3);
            but.bBut = true;
            but.bPareBallon = true;
            Cadre(Fronton, cote, 1, 2);
        }
        return decompte;
    }

    static void Main(string[] args)
    {
        decompteAccessoires decompte = ConstruitTerrain();
        // Admin is on only when the second argument is exactly "admin". It is set here, after
        // ConstruitTerrain, because CreeDecompte resets Global.
        Global.bAdmin = args.Length > 1 && args[1] == "admin";
        Demarre(decompte);

        // Runs the quote request first, as the quote button does; the printed line shows which
        // panel it opened.
        decompte.demandeDevis();
        Console.WriteLine("demandeDevis: " + PanelsOuverts(decompte) + " shown");

        // With no argument, the count runs with an empty quote number.
        decompte.inputNumDevis.text = args.Length > 0 ? args[0] : string.Empty;
        decompte.DecomptePalissades();
        Console.WriteLine("DecomptePalissades: " + PanelsOuverts(decompte) + " shown");

        string chemin = CheminDevis(decompte);
        // The path is null when no quote file was written, and then nothing more is printed.
        if (chemin != null)
        {
            Console.WriteLine(chemin + ":");
            Console.Write(File.ReadAllText(chemin));
        }
    }
}
