/*
 * Counts every part of a configured multisport enclosure scene and writes a quote file from those
 * counts. DecomptePalissades runs one pass. It resets all counters with razVar and walks the
 * panels, posts and accessories found under the two palissades and the two frontons. It then adds
 * quantities set by the Global settings in parcoursGlobales, derives spacers and net area in
 * calculeEntretoises, and writes the file through ecrireFichierNEW. All these steps share the
 * counter fields, so the order matters: the spacer and net step reads post indices and minimum
 * panel heights collected by the earlier passes. Output lines go through the shared StreamWriter
 * sr, which the file-writing methods open and close around each write.
 */
using System;
using System.IO;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

/// <summary>
/// Only listePoteauxHaut is assigned here, and DecomptePalissades overwrites it on each run. The
/// other public references are never assigned by this class, so they must be set on the component
/// before a count runs.
/// </summary>
public class decompteAccessoires : MonoBehaviour {

    /// <summary>
    /// Replaced at each count by the posts found under palissadeHaut, so any value set beforehand
    /// is not used by the count.
    /// </summary>
    public poteau[] listePoteauxHaut;
    public palissade palissadeHaut;
    public palissade palissadeBas;
    public fronton frontonGauche;
    public fronton frontonDroite;

    //NOMBRE DE POTEAUX
    //choix : 1m;2m;3m;4m;5m;6m;
    private int[] nbPoteaux = new int[] { 0, 4, 0, 0, 0, 0 };
    //choix : 2m;3m;4m;5m;6m;
    private int[] nbPoteauxDoubles = new int[] { 2, 0, 0, 0, 0 };
    /// <summary>
    /// parcoursPoteaux adds one for each goal post taller than 4 and takes one from nbPoteaux[1] at
    /// the same time. nbPoteaux is indexed by post size minus one and nbPoteauxDoubles by size
    /// minus two. Both start from nonzero baselines that razVar restores.
    /// </summary>
    private int nbJambesForce;
    //NOMBRE DE CADRES
    private int[] nbCadresAcier = new int[3];
    /// <summary>
    /// Each material array is indexed by the panel's largeurGrille, 0 to 2. parcoursGrilles only
    /// counts panels whose largeurGrille is below 3, and parcoursGlobales adds goal panels at
    /// indexes 0 and 1.
    /// </summary>
    private int[] nbCadresBois = new int[3];
    private int[] nbCadresPlastique = new int[3];
    /// <summary>
    /// Filled by panels with perso 3. It also receives goal side fillings of code 0 when
    /// Global.typeGrille is 3 or more, and back or top goal fillings of code 3.
    /// </summary>
    private int[] nbCadresGalva2018 = new int[3];
    private int[] nbCadresBoisGalva = new int[3];
    private int[] nbCadresPlastiqueGalva = new int[3];
    /// <summary>
    /// Rounded-corner panels are counted here whatever their width or height. Panels with perso 3
    /// go to nbCadresRondGalva instead.
    /// </summary>
    private int nbCadresRond;
    private int nbCadresRondGalva;
    /// <summary>
    /// Indexed directly by each of the four goal side filling codes, so those codes must stay
    /// within 0 to 4. Only slots 1 and 4 are written to the quote files.
    /// </summary>
    private int[] nbCadresCotesBut = new int[5];
    /// <summary>
    /// Starts at two open goal structures. parcoursGlobales moves one to nbStructureButsFerme for
    /// each goal whose two side fillings both differ from code 2.
    /// </summary>
    private int nbStructureButsOuvert = 2;
    private int nbStructureButsFerme = 0;
    private int nbFiletsBasket = 0;
    private int nbPanierBasketBut = 0;
    /// <summary>
    /// Set to one by razVar and not changed by any other step, so every quote lists a single
    /// information panel.
    /// </summary>
    private int nbPanneauInfo = 1;
    /// <summary>
    /// Seven gate slots. Indexes 0, 2 and 4 hold 1 m, 2 m and 3 m gates whose first child is
    /// active. Indexes 1, 3, 5 and 6 hold the other variants. parcoursGlobales also adds to index 1
    /// for each goal side with filling code 3.
    /// </summary>
    private int[] nbPortail = new int[7];
    /// <summary>
    /// Counts every PMR accessory found. The two per-side fields below count only those that sit on
    /// a palissade.
    /// </summary>
    private int nbPMR = 0;
    private int nbPMRPalissadeHaut = 0;
    private int nbPMRPalissadeBas = 0;
    /// <summary>
    /// Per-side copies of the gate slots that are not first-child variants. Only palissade
    /// accessories fill them.
    /// </summary>
    private int[] nbPortailPalissadeHaut = new int[7];
    private int[] nbPortailPalissadeBas = new int[7];
    /// <summary>
    /// A bench whose name contains 2017 goes to nbAssisDeboutDroit. Any other bench is counted
    /// here.
    /// </summary>
    private int nbAssisDebout = 0;
    private int nbAssisDeboutDroit = 0;
    private int nbPoubelle = 0;
    private int nbAppuiVelo = 0;
    private int nbRackVelo = 0;
    
    /// <summary>
    /// Indexed by Brazilian goal width setting: 100, then 200, then 101, then any other value. Each
    /// enabled goal adds two to its slot.
    /// </summary>
    private int[] nbButsBresilien = new int[4];
    private int nbBasketButBresilien = 0;
    /// <summary>
    /// Lateral baskets on a side that has no Brazilian goal, two per side. With a Brazilian goal
    /// they go to nbBasketButBresilien instead.
    /// </summary>
    private int nbPanierBasketPalissade = 0;

    /// <summary>
    /// Folder chosen in Start. File names are appended to it directly, so it must end with a
    /// separator.
    /// </summary>
    private string filePath;
    private string fileName;
    /// <summary>
    /// Writer shared by ecrireFichier and ecrireFichierNEW and by the methods they call. It is only
    /// usable between its creation and Close inside those two methods.
    /// </summary>
    private StreamWriter sr;
    public majUIcouleurs scriptCouleurs;
    public piste scriptPiste;
    /// <summary>
    /// Holds "oui" or "non". parcoursGlobales sets exactly one of platine and scellement to "oui",
    /// and redigerFichierNEW picks all mounting codes from platine alone.
    /// </summary>
    private string platine = "non";
    private string scellement = "non";
    /// <summary>
    /// Town and postal code label taken from accueil. Only the summary file's transport row uses
    /// it.
    /// </summary>
    private string ville = string.Empty;

    //filet renforcé
    private float surfaceFilet140 = 0;
    /// <summary>
    /// Net areas in square metres, each built as a length times a missing height.
    /// calculeSurfaceFilet and ajoutSurfaceFiletAngle45 add to them.
    /// </summary>
    private float surfaceFilet45 = 0;
    /// <summary>
    /// Eleven spacer lengths from 1 m to 6 m in 0.5 m steps. The index equals (length − 1) × 2, so
    /// 2.5 m lands in slot 3.
    /// </summary>
    private int[] nbEntretoises = new int[11];
    /// <summary>
    /// Set when a post gap exceeds 6 m, or when a palissade has at most one ball-stop post while
    /// its ball-stop height is above the panel height. redigerFichierNEW then writes the two mesh
    /// areas separately and lists spacers with the -1 marker.
    /// </summary>
    private bool erreurEntretoise = false;

    /// <summary>
    /// Indices of ball-stop posts for each side, in the order the components are found.
    /// calculeEntretoises sorts them before measuring the gaps.
    /// </summary>
    private List<int> indicesEntretoisesPalissadeHaut = new List<int>();
    /// <summary>
    /// Lowest taille among the first-level panels of that side. It starts at 3, so only shorter
    /// panels lower it. calculeSurfaceFilet takes the net height from it and chooses 140 mesh while
    /// it stays above 2.
    /// </summary>
    private int hauteurMinimumPalissadeHaut = 3;
    private List<int> indicesEntretoisesPalissadeBas = new List<int>();
    private int hauteurMinimumPalissadeBas = 3;
    private List<int> indicesEntretoisesFrontonGauche = new List<int>();
    private int hauteurMinimumFrontonGauche = 3;
    private List<int> indicesEntretoisesFrontonDroite = new List<int>();
    private int hauteurMinimumFrontonDroite = 3;

    /// <summary>
    /// Size and double flag of the volley posts on the top and bottom palissades, defaulting to a
    /// single post of size 2. redigerFichierNEW builds the volley post references from them.
    /// </summary>
    private int taillePoteauVolleyHaut = 2;
    private int taillePoteauVolleyBas = 2;
    private bool bPoteauVolleyDoubleHaut = false;
    private bool bPoteauVolleyDoubleBas = false;

    //UI DEVIS
    public CanvasGroup ContainerAlerte;
    /// <summary>
    /// panelAlerte is shown to non-admin users by demandeDevis. panelDEVISCREE confirms that a file
    /// has been written.
    /// </summary>
    public GameObject panelAlerte;
    public GameObject panelDEVISCREE;

    /// <summary>
    /// Quote number panel. DecomptePalissades reads inputNumDevis and turns textNumDevis red when
    /// the field is empty.
    /// </summary>
    public GameObject panelNumDevis;
    public Text textNumDevis;
    public InputField inputNumDevis;

    // Use this for initialization
    void Start() {
        // Admins write to the shared folder when it can be reached, and otherwise fall back to the
        // same Documents subfolder that every other user gets. The subfolder is created if it is
        // missing so the StreamWriter can open its path later.
        filePath = @"\\quotes.example\ScrutateurProd\PROD\ITASK\";
        if(Global.bAdmin)
        {
            if(!Directory.Exists(filePath))
            {
                filePath = System.Environment.GetFolderPath(System.Environment.SpecialFolder.MyDocuments) + "/ZalreVex-3D/";
                if (!Directory.Exists(filePath))
                {
                    Directory.CreateDirectory(filePath);
                }
            }
        }
        else{
            filePath= System.Environment.GetFolderPath(System.Environment.SpecialFolder.MyDocuments)+"/ZalreVex-3D/";
            if (!Directory.Exists(filePath))
            {
                Directory.CreateDirectory(filePath);
            }
        }
    }

    /// <summary>
    /// Restores each counter to its field initializer value, so repeated counts in one session do
    /// not add to the previous quote. The nonzero starting values are baselines that later steps
    /// adjust: four size-2 posts, two size-2 double posts, two open goal structures, one info
    /// panel, minimum heights of 3 and volley posts of size 2. Any new counter needs a matching
    /// reset here.
    /// </summary>
    void razVar()
    {
        nbPoteaux = new int[] { 0, 4, 0, 0, 0, 0 };
        nbPoteauxDoubles = new int[] { 2, 0, 0, 0, 0 };
        nbJambesForce = 0;
        nbCadresAcier = new int[3];
        nbCadresBois = new int[3];
        nbCadresPlastique = new int[3];
        nbCadresGalva2018 = new int[3];
        nbCadresBoisGalva = new int[3];
        nbCadresPlastiqueGalva = new int[3];
        nbCadresRond = 0;
        nbCadresRondGalva = 0;
        nbCadresCotesBut = new int[5];
        nbStructureButsOuvert = 2;
        nbStructureButsFerme = 0;
        nbFiletsBasket = 0;
        nbPanierBasketBut = 0;
        nbPanneauInfo = 1;
        nbPortail = new int[7];
        nbPMR = 0;
        nbPMRPalissadeHaut = 0;
        nbPMRPalissadeBas = 0;
        nbPortailPalissadeHaut = new int[7];
        nbPortailPalissadeBas = new int[7];
        nbAssisDebout = 0;
        nbAssisDeboutDroit = 0;
        nbPoubelle = 0;
        nbAppuiVelo = 0;
        nbRackVelo = 0;
        nbButsBresilien = new int[4];
        nbBasketButBresilien = 0;
        platine = "non";
        scellement = "non";
        ville = string.Empty;
        nbPanierBasketPalissade = 0;
        surfaceFilet140 = 0;
        surfaceFilet45 = 0;
        nbEntretoises = new int[11];
        erreurEntretoise = false;
        indicesEntretoisesPalissadeHaut = new List<int>();
        indicesEntretoisesPalissadeBas = new List<int>();
        indicesEntretoisesFrontonGauche = new List<int>();
        indicesEntretoisesFrontonDroite = new List<int>();
        hauteurMinimumPalissadeHaut = 3;
        hauteurMinimumPalissadeBas = 3;
        hauteurMinimumFrontonGauche = 3;
        hauteurMinimumFrontonDroite = 3;
        taillePoteauVolleyHaut = 2;
        taillePoteauVolleyBas = 2;
        bPoteauVolleyDoubleHaut = false;
        bPoteauVolleyDoubleBas = false;
    }

    /// <summary>
    /// Runs a full count and writes the quote named after the number typed in inputNumDevis. With
    /// an empty number nothing is reset or counted. The alert container becomes visible and
    /// clickable instead, and the number label turns red.
    /// </summary>
    public void DecomptePalissades()
    {
        string numDevis = inputNumDevis.text;
        if (numDevis != string.Empty)
        {
            // The reset must come first, because every traversal below only increments or
            // decrements the fields.
            razVar();
            // Without the includeInactive argument, GetComponentsInChildren returns only
            // components on active objects, so hidden parts of the scene are left out of the
            // quote.
            grille[] listeCadresHaut = palissadeHaut.gameObject.GetComponentsInChildren<grille>();
            listePoteauxHaut = palissadeHaut.gameObject.GetComponentsInChildren<poteau>();
            accessoires[] listeAccessoiresHaut = palissadeHaut.gameObject.GetComponentsInChildren<accessoires>();
            grille[] listeCadresBas = palissadeBas.gameObject.GetComponentsInChildren<grille>();
            poteau[] listePoteauxBas = palissadeBas.gameObject.GetComponentsInChildren<poteau>();
            accessoires[] listeAccessoiresBas = palissadeBas.gameObject.GetComponentsInChildren<accessoires>();
            grille[] listeCadresGauche = frontonGauche.gameObject.GetComponentsInChildren<grille>();
            poteau[] listePoteauxGauche = frontonGauche.gameObject.GetComponentsInChildren<poteau>();
            accessoires[] listeAccessoiresGauche = frontonGauche.gameObject.GetComponentsInChildren<accessoires>();
            grille[] listeCadresDroite = frontonDroite.gameObject.GetComponentsInChildren<grille>();
            poteau[] listePoteauxDroite = frontonDroite.gameObject.GetComponentsInChildren<poteau>();
            accessoires[] listeAccessoiresDroite = frontonDroite.gameObject.GetComponentsInChildren<accessoires>();

            // The goals-only view skips fronton panels, and the frontons-only view skips palissade
            // panels.
            if (!Global.bAfficheButsSeuls)
            {
                //FRONTONS
                parcoursGrilles(listeCadresGauche);
                parcoursGrilles(listeCadresDroite);
            }

            if (!Global.bAfficheFrontonsSeuls)
            {
                //PALISSADES
                parcoursGrilles(listeCadresHaut);
                parcoursGrilles(listeCadresBas);
            }

            // Fronton posts are walked in every view. In the goals-only view parcoursPoteaux skips
            // their normal counting itself but still counts reinforcing legs.
            parcoursPoteaux(listePoteauxGauche);
            parcoursPoteaux(listePoteauxDroite);
            if (!Global.bAfficheFrontonsSeuls)
            {
                parcoursPoteaux(listePoteauxHaut);
                parcoursPoteaux(listePoteauxBas);
            }

            // Each basket mounted on a goal takes one from the baseline of two size-2 double
            // posts. With both baskets, nbPoteauxDoubles[0] keeps only the doubles found in the
            // scene.
            if (Global.bPanierBasketDroite)
            {
                nbPoteauxDoubles[0]--;
            }
            if (Global.bPanierBasketGauche)
            {
                nbPoteauxDoubles[0]--;
            }

            if (!Global.bAfficheButsSeuls)
            {
                // -1 marks fronton accessories so they stay out of the per-palissade PMR and gate
                // tallies. 0 is the top palissade and 1 the bottom one.
                parcoursAccessoires(listeAccessoiresGauche, -1);
                parcoursAccessoires(listeAccessoiresDroite, -1);
            }

            
            if (!Global.bAfficheFrontonsSeuls)
            {
                parcoursAccessoires(listeAccessoiresHaut, 0);
                parcoursAccessoires(listeAccessoiresBas, 1);
            }

            // Runs after the scene passes because it adjusts counts those passes filled, such as
            // nbPoteauxDoubles[1] and the goal structures.
            parcoursGlobales();

            // Spacers and net area need the ball-stop indices from parcoursPoteaux and the minimum
            // heights from parcoursGrilles, so this step must follow both.
            calculeEntretoises();

            ecrireFichierNEW(numDevis);
        }
        else {
            //message d'alerte, il manque le num du devis
            ContainerAlerte.interactable = true;
            ContainerAlerte.blocksRaycasts = true;
            ContainerAlerte.alpha = 1;
            panelNumDevis.SetActive(true);
            textNumDevis.color = new Color(1, 0, 0);
        }
    }

    /// <summary>
    /// Adds each counted panel to its material table and tracks the lowest first-level panel on
    /// each side. In angle type 2 it also adds the corner net area for corner panels that carry an
    /// active net. Panels with bCompter false are ignored entirely.
    /// </summary>
    void parcoursGrilles(grille[] listeGrilles)
    {
        foreach (grille grilleActuelle in listeGrilles)
        {
            if (grilleActuelle.bCompter)
            {
                // Rounded corners are counted apart from the other panels, with no width slot and
                // no height tracking.
                if (grilleActuelle.bAngleRond)
                {
                    if (grilleActuelle.perso==3)
                    {
                        nbCadresRondGalva++;
                    }
                    else
                    {
                        nbCadresRond++;
                    }
                }
                else
                {
                    
                    // Widths of 3 or more have no slot in the three-entry arrays, so they are not
                    // counted by material. Their height still counts in the minimum tracking
                    // below.
                    if (grilleActuelle.largeurGrille < 3)
                    {
                        if (grilleActuelle.perso == 0)
                        {
                            // Plain steel and perso 3 panels that are combined with a Brazilian
                            // goal are not counted. The other materials are counted either way.
                            if (!grilleActuelle.bCombineBresilien)
                            {
                                nbCadresAcier[grilleActuelle.largeurGrille]++;
                            }
                        }
                        else if (grilleActuelle.perso == 1)
                        {
                            nbCadresBois[grilleActuelle.largeurGrille]++;
                        }
                        else if (grilleActuelle.perso == 2)
                        {
                            nbCadresPlastique[grilleActuelle.largeurGrille]++;
                        }
                        else if (grilleActuelle.perso == 3)
                        {
                            if (!grilleActuelle.bCombineBresilien)
                            {
                                nbCadresGalva2018[grilleActuelle.largeurGrille]++;
                            }
                        }
                        else if (grilleActuelle.perso == 4)
                        {
                            nbCadresBoisGalva[grilleActuelle.largeurGrille]++;
                        }
                        else if (grilleActuelle.perso == 5)
                        {
                            nbCadresPlastiqueGalva[grilleActuelle.largeurGrille]++;
                        }
                    }
                    // Only first-level panels set the minimum height of their side.
                    // palissadeFronton 0 and 1 are the top and bottom palissades, 2 and 3 the left
                    // and right frontons, the same mapping as the spacer lists.
                    if(grilleActuelle.niveau==1)
                    {
                        switch (grilleActuelle.palissadeFronton)
                        {
                            case 0:
                                if(grilleActuelle.taille < hauteurMinimumPalissadeHaut)
                                {
                                    hauteurMinimumPalissadeHaut = grilleActuelle.taille;
                                }
                                break;
                            case 1:
                                if (grilleActuelle.taille < hauteurMinimumPalissadeBas)
                                {
                                    hauteurMinimumPalissadeBas = grilleActuelle.taille;
                                }
                                break;
                            case 2:
                                if (grilleActuelle.taille < hauteurMinimumFrontonGauche)
                                {
                                    hauteurMinimumFrontonGauche = grilleActuelle.taille;
                                }
                                break;
                            case 3:
                                if (grilleActuelle.taille < hauteurMinimumFrontonDroite)
                                {
                                    hauteurMinimumFrontonDroite = grilleActuelle.taille;
                                }
                                break;
                        }

                        // In angle type 2, a corner panel adds net only if at least one child of
                        // its 45 or 140 net component is active. The 140 children are checked only
                        // when no 45 child is active.
                        if (Global.angleType == 2)
                        {
                            if(grilleActuelle.bAngle)
                            {
                                grilleparefilet45 scriptFilet45 = grilleActuelle.GetComponentInChildren<grilleparefilet45>();
                                grilleparefilet140 scriptFilet140 = grilleActuelle.GetComponentInChildren<grilleparefilet140>();
                                bool bFilet = false;
                                if (scriptFilet45 != null)
                                {
                                    for (int compteurChild = 0; compteurChild < scriptFilet45.transform.childCount; compteurChild++)
                                    {
                                        if (scriptFilet45.transform.GetChild(compteurChild).gameObject.activeSelf)
                                        {
                                            bFilet = true;
                                        }
                                    }
                                    
                                }
                                if (scriptFilet140 != null && !bFilet)
                                {
                                    for (int compteurChild = 0; compteurChild < scriptFilet140.transform.childCount; compteurChild++)
                                    {
                                        if (scriptFilet140.transform.GetChild(compteurChild).gameObject.activeSelf)
                                        {
                                            bFilet = true;
                                        }
                                    }
                                }
                                if (bFilet)
                                {
                                    // The mesh follows the panel height: taille below 3 gets 45
                                    // mesh, otherwise 140 mesh.
                                    bool bFilet140 = true;
                                    int deltaHauteurPBGrille = 0;
                                    if (grilleActuelle.taille < 3)
                                    {
                                        bFilet140 = false;
                                    }
                                    // The missing height is the side's default ball-stop height
                                    // minus the panel's taille. With corners inside the
                                    // palissades, sides 0 and 1 each use their own default height.
                                    // Otherwise those two sides use hauteurPareBallonDefaut3 when
                                    // the panel indice is above 6 and hauteurPareBallonDefaut2
                                    // when it is not. Any other palissadeFronton leaves the
                                    // difference at zero.
                                    if (Global.bAnglesDansPalissade)//palissade
                                    {
                                        
                                        switch (grilleActuelle.palissadeFronton)
                                        {
                                            case 0:
                                                deltaHauteurPBGrille = Global.hauteurPareBallonDefaut0 - grilleActuelle.taille;
                                                break;
                                            case 1:
                                                deltaHauteurPBGrille = Global.hauteurPareBallonDefaut1 - grilleActuelle.taille;
                                                break;
                                        }
                                    }
                                    else//frontons
                                    {
                                        int hauteur = Global.hauteurPareBallonDefaut2;
                                        switch (grilleActuelle.palissadeFronton)
                                        {
                                            case 0:
                                                if(grilleActuelle.indice > 6)
                                                {
                                                    hauteur = Global.hauteurPareBallonDefaut3;
                                                }
                                                deltaHauteurPBGrille = hauteur - grilleActuelle.taille;
                                                break;
                                            case 1:
                                                if (grilleActuelle.indice > 6)
                                                {
                                                    hauteur = Global.hauteurPareBallonDefaut3;
                                                }
                                                deltaHauteurPBGrille = hauteur - grilleActuelle.taille;
                                                break;
                                            
                                        }
                                    }
                                    // Example: a ball-stop height of 5 over a panel of taille 2
                                    // gives 3, which ajoutSurfaceFiletAngle45 turns into 1.5 × 3 =
                                    // 4.5 m² of 45 mesh. A zero or negative difference adds
                                    // nothing.
                                    if(deltaHauteurPBGrille>0)
                                    {
                                        ajoutSurfaceFiletAngle45(bFilet140, deltaHauteurPBGrille);
                                    }
                                   
                                }
                            }
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Counts posts by size and double flag, records the volley post shape for each palissade and
    /// collects ball-stop post indices per side. taille must be 1 to 6 for the simple table and 2
    /// to 6 for the double table, since both arrays are indexed directly from it.
    /// </summary>
    void parcoursPoteaux(poteau[] listePoteaux)
    {
        foreach (poteau poteauActuel in listePoteaux)
        {
            // In the goals-only view this whole block is skipped, and only the tall goal posts
            // below are counted.
            if (!Global.bAfficheButsSeuls)
            {
                // A post beside an accessory adds one to the 1, 2 or 3 m slot, with the first
                // matching flag winning. It is then counted again by its own size below.
                if (poteauActuel.bPoteauCoteAccessoire1m)
                {
                    nbPoteaux[0]++;
                }
                else if (poteauActuel.bPoteauCoteAccessoire2m)
                {
                    nbPoteaux[1]++;
                }
                else if (poteauActuel.bPoteauCoteAccessoire3m)
                {
                    nbPoteaux[2]++;
                }


                if (!poteauActuel.bVolley)
                {
                    // Goal posts shorter than 3 are not counted as simple posts. Taller goal posts
                    // and all non-goal posts are.
                    if (!poteauActuel.bBut || poteauActuel.taille>=3)
                    {
                        nbPoteaux[poteauActuel.taille - 1]++;
                    }
                        
                    // A double post moves from the simple table to the double table. For taille 4,
                    // nbPoteaux[3] gains one above and loses it here, while nbPoteauxDoubles[2]
                    // gains one. Size-1 doubles stay counted as simple posts.
                    if (poteauActuel.bDouble && poteauActuel.taille - 2 >= 0)
                    {
                        nbPoteauxDoubles[poteauActuel.taille - 2]++;
                        nbPoteaux[poteauActuel.taille - 1] -= 1;
                    }
                }
                else
                {
                    // Volley posts are not counted as stock posts. The last one found on each side
                    // sets that side's size and double flag, and any palissadeFronton other than 0
                    // is treated as the bottom side.
                    if(poteauActuel.palissadeFronton==0)
                    {
                        taillePoteauVolleyHaut = poteauActuel.taille;
                        bPoteauVolleyDoubleHaut = poteauActuel.bDouble;
                    }
                    else
                    {
                        taillePoteauVolleyBas = poteauActuel.taille;
                        bPoteauVolleyDoubleBas = poteauActuel.bDouble;
                    }
                }
                // Ball-stop posts add their indice to the spacer list of their side. A
                // palissadeFronton outside 0 to 3 is dropped.
                if (poteauActuel.bPareBallon)
                {
                    switch (poteauActuel.palissadeFronton)
                    {
                        case 0:
                            indicesEntretoisesPalissadeHaut.Add(poteauActuel.indice);
                            break;
                        case 1:
                            indicesEntretoisesPalissadeBas.Add(poteauActuel.indice);
                            break;
                        case 2:
                            indicesEntretoisesFrontonGauche.Add(poteauActuel.indice);
                            break;
                        case 3:
                            indicesEntretoisesFrontonDroite.Add(poteauActuel.indice);
                            break;
                    }
                }
            }

            // In every view, each goal post taller than 4 needs a reinforcing leg and takes one
            // size-2 simple post off the count.
            if (poteauActuel.bBut && poteauActuel.taille > 4)
            {
                nbJambesForce++;
                nbPoteaux[1]--;
                //si on desactive les paliss non concernés, le poteau écrasé par la jambe n'est plus compté en base, donc on rajoute la case si but seuls
                if (Global.bAfficheButsSeuls)
                {
                    nbPoteaux[poteauActuel.taille - 1]++;
                    // The ball-stop index is recorded here for the same reason as the size. Only
                    // the fronton lists are used by calculeEntretoises in the goals-only view.
                    if (poteauActuel.bPareBallon)
                    {
                        switch (poteauActuel.palissadeFronton)
                        {
                            case 0:
                                indicesEntretoisesPalissadeHaut.Add(poteauActuel.indice);
                                break;
                            case 1:
                                indicesEntretoisesPalissadeBas.Add(poteauActuel.indice);
                                break;
                            case 2:
                                indicesEntretoisesFrontonGauche.Add(poteauActuel.indice);
                                break;
                            case 3:
                                indicesEntretoisesFrontonDroite.Add(poteauActuel.indice);
                                break;
                        }
                    }
                }
            }
        }
    }
    /// <summary>
    /// Sorts accessories by substrings of nomAccessoire, tested in a fixed order so the first match
    /// wins. Names that match none of them are ignored. paliAccessoire is -1 for frontons, 0 for
    /// the top palissade and any other value for the bottom one, and it only affects the per-side
    /// PMR and gate tallies.
    /// </summary>
    void parcoursAccessoires(accessoires[] listeAccessoires, int paliAccessoire)
    {
        foreach (accessoires accesActuel in listeAccessoires)
        {
            string nomAcces = accesActuel.nomAccessoire;
            if (nomAcces.Contains("Poubelle"))
            {
                nbPoubelle++;
            }
            else if (nomAcces.Contains("AppuiVelo"))
            {
                nbAppuiVelo++;
            }
            else if (nomAcces.Contains("RackVelo"))
            {
                nbRackVelo++;
            }
            else if (nomAcces.Contains("Banc"))
            {
                // A bench whose name contains 2017 goes to the straight bench counter. Any other
                // bench goes to the curved one.
                if(nomAcces.Contains("2017"))
                {
                    nbAssisDeboutDroit++;
                }
                else
                {
                    nbAssisDebout++;
                }
            }
            else if (nomAcces.Contains("PMR")) {
                nbPMR++;
                if (paliAccessoire > -1)
                {
                    if (paliAccessoire == 0)
                    {
                        nbPMRPalissadeHaut++;
                    }
                    else
                    {
                        nbPMRPalissadeBas++;
                    }
                }
            }
            else if(nomAcces.Contains("Portail"))
            {
                // The gate size comes from the first of 1m, 2m or 3m found in the name. The
                // variant comes from which child is active: an active first child puts the gate in
                // slot 0, 2 or 4. The gate needs at least one child, and a 3 m gate without an
                // active first child needs a second.
                if (nomAcces.Contains("1m"))
                {
                    if (accesActuel.transform.GetChild(0).gameObject.activeSelf)
                    {
                        nbPortail[0]++;
                    }
                    else
                    {
                        nbPortail[1]++;
                        if (paliAccessoire > -1)
                        {
                            if (paliAccessoire == 0)
                            {
                                nbPortailPalissadeHaut[1]++;
                            }
                            else
                            {
                                nbPortailPalissadeBas[1]++;
                            }
                        }
                    }
                }
                else if (nomAcces.Contains("2m"))
                {
                    if (accesActuel.transform.GetChild(0).gameObject.activeSelf)
                    {
                        nbPortail[2]++;
                    }
                    else
                    {
                        nbPortail[3]++;
                        if (paliAccessoire > -1)
                        {
                            if (paliAccessoire == 0)
                            {
                                nbPortailPalissadeHaut[3]++;
                            }
                            else
                            {
                                nbPortailPalissadeBas[3]++;
                            }
                        }
                    }
                }
                else if (nomAcces.Contains("3m"))
                {
                    if (accesActuel.transform.GetChild(0).gameObject.activeSelf)
                    {
                        nbPortail[4]++;
                    }
                    else
                           if (accesActuel.transform.GetChild(1).gameObject.activeSelf)
                    {
                        // For a 3 m gate, an active second child gives slot 5. Otherwise the gate
                        // goes to slot 6.
                        nbPortail[5]++;
                        if (paliAccessoire > -1)
                        {
                            if (paliAccessoire == 0)
                            {
                                nbPortailPalissadeHaut[5]++;
                            }
                            else
                            {
                                nbPortailPalissadeBas[5]++;
                            }
                        }
                    }
                    else
                    {
                        nbPortail[6]++;
                        if (paliAccessoire > -1)
                        {
                            if (paliAccessoire == 0)
                            {
                                nbPortailPalissadeHaut[6]++;
                            }
                            else
                            {
                                nbPortailPalissadeBas[6]++;
                            }
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Adds quantities that come from Global settings rather than from scene objects. These are
    /// Brazilian goals and lateral baskets, mounting type, the town label, goal side, back and high
    /// fillings, and baskets on the goals. It adjusts counts filled by the scene passes, so it must
    /// run after them.
    /// </summary>
    void parcoursGlobales()
    {
        if (!Global.bAfficheFrontonsSeuls)
        {
            // Each enabled Brazilian goal adds two units to the slot for its width: 100, 200, 101,
            // then any other width, which also removes four size-3 double posts. The lateral
            // basket option then adds two baskets behind that goal. Without a Brazilian goal, the
            // same option adds two baskets in the palissade instead. Both cases add two nets.
            if (Global.bButBresilienDroite)
            {
                if (Global.largeurButBresilienDroite == 100)
                {
                    nbButsBresilien[0] += 2;
                }
                else if (Global.largeurButBresilienDroite == 200)
                {
                    nbButsBresilien[1] += 2;
                }
                else if (Global.largeurButBresilienDroite == 101)
                {
                    nbButsBresilien[2] += 2;
                }
                else
                {
                    nbButsBresilien[3] += 2;
                    nbPoteauxDoubles[1] -= 4;
                }
                if(Global.bPanierBasketLateralDroite)
                {
                    nbBasketButBresilien += 2;
                    nbFiletsBasket += 2;
                }
            }
            else if (Global.bPanierBasketLateralDroite)
            {
                nbPanierBasketPalissade += 2;
                nbFiletsBasket += 2;
            }
            if (Global.bButBresilienGauche)
            {
                if (Global.largeurButBresilienGauche == 100)
                {
                    nbButsBresilien[0] += 2;
                }
                else if (Global.largeurButBresilienGauche == 200)
                {
                    nbButsBresilien[1] += 2;
                }
                else if (Global.largeurButBresilienGauche == 101)
                {
                    nbButsBresilien[2] += 2;
                }
                else
                {
                    nbButsBresilien[3] += 2;
                    nbPoteauxDoubles[1] -= 4;
                }
                if (Global.bPanierBasketLateralGauche)
                {
                    nbBasketButBresilien += 2;
                    nbFiletsBasket+=2;
                }
            }
            else if (Global.bPanierBasketLateralGauche)
            {
                nbPanierBasketPalissade += 2;
                nbFiletsBasket += 2;
            }
        }
        

        // Exactly one of platine and scellement becomes "oui"; both start at "non" after razVar.
        if (Global.bPlatine)
        {
            platine = "oui";
        }
        else
        {
            scellement = "oui";
        }

        ville = accueil.ville + " - " + accueil.CodePostal;

        // A goal whose two side fillings both differ from code 2 turns one of the two baseline
        // open structures into a closed one. Example: right goal sides 0 and 3 with left goal
        // sides 2 and 2 give one open and one closed structure.
        if (Global.butDroiteRemplissageCoteDroite != 2 && Global.butDroiteRemplissageCoteGauche != 2)
        {
            nbStructureButsOuvert--;
            nbStructureButsFerme++;
        }
        if (Global.butGaucheRemplissageCoteDroite != 2 && Global.butGaucheRemplissageCoteGauche != 2)
        {
            nbStructureButsOuvert--;
            nbStructureButsFerme++;
        }
        // Each side filling code indexes nbCadresCotesBut directly, so a code above 4 would fail
        // here.
        nbCadresCotesBut[Global.butDroiteRemplissageCoteDroite]++;
        nbCadresCotesBut[Global.butDroiteRemplissageCoteGauche]++;
        nbCadresCotesBut[Global.butGaucheRemplissageCoteDroite]++;
        nbCadresCotesBut[Global.butGaucheRemplissageCoteGauche]++;

        // Filling code 3 on a goal side adds one gate in slot 1.
        if(Global.butDroiteRemplissageCoteDroite==3)
        {
            nbPortail[1]+=1;
        }
        if (Global.butDroiteRemplissageCoteGauche == 3)
        {
            nbPortail[1]+=1;
        }
        if (Global.butGaucheRemplissageCoteDroite == 3)
        {
            nbPortail[1]+=1;
        }
        if (Global.butGaucheRemplissageCoteGauche == 3)
        {
            nbPortail[1]+=1;
        }

        // Code 0 adds two width-0 panels per goal side. They count as steel when Global.typeGrille
        // is below 3 and go to the perso 3 table otherwise.
        if (Global.butDroiteRemplissageCoteDroite == 0)
        {
            if (Global.typeGrille < 3)
            {
                nbCadresAcier[0] += 2;
            }
            else
            {
                nbCadresGalva2018[0] += 2;
            }
        }
        if (Global.butDroiteRemplissageCoteGauche == 0)
        {
            if (Global.typeGrille < 3)
            {
                nbCadresAcier[0] += 2;
            }
            else
            {
                nbCadresGalva2018[0] += 2;
            }
        }
        if (Global.butGaucheRemplissageCoteDroite == 0)
        {
            if (Global.typeGrille < 3)
            {
                nbCadresAcier[0] += 2;
            }
            else
            {
                nbCadresGalva2018[0] += 2;
            }
        }
        if (Global.butGaucheRemplissageCoteGauche == 0)
        {
            if (Global.typeGrille < 3)
            {
                nbCadresAcier[0] += 2;
            }
            else
            {
                nbCadresGalva2018[0] += 2;
            }
        }
        // The back filling adds four width-1 panels per goal, in the material its code gives.
        // Codes 0 to 5 follow the perso numbering of parcoursGrilles, and any other code adds
        // nothing. The optional high filling adds two more panels the same way.
        switch (Global.butDroiteRemplissageBas)
        {
            case 0:
                nbCadresAcier[1] += 4;
                break;
            case 1:
                nbCadresBois[1] += 4;
                break;
            case 2:
                nbCadresPlastique[1] += 4;
                break;
            case 3:
                nbCadresGalva2018[1] += 4;
                break;
            case 4:
                nbCadresBoisGalva[1] += 4;
                break;
            case 5:
                nbCadresPlastiqueGalva[1] += 4;
                break;
        }
        if (Global.bGrilleHauteButDroite)
        {
            switch (Global.butDroiteRemplissageHaut)
            {
                case 0:
                    nbCadresAcier[1] += 2;
                    break;
                case 1:
                    nbCadresBois[1] += 2;
                    break;
                case 2:
                    nbCadresPlastique[1] += 2;
                    break;
                case 3:
                    nbCadresGalva2018[1] += 2;
                    break;
                case 4:
                    nbCadresBoisGalva[1] += 2;
                    break;
                case 5:
                    nbCadresPlastiqueGalva[1] += 2;
                    break;
            }
        }
        switch (Global.butGaucheRemplissageBas)
        {
            case 0:
                nbCadresAcier[1] += 4;
                break;
            case 1:
                nbCadresBois[1] += 4;
                break;
            case 2:
                nbCadresPlastique[1] += 4;
                break;
            case 3:
                nbCadresGalva2018[1] += 4;
                break;
            case 4:
                nbCadresBoisGalva[1] += 4;
                break;
            case 5:
                nbCadresPlastiqueGalva[1] += 4;
                break;
        }
        if (Global.bGrilleHauteButGauche)
        {
            switch (Global.butGaucheRemplissageHaut)
            {
                case 0:
                    nbCadresAcier[1] += 2;
                    break;
                case 1:
                    nbCadresBois[1] += 2;
                    break;
                case 2:
                    nbCadresPlastique[1] += 2;
                    break;
                case 3:
                    nbCadresGalva2018[1] += 2;
                    break;
                case 4:
                    nbCadresBoisGalva[1] += 2;
                    break;
                case 5:
                    nbCadresPlastiqueGalva[1] += 2;
                    break;
            }
        }

        // A basket mounted on a goal adds one basket and one net. DecomptePalissades has already
        // taken one double post off for it.
        if (Global.bPanierBasketDroite)
        {
            nbFiletsBasket++;
            nbPanierBasketBut++;
        }
        if (Global.bPanierBasketGauche)
        {
            nbFiletsBasket++;
            nbPanierBasketBut++;
        }
        
    }

    /// <summary>
    /// Turns ball-stop post indices into spacer counts and net areas for each side. A side whose
    /// ball-stop height is 0 is skipped. Palissades are handled only when neither the goals-only
    /// nor the frontons-only view is active, while frontons are handled in every view.
    /// </summary>
    void calculeEntretoises()
    {
        if (!Global.bAfficheFrontonsSeuls && !Global.bAfficheButsSeuls)
        {
            if (Global.hauteurPareBallonDefaut0 > 0)
            {
                // A palissade with at most one ball-stop post gets no spacers. If its ball-stop
                // height is above the panel height, this is recorded as an error. Sorting puts the
                // indices in order so that ajouteEntretoise measures gaps between neighbours.
                if (indicesEntretoisesPalissadeHaut.Count > 1)
                {
                    indicesEntretoisesPalissadeHaut.Sort();
                    ajouteEntretoise(indicesEntretoisesPalissadeHaut);
                }
                else
                {
                    if (Global.hauteurPareBallonDefaut0 > Global.hauteurCadresDefaut0)
                    {
                        erreurEntretoise = true;
                    }
                }
                calculeSurfaceFilet(indicesEntretoisesPalissadeHaut, hauteurMinimumPalissadeHaut, Global.hauteurPareBallonDefaut0, 0);
            }

            if (Global.hauteurPareBallonDefaut1 > 0)
            {
                if (indicesEntretoisesPalissadeBas.Count > 1)
                {
                    indicesEntretoisesPalissadeBas.Sort();
                    ajouteEntretoise(indicesEntretoisesPalissadeBas);
                }
                else
                {
                    if (Global.hauteurPareBallonDefaut1 > Global.hauteurCadresDefaut1)
                    {
                        erreurEntretoise = true;
                    }
                }
                calculeSurfaceFilet(indicesEntretoisesPalissadeBas, hauteurMinimumPalissadeBas, Global.hauteurPareBallonDefaut1, 1);
            }
        }
       
        if (Global.hauteurPareBallonDefaut2 > 0)
        {
            if (!Global.bAfficheButsSeuls)
            {
                // In angle type 2 with any view except goals-only, the fronton ends are added as
                // ball-stop positions: index 1 and the last index of tabBase. If such an end
                // duplicates an index already collected, the gap is 0 and ajouteEntretoise leaves
                // it uncounted.
                if (Global.angleType == 0)
                {
                    indicesEntretoisesFrontonGauche.Add(1);
                    indicesEntretoisesFrontonGauche.Add(frontonGauche.tabBase.Length - 1);
                }
            }
            indicesEntretoisesFrontonGauche.Sort();

            // Unlike the palissades, no error is raised here for fewer than two indices;
            // ajouteEntretoise just adds nothing.
            ajouteEntretoise(indicesEntretoisesFrontonGauche);
            calculeSurfaceFilet(indicesEntretoisesFrontonGauche, hauteurMinimumFrontonGauche, Global.hauteurPareBallonDefaut2, 2);
        }
        if (Global.hauteurPareBallonDefaut3 > 0)
        {
            if (!Global.bAfficheButsSeuls)
            {
                if (Global.angleType == 0)
                {
                    indicesEntretoisesFrontonDroite.Add(1);
                    indicesEntretoisesFrontonDroite.Add(frontonDroite.tabBase.Length - 1);
                }
            }
            indicesEntretoisesFrontonDroite.Sort();

            ajouteEntretoise(indicesEntretoisesFrontonDroite);
            calculeSurfaceFilet(indicesEntretoisesFrontonDroite, hauteurMinimumFrontonDroite, Global.hauteurPareBallonDefaut3, 3);
        }
    }

    /// <summary>
    /// Expects the indices sorted in ascending order, four per metre: each gap between neighbours
    /// is divided by 4 to give a length in metres. Example: indices 4 and 14 give 2.5 m, which is
    /// case 250, slot 3. Gaps above 6 m set erreurEntretoise and are not counted. Gaps up to 6 m
    /// that are not a multiple of 0.5 m from 1 m, including zero for duplicates, match no case and
    /// are dropped.
    /// </summary>
    void ajouteEntretoise(List<int> ligne)
    {
        if (ligne.Count > 1)
        {
            for (int compteurLigne = 1; compteurLigne < ligne.Count; compteurLigne++)
            {
                float distanceLigne = (ligne[compteurLigne] - ligne[compteurLigne - 1]) / 4.0f;
                if (distanceLigne > 6)
                {
                    erreurEntretoise = true;
                }
                else
                {
                    // Integer gaps divided by 4 are exact in floating point, so multiplying by 100
                    // and truncating gives the exact case values.
                    switch ((int)(distanceLigne * 100))
                    {
                        case 100:
                            nbEntretoises[0] += 1;
                            break;
                        case 150:
                            nbEntretoises[1] += 1;
                            break;
                        case 200:
                            nbEntretoises[2] += 1;
                            break;
                        case 250:
                            nbEntretoises[3] += 1;
                            break;
                        case 300:
                            nbEntretoises[4] += 1;
                            break;
                        case 350:
                            nbEntretoises[5] += 1;
                            break;
                        case 400:
                            nbEntretoises[6] += 1;
                            break;
                        case 450:
                            nbEntretoises[7] += 1;
                            break;
                        case 500:
                            nbEntretoises[8] += 1;
                            break;
                        case 550:
                            nbEntretoises[9] += 1;
                            break;
                        case 600:
                            nbEntretoises[10] += 1;
                            break;
                    }
                }
            }
        }
    }
    /// <summary>
    /// Adds the net area for one side: the side's length times the height by which the ball-stop
    /// rises above its lowest first-level panel. iCoteTerrain 0 and 1 select the top and bottom
    /// palissade, 2 and 3 the left and right fronton. Nothing is added when the ball-stop height
    /// does not exceed that minimum.
    /// </summary>
    void calculeSurfaceFilet(List<int> ligne, int hauteurMinimum, int hauteurPB, int iCoteTerrain)
    {
        float longueurPalissade = 0;
        if (hauteurPB > 0)
        {
            int deltaHauteur = hauteurPB - hauteurMinimum;
            if (deltaHauteur> 0)
            {

                // Starting at 100 and 0 lets the first post found replace both bounds, as long as
                // the indices stay below 100.
                int iPremierPoteau = 100;
                int iDernierPoteau = 0;
                poteau[] poteaux = null;
                float posObjects = 0;
                int nb1m = 0;
                // Both branches count the width-1 panels of the side, and each one adds 0.05 m to
                // the length below.
                if(iCoteTerrain>1)
                {
                    fronton Fronton = iCoteTerrain == 2 ? frontonGauche : frontonDroite;
                    poteaux = Fronton.GetComponentsInChildren<poteau>();
                    posObjects = Fronton.posObjets;
                    grille[] listeCadres = Fronton.GetComponentsInChildren<grille>();
                    foreach (grille grilleActuelle in listeCadres)
                    {
                        if (grilleActuelle.largeurGrille == 1)
                        {
                            nb1m+=1;
                        }
                    }
                    Debug.Log(nb1m);
                }
                else
                {
                    palissade paliss = iCoteTerrain == 0 ? palissadeHaut : palissadeBas;
                    poteaux = paliss.GetComponentsInChildren<poteau>();
                    grille[] listeCadres = paliss.GetComponentsInChildren<grille>();
                    foreach (grille grilleActuelle in listeCadres)
                    {
                        if (grilleActuelle.largeurGrille == 1)
                        {
                            nb1m += 1;
                        }
                    }
                }
                // The length is the span from the lowest to the highest post indice divided by 4,
                // plus the width-1 panel allowance. Example: posts 0 to 24 with two width-1 panels
                // give 6 + 0.1 = 6.1 m. With a ball-stop height of 5 over a minimum of 3, that
                // adds 12.2 m² of 140 mesh. Frontons in angle type 0 use posObjets as the length
                // instead.
                if (iCoteTerrain <= 1 || Global.angleType!=0)
                {
                    foreach (poteau poteauActuel in poteaux)
                    {
                        if (poteauActuel.indice < iPremierPoteau)
                        {
                            iPremierPoteau = poteauActuel.indice;
                        }
                        if (poteauActuel.indice > iDernierPoteau)
                        {
                            iDernierPoteau = poteauActuel.indice;
                        }
                    }
                    longueurPalissade = (iDernierPoteau - iPremierPoteau) / 4.0f;
                    longueurPalissade += (nb1m*(5f/100));
                    Debug.Log(longueurPalissade);
                    
                }
                else
                {
                    longueurPalissade = posObjects;
                }
                
                // A minimum above 2 means every first-level panel reaches 3, so the whole side
                // gets 140 mesh. Otherwise the whole side gets 45 mesh.
                if (hauteurMinimum > 2)
                {
                    surfaceFilet140 += longueurPalissade * deltaHauteur;
                }
                else
                {
                    surfaceFilet45 += longueurPalissade * deltaHauteur;
                }
                Debug.Log("on ajoute " + surfaceFilet45 + "+m²");
                Debug.Log("dist " + longueurPalissade + "m sur hauteur " + deltaHauteur+" m");
                Debug.Log("iCoteTerrain " + iCoteTerrain);
                
            }
        }
    }

    /// <summary>
    /// Adds a fixed 1.5 m wide strip of net for one corner panel, at the given missing height, to
    /// the mesh the caller chose. When spacers are shown, it also adds one 1.5 m spacer (slot 1)
    /// for that corner.
    /// </summary>
    void ajoutSurfaceFiletAngle45(bool bFilet140, int deltaHauteurPBGrille)
    {
        if(bFilet140)
        {
            surfaceFilet140 += 1.5f*deltaHauteurPBGrille;
        }
        else
        {
            surfaceFilet45 += 1.5f * deltaHauteurPBGrille;
        }
        Debug.Log("on ajoute ANGLE 45 " + surfaceFilet45 + "+m²");
        Debug.Log("dist 1.5m sur hauteur " + deltaHauteurPBGrille + " m");
        if(Global.bEntretoiseVisible)
        {
            nbEntretoises[1] += 1;
        }
        
    }


    /// <summary>
    /// Writes a semicolon-separated summary whose name is built from the postal code and phone
    /// fields of accueil and the current date and time to the second. If that name already exists,
    /// the write is skipped with only a log line, so two exports in the same second produce one
    /// file. Otherwise the confirmation panel is shown.
    /// </summary>
    void ecrireFichier()
    {
        fileName = accueil.CodePostal + "-+" + accueil.international + accueil.telephone + "--" + System.DateTime.Now.ToString("dd-MM-yyyy") + "--a--" + System.DateTime.Now.ToString("HH") + "h" + System.DateTime.Now.ToString("mm") + "mn" + System.DateTime.Now.ToString("ss") + "s" + ".csv";
        string path = filePath + fileName;
        if (File.Exists(path))
        {
            Debug.Log(path + " existe déjà.");
        }
        else
        {
            //on écrit le fichier
            sr = new StreamWriter(path);
            redigerFichier();
            sr.Close();
            ContainerAlerte.alpha = 1;
            ContainerAlerte.interactable = true;
            ContainerAlerte.blocksRaycasts = true;
            panelDEVISCREE.SetActive(true);
        }
    }

/// <summary>
/// Writes the readable summary through sr. It starts with a header naming the town, then dimensions
/// read from UI Text objects found by name, then track and colour details, then one row per
/// reference with its quantity. sr must be open and the count already done.
/// </summary>
void redigerFichier()
    {
        sr.WriteLine("Références PMI pour multisports à " + accueil.ville + " - (" + accueil.CodePostal + ")");
        // GameObject.Find looks these labels up by name at write time and only finds active
        // objects, so the labels must be present and active in the scene.
        string longueur = GameObject.Find("ValueLongueur").GetComponent<Text>().text;
        string largeur = GameObject.Find("ValueLargeur").GetComponent<Text>().text;
        string longueurPF = GameObject.Find("ValueLongueurPF").GetComponent<Text>().text;
        string largeurPF = GameObject.Find("ValueLargeurPF").GetComponent<Text>().text;

        sr.WriteLine("Dimensions");
        sr.WriteLine(";Longueur multisport;;; " + longueur);
        sr.WriteLine(";Largeur multisport;;; " + largeur);
        sr.WriteLine(";Longueur plate-forme;;; " + longueurPF);
        sr.WriteLine(";Largeur plate-forme;;; " + largeurPF);
        sr.WriteLine("Piste");
        sr.WriteLine(";Nombre couloirs;;; " + scriptPiste.nbCouloirs);
        if (scriptPiste.nbCouloirs > 0)
        {
            sr.WriteLine(";Largeur couloirs;;; " + scriptPiste.largeurCouloirs);
        }
        sr.WriteLine("Coloris");
        sr.WriteLine(";Couleur terrain;;; " + Global.sCouleursTerrain[scriptCouleurs.indiceCouleurTerrain]);
        sr.WriteLine(";Couleur raquette;;; " + Global.sCouleursRaquette[scriptCouleurs.indiceCouleurRaquette]);
        sr.WriteLine(";Couleur poteaux;;; " + Global.tabNomCouleur[scriptCouleurs.indiceCouleurPoteaux]);
        sr.WriteLine(";Couleur acier;;; " + Global.tabNomCouleur[scriptCouleurs.indiceCouleurGrilles]);
        sr.WriteLine(";Couleur plastique;;; " + Global.sCouleursPlastique[scriptCouleurs.indiceCouleurPlastique]);
        sr.WriteLine(";Couleur bois;;; " + Global.sCouleursBois[scriptCouleurs.indiceCouleurBois]);
        sr.WriteLine("---------------------------");
        sr.WriteLine("---------------------------");
        sr.WriteLine("---------------------------");
        sr.WriteLine("Catégorie; Ref;Complément;Désignation;Qté");
        sr.WriteLine("Poteaux simples");
        sr.WriteLine(";95720;;1m; " + nbPoteaux[0]);
        sr.WriteLine(";95721;;2m; " + nbPoteaux[1]);
        sr.WriteLine(";95722;;3m; " + nbPoteaux[2]);
        sr.WriteLine(";95723;;4m; "+nbPoteaux[3]);
        sr.WriteLine(";95724;;5m; "+nbPoteaux[4]);
        sr.WriteLine(";95725;;6m; "+nbPoteaux[5]);
        sr.WriteLine("Poteaux doubles");
        sr.WriteLine(";95726;;2m; " + nbPoteauxDoubles[0]);
        sr.WriteLine(";95727;;3m; " + nbPoteauxDoubles[1]);
        sr.WriteLine(";95728;;4m; "+nbPoteauxDoubles[2]);
        sr.WriteLine(";95729;;5m; "+nbPoteauxDoubles[3]);
        sr.WriteLine(";95730;;6m; "+ nbPoteauxDoubles[4]);

        sr.WriteLine("Accessoires pour pare-ballons");
        sr.WriteLine(";95763;;Jambe de force; " + nbJambesForce);

        sr.WriteLine("Filet de protection (m²)");
        // One square metre of margin is added to any nonzero area before rounding up: 12.2 becomes
        // 13.2, then 14. An area of zero stays zero.
        float surface140AvecMarge = surfaceFilet140 != 0 ? surfaceFilet140 + 1 : surfaceFilet140;
        float surface45AvecMarge = surfaceFilet45 != 0 ? surfaceFilet45 + 1 : surfaceFilet45;
        sr.WriteLine(";95600;;Maille 140; " + Mathf.Ceil(surface140AvecMarge));
        sr.WriteLine(";95601;;Maille 45; " + Mathf.Ceil(surface45AvecMarge));
        sr.WriteLine("Entretoise");

        if (!Global.bEntretoiseVisible)
        {
            sr.WriteLine(";;;;OPTION ENTRETOISE NON RETENUE");
        }
        else
        {
            if (erreurEntretoise)
            {
                sr.WriteLine("UNE DISTANCE ENTRE POTEAUX PARE-BALLON EST SUPERIEURE A 6M. ELLE NE SERA PAS RAPPORTEE DANS CE COMPTE-RENDU;;;;");
            }
            sr.WriteLine(";95764;;1m; " + nbEntretoises[0]);
            sr.WriteLine(";95765;;1m50; " + nbEntretoises[1]);
            sr.WriteLine(";95766;;2m; " + nbEntretoises[2]);
            sr.WriteLine(";95767;;2m50; " + nbEntretoises[3]);
            sr.WriteLine(";95768;;3m; " + nbEntretoises[4]);
            sr.WriteLine(";95769;;3m50; " + nbEntretoises[5]);
            sr.WriteLine(";95770;;4m; " + nbEntretoises[6]);
            sr.WriteLine(";95771;;4m50; " + nbEntretoises[7]);
            sr.WriteLine(";95772;;5m; " + nbEntretoises[8]);
            sr.WriteLine(";95773;;5m50; " + nbEntretoises[9]);
            sr.WriteLine(";95774;;6m; " + nbEntretoises[10]);
        }

        int[] cadresAcierBrut = new int[3];
        // Every steel panel count is reported under one of the two finishes. Grille colour index 9
        // reports them all as raw galvanised, and any other index as powder coated.
        int[] cadresAcierPoudre = nbCadresAcier;
        if (scriptCouleurs.indiceCouleurGrilles == 9)
        {
            cadresAcierBrut = nbCadresAcier;
            cadresAcierPoudre = new int[3];
        }
        sr.WriteLine("Cadres acier barreaudés galva brut");
        sr.WriteLine(";95740;;1m; " + cadresAcierBrut[0]);
        sr.WriteLine(";95741;;1m50; "+cadresAcierBrut[1]);
        sr.WriteLine(";95742;;2m; "+cadresAcierBrut[2]);
        sr.WriteLine("Cadres acier barreaudés galva poudre");
        sr.WriteLine(";95740;GP;1m; " + cadresAcierPoudre[0]);
        sr.WriteLine(";95741;GP;1m50; " + cadresAcierPoudre[1]);
        sr.WriteLine(";95742;GP;2m; " + cadresAcierPoudre[2]);
        int[] cadresBoisPin = nbCadresBois;
        int[] cadresBoisExotique = new int[3];
        // Wood colour index 1 reports all wood panels as exotic. Any other index reports them as
        // pine.
        if (scriptCouleurs.indiceCouleurBois == 1)
        {
            cadresBoisPin = new int[3];
            cadresBoisExotique = nbCadresBois;
        }
        sr.WriteLine("Cadres acier/bois pin classe IV");
        sr.WriteLine(";95750;PIN;1m; " + cadresBoisPin[0]);
        sr.WriteLine(";95751;PIN;1m50; " + cadresBoisPin[1]);
        sr.WriteLine(";95752;PIN;2m; " + cadresBoisPin[2]);
        sr.WriteLine("Cadres acier/bois exotique");
        sr.WriteLine(";95750;;1m; "+ cadresBoisExotique[0]);
        sr.WriteLine(";95751;;1m50; " + cadresBoisExotique[1]);
        sr.WriteLine(";95752;;2m; " + cadresBoisExotique[2]);

        sr.WriteLine("Cadres acier/plastique recyclé");
        sr.WriteLine(";95754;;1m; " + nbCadresPlastique[0]);
        sr.WriteLine(";95755;;1m50; " + nbCadresPlastique[1]);
        sr.WriteLine(";95756;;2m; " + nbCadresPlastique[2]);
        sr.WriteLine("Cadres inox");
        sr.WriteLine(";95740I;I;1m; " + nbCadresGalva2018[0]);
        sr.WriteLine(";95741I;I;1m50; " + nbCadresGalva2018[1]);
        sr.WriteLine(";95742I;I;2m; " + nbCadresGalva2018[2]);
        sr.WriteLine("Cadres spécifiques");
        sr.WriteLine(";95743;;Courbe; " + nbCadresRond);
        // Of the goal side filling counts, only slot 1 here and slot 4 under the access row below
        // appear in the file.
        sr.WriteLine(";95745;;Coté semi ouvert pour but; "+ nbCadresCotesBut[1]);

        int nbVolley = 0;
        // The volley rows are 1 when volley is on and 0 otherwise. The goal net row on the line
        // after the gate section is written with a fixed quantity of 2.
        if (Global.bVolley)
        {
            nbVolley = 1;
            
        }
        sr.WriteLine("Poteaux Volley");
        sr.WriteLine(";95620;;; "+nbVolley);
        sr.WriteLine(";9.010207M;;1 filet de volleyball; "+nbVolley);
        sr.WriteLine("Portillon");
        sr.WriteLine(";95672M;Hauteur 1m;1m - 1 vantail; " + nbPortail[0]);
        sr.WriteLine(";95673M;Hauteur 2m;1m - 1 vantail; " + nbPortail[1]);
        sr.WriteLine(";95674M;Hauteur 1m;2m - 1 vantail; " + nbPortail[2]);
        sr.WriteLine(";95675M;Hauteur 2m;2m - 2 vantaux; " + nbPortail[3]);
        sr.WriteLine(";95676M;Hauteur 1m;3m - 2 vantaux; " + nbPortail[4]);
        sr.WriteLine(";9567X;Hauteur 2m;3m - 2 vantaux; " + nbPortail[5]);
        sr.WriteLine(";9567Y;Hauteur 3m;3m - 2 vantaux; " + nbPortail[6]);
        sr.WriteLine("But multisports tout acier");
        sr.WriteLine(";9.3641.01;;1 filet de basket; " + 2);

        sr.WriteLine(";95520;S;Structure de but ouvert; " + nbStructureButsOuvert);
        sr.WriteLine("Assis debout");
        sr.WriteLine(";95631;;Cintré; " + nbAssisDebout);
        sr.WriteLine("Poubelle");
        sr.WriteLine(";95640;;; " + nbPoubelle);
        sr.WriteLine("Option filet renforcé");
        sr.WriteLine("Appui Vélo");
        sr.WriteLine(";76200;;; " + nbAppuiVelo);
        sr.WriteLine("Rack Vélo");
        sr.WriteLine(";95652;;; " + nbRackVelo);
        sr.WriteLine("Passage handicapé coté but");
        sr.WriteLine(";95679;;; " + nbCadresCotesBut[4]);
        sr.WriteLine("Basket double jeu");
        sr.WriteLine(";95680;;; " + nbPanierBasketBut);
        sr.WriteLine(";9.3641.01;;1 filet; " + nbPanierBasketBut);
        sr.WriteLine("But basket cintré");
        sr.WriteLine(";95681.1;;But basket intégré à la palissade; " + nbPanierBasketPalissade);
        sr.WriteLine(";95682;;But basket intégré derrière le but brésilien; " + nbBasketButBresilien);
        sr.WriteLine(";9.3641.01;;1 filet; " + (nbBasketButBresilien + nbPanierBasketPalissade));
        sr.WriteLine("But Brésilien");
        sr.WriteLine(";95610M;;2m; " + nbButsBresilien[1]);
        sr.WriteLine(";95611M;;1m Circulaire; " + nbButsBresilien[0]);
        sr.WriteLine(";95615M;;1m Compact; " + nbButsBresilien[2]);
        sr.WriteLine("Passage sélectif (PMR palissades)");
        sr.WriteLine(";95671M;;; " + nbPMR);
        sr.WriteLine("Panneau information");
        sr.WriteLine(";95693;;; " + nbPanneauInfo);

        sr.WriteLine("Kit montage");
        sr.WriteLine(";95980;;Platine; " + this.platine);
        sr.WriteLine(";95981;;Scellement direct; " + scellement);
        sr.WriteLine("Transport");
        sr.WriteLine(";00114;;; " + ville);
    }

    /// <summary>
    /// Writes the order file devis_&lt;number&gt;.txt in filePath. A StreamWriter opened on a path
    /// replaces any existing file, so running again with the same number overwrites it. sr is
    /// opened, filled by redigerFichierNEW and closed before the confirmation panel is shown.
    /// </summary>
    void ecrireFichierNEW(string numDevis)
    {
        fileName = "devis_" + numDevis + ".txt";
        string path = filePath + fileName;
        
        //on écrit le fichier
        sr = new StreamWriter(path);
        redigerFichierNEW();
        sr.Close();
        ContainerAlerte.alpha = 1;
        ContainerAlerte.interactable = true;
        ContainerAlerte.blocksRaycasts = true;
        panelDEVISCREE.SetActive(true);
    }

    /// <summary>
    /// Writes one line, reference;codart;quantity.000, when the quantity is positive. It also
    /// writes lines for the -1 marker, which lists a spacer length without a quantity. Zero and
    /// other negative quantities write nothing, so unused references are left out. Example: 13
    /// under 95600 prints as 95600;;13.000.
    /// </summary>
    void ecrireLigne(string reference, string codart,string codart2, float qte)
    {
        if(qte > 0 || qte==-1)
        {
            sr.WriteLine(reference + ";" +codart+ ";" + qte + ".000");
        }
    }

    /// <summary>
    /// Writes the order lines in a fixed sequence: mounting header, posts and legs, nets and
    /// spacers, panels, goal parts, then volley and palissade accessories. Basket nets, street
    /// furniture, mounting kit and transport follow. Posts and most parts take their finish code
    /// from Global.bPoteauxGalva, while each panel table carries its own GP or G.
    /// </summary>
    void redigerFichierNEW()
    {
        //entete commune
        int bPlatine = this.platine == "oui" ? 1 : 0;
        string platine_scellement = bPlatine == 1 ? "PT" : "SC";
        sr.WriteLine("95500;" + platine_scellement + ";1.000");

        //code galva
        string codeGalva = !Global.bPoteauxGalva ? "GP" : "G";
        ecrireLigne("95720", codeGalva, string.Empty, nbPoteaux[0]);
        ecrireLigne("95721", codeGalva, string.Empty, nbPoteaux[1]);
        ecrireLigne("95722", codeGalva, string.Empty, nbPoteaux[2]);
        ecrireLigne("95723", codeGalva, string.Empty, nbPoteaux[3]);
        ecrireLigne("95724", codeGalva, string.Empty, nbPoteaux[4]);
        ecrireLigne("95725", codeGalva, string.Empty, nbPoteaux[5]);
        ecrireLigne("95726", codeGalva, string.Empty, nbPoteauxDoubles[0]);
        ecrireLigne("95727", codeGalva, string.Empty, nbPoteauxDoubles[1]);
        ecrireLigne("95728", codeGalva, string.Empty, nbPoteauxDoubles[2]);
        ecrireLigne("95729", codeGalva, string.Empty, nbPoteauxDoubles[3]);
        ecrireLigne("95730", codeGalva, string.Empty, nbPoteauxDoubles[4]);
        ecrireLigne("95763", codeGalva, string.Empty, nbJambesForce);

        //filets
        float surface140AvecMarge = surfaceFilet140 != 0 ? surfaceFilet140 + 1 : surfaceFilet140;
        float surface45AvecMarge = surfaceFilet45 != 0 ? surfaceFilet45 + 1 : surfaceFilet45;
        if (!erreurEntretoise)
        {
            if (surface45AvecMarge <= 0)
            {
                ecrireLigne("95600", string.Empty, string.Empty, Mathf.Ceil(surface140AvecMarge));
            }
            else
            {
                ecrireLigne("95601", string.Empty, string.Empty, Mathf.Ceil(surface45AvecMarge + surface140AvecMarge));
            }

            if (Global.bEntretoiseVisible)
            {
                ecrireLigne("95764", codeGalva, string.Empty, nbEntretoises[0]);
                ecrireLigne("95765", codeGalva, string.Empty, nbEntretoises[1]);
                ecrireLigne("95766", codeGalva, string.Empty, nbEntretoises[2]);
                ecrireLigne("95767", codeGalva, string.Empty, nbEntretoises[3]);
                ecrireLigne("95768", codeGalva, string.Empty, nbEntretoises[4]);
                ecrireLigne("95769", codeGalva, string.Empty, nbEntretoises[5]);
                ecrireLigne("95770", codeGalva, string.Empty, nbEntretoises[6]);
                ecrireLigne("95771", codeGalva, string.Empty, nbEntretoises[7]);
                ecrireLigne("95772", codeGalva, string.Empty, nbEntretoises[8]);
                ecrireLigne("95773", codeGalva, string.Empty, nbEntretoises[9]);
                ecrireLigne("95774", codeGalva, string.Empty, nbEntretoises[10]);
            }
        }
        else
        {
            // With a spacer error, both mesh areas are written separately. Each spacer length
            // counted at least once is then listed with the -1 marker instead of a quantity.
            ecrireLigne("95600", string.Empty, string.Empty, Mathf.Ceil(surface140AvecMarge));
            ecrireLigne("95601", string.Empty, string.Empty, Mathf.Ceil(surface45AvecMarge));

            if (Global.bEntretoiseVisible)
            {
                if (nbEntretoises[0] > 0)
                {
                    ecrireLigne("95764", codeGalva, string.Empty, -1);
                }
                if (nbEntretoises[1] > 0)
                {
                    ecrireLigne("95765", codeGalva, string.Empty, -1);
                }
                if (nbEntretoises[2] > 0)
                {
                    ecrireLigne("95766", codeGalva, string.Empty, -1);
                }
                if (nbEntretoises[3] > 0)
                {
                    ecrireLigne("95767", codeGalva, string.Empty, -1);
                }
                if (nbEntretoises[4] > 0)
                {
                    ecrireLigne("95768", codeGalva, string.Empty, -1);
                }
                if (nbEntretoises[5] > 0)
                {
                    ecrireLigne("95769", codeGalva, string.Empty, -1);
                }
                if (nbEntretoises[6] > 0)
                {
                    ecrireLigne("95770", codeGalva, string.Empty, -1);
                }
                if (nbEntretoises[7] > 0)
                {
                    ecrireLigne("95771", codeGalva, string.Empty, -1);
                }
                if (nbEntretoises[8] > 0)
                {
                    ecrireLigne("95772", codeGalva, string.Empty, -1);
                }
                if (nbEntretoises[9] > 0)
                {
                    ecrireLigne("95773", codeGalva, string.Empty, -1);
                }
                if (nbEntretoises[10] > 0)
                {
                    ecrireLigne("95774", codeGalva, string.Empty, -1);
                }
            }

        }

        


        //grilles
        ecrireLigne("95740", "GP", string.Empty, nbCadresAcier[0]);
        ecrireLigne("95741", "GP", string.Empty, nbCadresAcier[1]);
        ecrireLigne("95742", "GP", string.Empty, nbCadresAcier[2]);
        ecrireLigne("95740", "G", string.Empty, nbCadresGalva2018[0]);
        ecrireLigne("95741", "G", string.Empty, nbCadresGalva2018[1]);
        ecrireLigne("95742", "G", string.Empty, nbCadresGalva2018[2]);

        // Wood colour index 1 moves every galvanised-frame wood count from the PIN calls to the
        // ROBI calls. Powder-coated wood counts go to the PIN calls in every case.
        int[] cadresBoisRobi = new int[3];
        int[] cadresBoisGalvaPin = nbCadresBoisGalva;
        int[] cadresBoisGalvaRobi = new int[3];

        if (scriptCouleurs.indiceCouleurBois == 1)
        {
            cadresBoisGalvaPin = new int[3];
            cadresBoisGalvaRobi = nbCadresBoisGalva;
        }
        ecrireLigne("95750", "GP", "PIN", nbCadresBois[0]);
        ecrireLigne("95751", "GP", "PIN", nbCadresBois[1]);
        ecrireLigne("95752", "GP", "PIN", nbCadresBois[2]);
        ecrireLigne("95750", "GP", "ROBI", cadresBoisRobi[0]);
        ecrireLigne("95751", "GP", "ROBI", cadresBoisRobi[1]);
        ecrireLigne("95752", "GP", "ROBI", cadresBoisRobi[2]);

        ecrireLigne("95750", "G", "PIN", cadresBoisGalvaPin[0]);
        ecrireLigne("95751", "G", "PIN", cadresBoisGalvaPin[1]);
        ecrireLigne("95752", "G", "PIN", cadresBoisGalvaPin[2]);
        ecrireLigne("95750", "G", "ROBI", cadresBoisGalvaRobi[0]);
        ecrireLigne("95751", "G", "ROBI", cadresBoisGalvaRobi[1]);
        ecrireLigne("95752", "G", "ROBI", cadresBoisGalvaRobi[2]);

        ecrireLigne("95754", "GP", string.Empty, nbCadresPlastique[0]);
        ecrireLigne("95755", "GP", string.Empty, nbCadresPlastique[1]);
        ecrireLigne("95756", "GP", string.Empty, nbCadresPlastique[2]);
        ecrireLigne("95754", "G", string.Empty, nbCadresPlastiqueGalva[0]);
        ecrireLigne("95755", "G", string.Empty, nbCadresPlastiqueGalva[1]);
        ecrireLigne("95756", "G", string.Empty, nbCadresPlastiqueGalva[2]);
        ecrireLigne("95743", "GP", string.Empty, nbCadresRond);
        ecrireLigne("95743", "G", string.Empty, nbCadresRondGalva);

        // The main-goal basket options give one goal part per side. The same count also joins the
        // basket net total near the end.
        int nbFilets = Global.bButPanierBasketPrincipalGauche ? 1 : 0;
        nbFilets += Global.bButPanierBasketPrincipalDroite ? 1 : 0;
        if(nbFilets>0)
        {
            ecrireLigne("95537M", codeGalva, string.Empty, nbFilets);
        }
        ecrireLigne("95745", codeGalva, string.Empty, nbCadresCotesBut[1]);
        // Open and closed goal structures are written under the same reference, one line each when
        // nonzero, for either mounting type.
        if (bPlatine == 1)
        {
            if (nbStructureButsOuvert > 0)
            {
                ecrireLigne("95536M", codeGalva, string.Empty, nbStructureButsOuvert);
            }
            if (nbStructureButsFerme > 0)
            {
                ecrireLigne("95536M", codeGalva, string.Empty, nbStructureButsFerme);
            }
        }
        else if (bPlatine == 0)
        {
            if (nbStructureButsOuvert > 0)
            {
                ecrireLigne("95536M", codeGalva, string.Empty, nbStructureButsOuvert);
            }
            if (nbStructureButsFerme > 0)
            {
                ecrireLigne("95536M", codeGalva, string.Empty, nbStructureButsFerme);
            }
        }
        ecrireLigne("95679", codeGalva, string.Empty, nbCadresCotesBut[4]);
        ecrireLigne("95680", codeGalva, string.Empty, nbPanierBasketBut);
        ecrireLigne("95693", string.Empty, string.Empty, nbPanneauInfo);
        // Volley, gate, palissade basket, Brazilian goal and PMR lines are left out in the
        // frontons-only view.
        if (!Global.bAfficheFrontonsSeuls)
        {
            //nb volley + position des poteaux volley
            int nbVolley = 0;
            if (Global.bVolley)
            {
                nbVolley = 1;
            }

            if (nbVolley==1)
            {
                // If the bottom and top volley posts differ in size or double flag, one line is
                // written for each with quantity 1. Otherwise a single line with quantity 2 is
                // built from the bottom post. Sizes 3 to 6 pick their own reference, any other
                // size keeps 95620, and a D suffix marks a double post. Example: a size-4 double
                // bottom with a size-4 single top gives 95623D and 95623.
                if(bPoteauVolleyDoubleBas != bPoteauVolleyDoubleHaut || taillePoteauVolleyBas != taillePoteauVolleyHaut)
                {
                    string codeVolley = "95620";
                    switch(taillePoteauVolleyBas)
                    {
                        case 3:
                            codeVolley = "95622";
                            break;
                        case 4:
                            codeVolley = "95623";
                            break;
                        case 5:
                            codeVolley = "95624";
                            break;
                        case 6:
                            codeVolley = "95625";
                            break;
                    }
                    if(bPoteauVolleyDoubleBas)
                    {
                        codeVolley += "D";
                    }
                    ecrireLigne(codeVolley, codeGalva, string.Empty, nbVolley);

                    codeVolley = "95620";
                    switch (taillePoteauVolleyHaut)
                    {
                        case 3:
                            codeVolley = "95622";
                            break;
                        case 4:
                            codeVolley = "95623";
                            break;
                        case 5:
                            codeVolley = "95624";
                            break;
                        case 6:
                            codeVolley = "95625";
                            break;
                    }
                    if (bPoteauVolleyDoubleHaut)
                    {
                        codeVolley += "D";
                    }
                    ecrireLigne(codeVolley, codeGalva, string.Empty, nbVolley);
                }
                else
                {
                    string codeVolley = "95620";
                    switch (taillePoteauVolleyBas)
                    {
                        case 3:
                            codeVolley = "95622";
                            break;
                        case 4:
                            codeVolley = "95623";
                            break;
                        case 5:
                            codeVolley = "95624";
                            break;
                        case 6:
                            codeVolley = "95625";
                            break;
                    }
                    if (bPoteauVolleyDoubleBas)
                    {
                        codeVolley += "D";
                    }
                    ecrireLigne(codeVolley, codeGalva, string.Empty, 2);
                }
                
            }

            // The volley net reference depends on frontonDroite.posObjets, and 12 or less chooses
            // the first one. nbVolley is 0 when volley is off, so nothing is written then.
            if (frontonDroite.posObjets<=12)
            {
                ecrireLigne("F.010207M", string.Empty, string.Empty, nbVolley);
            }
            else
            {
                ecrireLigne("F.010307M", string.Empty, string.Empty, nbVolley);
            }
            // Gate slots 0 to 6, filled by parcoursAccessoires and the goal side fillings, map one
            // to one onto these references, all with the GP finish.
            ecrireLigne("95672M", "GP", string.Empty, nbPortail[0]);
            ecrireLigne("95673M", "GP", string.Empty, nbPortail[1]);
            ecrireLigne("95674M", "GP", string.Empty, nbPortail[2]);
            ecrireLigne("95677M", "GP", string.Empty, nbPortail[3]);
            ecrireLigne("95676M", "GP", string.Empty, nbPortail[4]);
            ecrireLigne("95678M", "GP", string.Empty, nbPortail[5]);
            ecrireLigne("9567Y", "GP", string.Empty, nbPortail[6]);

            ecrireLigne("95681.1", codeGalva, string.Empty, nbPanierBasketPalissade);
            ecrireLigne("95682", codeGalva, string.Empty, nbBasketButBresilien);
            ecrireLigne("95610M", codeGalva, string.Empty, nbButsBresilien[1]);
            ecrireLigne("95611M", codeGalva, string.Empty, nbButsBresilien[0]);
            ecrireLigne("95615M", codeGalva, string.Empty, nbButsBresilien[2]);
            ecrireLigne("95683", codeGalva, string.Empty, nbButsBresilien[3]);
            ecrireLigne("95671M", codeGalva, string.Empty, nbPMR);
        }
        // The basket net total adds main-goal baskets, baskets on goals, baskets behind Brazilian
        // goals and baskets in palissades. It also adds one for each unit in the last Brazilian
        // goal width slot.
        ecrireLigne("F.3641.01", string.Empty, string.Empty, nbFilets + nbPanierBasketBut + nbBasketButBresilien + nbPanierBasketPalissade + nbButsBresilien[3]);
        ecrireLigne("95631", codeGalva, platine_scellement, nbAssisDebout);
        ecrireLigne("95632", codeGalva, platine_scellement, nbAssisDeboutDroit);
        ecrireLigne("95640", codeGalva, string.Empty, nbPoubelle);
        ecrireLigne("76200", codeGalva, string.Empty, nbAppuiVelo);
        ecrireLigne("95652", string.Empty, string.Empty, nbRackVelo);

        //fin commune
        if (bPlatine == 1)
        {
            // Exactly one mounting kit line is written, matching the header code.
            ecrireLigne("95980", string.Empty, string.Empty, 1);
        }
        else
        {
            ecrireLigne("95981", string.Empty, string.Empty, 1);
        }
        // The transport line ends every file with quantity 1, written directly rather than through
        // ecrireLigne.
        sr.WriteLine("00114;;1.000");
    }

    /// <summary>
    /// Admins get the quote number panel with its label reset to white. It is the same panel that
    /// DecomptePalissades reopens in red when the number is empty. Other users get panelAlerte
    /// instead, and in both cases the alert container becomes visible and starts catching clicks.
    /// </summary>
    public void demandeDevis()
    {
        //UI
        if (Global.bAdmin)
        {
            ContainerAlerte.interactable = true;
            ContainerAlerte.blocksRaycasts = true;
            ContainerAlerte.alpha = 1;
            panelNumDevis.SetActive(true);
            textNumDevis.color = new Color(1, 1, 1);
        }
        else
        {
            ContainerAlerte.interactable = true;
            ContainerAlerte.blocksRaycasts = true;
            ContainerAlerte.alpha = 1;
            panelAlerte.SetActive(true);
        }
    }

}
