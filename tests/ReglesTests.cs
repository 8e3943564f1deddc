/*
 * Each test sets Global flags, places posts, frames and accessories on a fresh decompteAccessoires
 * through the Program helpers, and runs Compte. It then looks for exact "code;suffix;quantity"
 * lines or, through Absente, checks that no line starts with a given code. Two fixtures,
 * PareBallonsEtFronton and PalissadesEtFrontons, build scenes that several tests count under
 * different flags. Where a test counts again after changing Global, it relies on each count
 * rewriting devis_1.txt from the state at that moment.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The counting rules that DecomptePalissades rests on, each seen in the written file.</summary>
public class ReglesTests : DossierPersonnel
{
    /// <summary>
    /// Matches by prefix, so pass the code with its trailing semicolon ("95722;") to exclude one
    /// code only; the bare "9560" used later excludes every code starting with it, such as 95600
    /// and 95601.
    /// </summary>
    static void Absente(string[] lignes, string debut)
    {
        Assert.DoesNotContain(lignes, ligne => ligne.StartsWith(debut));
    }

    [Fact]
    public void Poteaux_doubles_buts_cotes_accessoires_et_paniers_de_but()
    {
        decompteAccessoires decompte = Program.CreeDecompte();
        // Throughout these tests the second argument of Program.Poteau and Program.Cadre follows
        // the parent: 0 for palissadeHaut, 1 for palissadeBas, 2 for frontonGauche and 3 for
        // frontonDroite; Poteau's last argument is the height in metres.
        Program.Poteau(decompte.palissadeHaut, 0, 0, 3).bDouble = true;
        Program.Poteau(decompte.palissadeHaut, 0, 4, 2).bPoteauCoteAccessoire1m = true;
        Program.Poteau(decompte.frontonGauche, 2, 0, 5).bBut = true;
        Program.Poteau(decompte.frontonDroite, 3, 0, 2).bBut = true;
        Global.bPanierBasketDroite = true;

        string[] lignes = Compte(decompte);

        // The 3 m double leaves the single slot for the double one.
        Assert.Contains("95727;GP;1.000", lignes);
        Absente(lignes, "95722;");
        // The goal post over 4 m takes a brace and one default 2 m post; the one under 3 m is not
        // counted; the post beside a 1 m accessory adds a 1 m post.
        Assert.Contains("95724;GP;1.000", lignes);
        Assert.Contains("95763;GP;1.000", lignes);
        Assert.Contains("95721;GP;4.000", lignes);
        Assert.Contains("95720;GP;1.000", lignes);
        // The goal basket takes one of the two default 2 m double posts.
        Assert.Contains("95726;GP;1.000", lignes);
        Assert.Contains("95680;GP;1.000", lignes);
    }

    [Fact]
    public void Poteaux_volley_pareils_ou_differents()
    {
        decompteAccessoires decompte = Program.CreeDecompte();
        Global.bVolley = true;
        Program.Poteau(decompte.palissadeHaut, 0, 0, 2).bVolley = true;
        Program.Poteau(decompte.palissadeBas, 1, 0, 2).bVolley = true;

        string[] pareils = Compte(decompte);

        // Two volley posts that are both 2 m high go together on 95620 with quantity 2; in the
        // second scene a 3 m double and a 4 m post each take a code of their own, and 95620
        // disappears.
        Assert.Contains("95620;GP;2.000", pareils);
        Assert.Contains("95721;GP;4.000", pareils);
        Assert.Contains("F.010207M;;1.000", pareils);

        decompte = Program.CreeDecompte();
        Global.bVolley = true;
        poteau haut = Program.Poteau(decompte.palissadeHaut, 0, 0, 3);
        haut.bVolley = true;
        haut.bDouble = true;
        Program.Poteau(decompte.palissadeBas, 1, 0, 4).bVolley = true;

        string[] differents = Compte(decompte);

        Assert.Contains("95623;GP;1.000", differents);
        Assert.Contains("95622D;GP;1.000", differents);
        Absente(differents, "95620;");
    }

    [Fact]
    public void Accessoires_par_nom_et_portails_par_variante()
    {
        decompteAccessoires decompte = Program.CreeDecompte();
        foreach (string nom in new[] { "Poubelle", "AppuiVelo", "RackVelo", "Banc", "Banc2017", "PMR", "Banc PMR" })
        {
            Program.Accessoire(decompte.palissadeHaut, nom);
        }
        // Each variant but the last of a width is placed twice, so that swapped variants show.
        Program.Accessoire(decompte.palissadeBas, "Portail1m", true);
        Program.Accessoire(decompte.palissadeBas, "Portail1m", true);
        Program.Accessoire(decompte.palissadeBas, "Portail1m", false);
        Program.Accessoire(decompte.palissadeBas, "Portail2m", true);
        Program.Accessoire(decompte.palissadeBas, "Portail2m", true);
        Program.Accessoire(decompte.palissadeBas, "Portail2m", false);
        Program.Accessoire(decompte.palissadeBas, "Portail3m", true, false);
        Program.Accessoire(decompte.palissadeBas, "Portail3m", true, false);
        Program.Accessoire(decompte.palissadeBas, "Portail3m", false, true);
        Program.Accessoire(decompte.palissadeBas, "Portail3m", false, true);
        Program.Accessoire(decompte.palissadeBas, "Portail3m", false, false);

        string[] lignes = Compte(decompte);

        // The seven names give seven units in all; 95631 at 2 means two of the names share that
        // code, one of them Banc, which Modes_buts_seuls counts there.
        Assert.Contains("95640;GP;1.000", lignes);
        Assert.Contains("76200;GP;1.000", lignes);
        Assert.Contains("95652;;1.000", lignes);
        Assert.Contains("95631;GP;2.000", lignes);
        Assert.Contains("95632;GP;1.000", lignes);
        Assert.Contains("95671M;GP;1.000", lignes);
        // The four quantities of 2 match the four variants placed twice, and the three of 1 match
        // the single placements, so a variant swapped with another would show as a wrong quantity.
        foreach (string portail in new[] { "95672M;GP;2.000", "95673M;GP;1.000", "95674M;GP;2.000", "95677M;GP;1.000", "95676M;GP;2.000", "95678M;GP;2.000", "9567Y;GP;1.000" })
        {
            Assert.Contains(portail, lignes);
        }
    }

    [Fact]
    public void Buts_bresiliens_et_paniers_lateraux()
    {
        decompteAccessoires decompte = Program.CreeDecompte();
        Global.bButBresilienDroite = true;
        Global.largeurButBresilienDroite = 100;
        Global.bPanierBasketLateralDroite = true;
        Global.bButBresilienGauche = true;
        Global.largeurButBresilienGauche = 200;

        string[] derriere = Compte(decompte);

        // Widths 100 and 200 give two codes, 95611M and 95610M, while in the next scene 101 and
        // 150 share 95615M, so 100 and 101 lie on opposite sides of a width limit.
        Assert.Contains("95611M;GP;2.000", derriere);
        Assert.Contains("95610M;GP;2.000", derriere);
        // With a Brazilian goal on the right, the lateral basket is counted on 95682 and 95681.1
        // is absent; the third scene, without Brazilian goals, shows the reverse.
        Assert.Contains("95682;GP;2.000", derriere);
        Absente(derriere, "95681.1;");
        // F.3641.01 stays at 2 in all three scenes, wherever the baskets stand.
        Assert.Contains("F.3641.01;;2.000", derriere);

        decompte = Program.CreeDecompte();
        Global.bButBresilienDroite = true;
        Global.largeurButBresilienDroite = 101;
        Global.bButBresilienGauche = true;
        Global.largeurButBresilienGauche = 150;
        for (int indice = 0; indice < 5; indice++)
        {
            Program.Poteau(decompte.palissadeHaut, 0, indice * 8, 3).bDouble = true;
        }

        string[] largeurs = Compte(decompte);

        Assert.Contains("95615M;GP;2.000", largeurs);
        Assert.Contains("95683;GP;2.000", largeurs);
        Assert.Contains("95727;GP;1.000", largeurs);
        Assert.Contains("F.3641.01;;2.000", largeurs);

        decompte = Program.CreeDecompte();
        Global.bPanierBasketLateralGauche = true;

        string[] palissade = Compte(decompte);

        Assert.Contains("95681.1;GP;2.000", palissade);
        Absente(palissade, "95682;");
        Assert.Contains("F.3641.01;;2.000", palissade);
    }

    [Fact]
    public void Remplissages_de_but_platine_et_galva()
    {
        decompteAccessoires decompte = Program.CreeDecompte();
        Global.butDroiteRemplissageCoteDroite = 3;
        Global.butDroiteRemplissageCoteGauche = 4;
        Global.butGaucheRemplissageCoteDroite = 0;
        Global.butGaucheRemplissageCoteGauche = 2;
        Global.typeGrille = 3;
        Global.butDroiteRemplissageBas = 1;
        Global.butGaucheRemplissageBas = 2;
        Global.bGrilleHauteButDroite = true;
        Global.butDroiteRemplissageHaut = 5;
        Global.butGaucheRemplissageHaut = 4;
        Global.bPlatine = true;
        Global.bPoteauxGalva = true;

        string[] lignes = Compte(decompte);

        // One goal closed, the other open (one of its sides is 2).
        Assert.Equal(2, lignes.Count(ligne => ligne == "95536M;G;1.000"));
        Assert.Contains("95673M;GP;1.000", lignes);
        Assert.Contains("95679;G;1.000", lignes);
        Assert.Contains("95740;G;2.000", lignes);
        Absente(lignes, "95740;GP;");
        Assert.Contains("95751;GP;4.000", lignes);
        Assert.Contains("95755;GP;4.000", lignes);
        Assert.Contains("95755;G;2.000", lignes);
        Absente(lignes, "95751;G;");
        // With bPlatine and bPoteauxGalva set, the first line reads 95500;PT instead of the
        // 95500;SC of JobsTests, and 95980 appears in place of 95981.
        Assert.Equal("95500;PT;1.000", lignes[0]);
        Assert.Contains("95980;;1.000", lignes);
        Absente(lignes, "95981;");
        // The default posts come out as 95721;G here, against 95721;GP elsewhere, and 95755
        // carries both suffixes in one file, 4 with GP and 2 with G.
        Assert.Contains("95721;G;4.000", lignes);
    }

    [Fact]
    public void Entretoises_par_ecart_et_surface_de_filet_arrondie()
    {
        decompteAccessoires decompte = Program.CreeDecompte();
        Global.hauteurPareBallonDefaut0 = 3;
        Global.bEntretoiseVisible = true;
        foreach (int indice in new[] { 10, 0, 34, 4 })
        {
            Program.Poteau(decompte.palissadeHaut, 0, indice, 3).bPareBallon = true;
        }
        Program.Cadre(decompte.palissadeHaut, 0, 1, 1);

        string[] lignes = Compte(decompte);

        // Given out of order as 10, 0, 34 and 4, the posts leave three gaps once sorted: 4, 6 and
        // 24 index units, that is 1, 1.5 and 6 m at four units a metre, and each gap takes one
        // brace.
        Assert.Contains("95764;GP;1.000", lignes);
        Assert.Contains("95765;GP;1.000", lignes);
        // Worked through: 34 units is 8.5 m, plus 0.05 gives 8.55, times 2 gives 17.1, plus 1
        // gives 18.1, and rounding up gives 19.
        Assert.Contains("95774;GP;1.000", lignes);
        // (34 - 0) / 4 m plus 5 cm for the largeurGrille 1 frame, times 2 m, plus 1, rounded up.
        Assert.Contains("95601;;19.000", lignes);
    }

    /// <summary>Top palisade: 2 m parapet over 1 m frames, posts from index 0 to at least 8; left
    /// fronton: 6 m of mesh 140.</summary>
    static decompteAccessoires PareBallonsEtFronton(params int[] indicesPareBallon)
    {
        decompteAccessoires decompte = Program.CreeDecompte();
        Global.hauteurPareBallonDefaut0 = 2;
        Global.hauteurPareBallonDefaut2 = 4;
        Global.bEntretoiseVisible = true;
        foreach (int indice in indicesPareBallon)
        {
            Program.Poteau(decompte.palissadeHaut, 0, indice, 2).bPareBallon = true;
        }
        // A plain post at 8 keeps the palisade spanning 0 to 8 even when 8 is not among the
        // parapet indices.
        Program.Poteau(decompte.palissadeHaut, 0, 8, 2);
        Program.Cadre(decompte.palissadeHaut, 0, 2, 1);
        // posObjets 6 gives the 6 m of the summary; when the areas are written apart, the fronton
        // area reads 7 on 95600, that is 6 + 1.
        decompte.frontonGauche.posObjets = 6;
        decompte.frontonGauche.tabBase = new GameObject[25];
        Program.Cadre(decompte.frontonGauche, 2, 2, 3);
        return decompte;
    }

    [Fact]
    public void Erreur_entretoise_ecrit_les_deux_filets_et_les_marqueurs()
    {
        string[] correct = Compte(PareBallonsEtFronton(0, 4, 8));

        // Any mesh-45 area puts both areas, each with its extra square metre, on 95601.
        Assert.Contains("95601;;10.000", correct);
        // 10 is 3 for the palisade plus 7 for the fronton, the two values that the error scenes
        // below write apart on 95601 and 95600.
        Absente(correct, "95600;");
        // Posts 0, 4 and 8 leave two 1 m gaps, hence 2 on 95764; in JobsTests a single 2 m gap
        // gives 95766, and the corner scene adds 95765 for its 1.5 m.
        Assert.Contains("95764;GP;2.000", correct);

        string[] ecartTropLong = Compte(PareBallonsEtFronton(0, 4, 32));

        // The 28-unit (7 m) gap from index 4 to 32 is flagged with -1 on 95764, and the areas are
        // split: 7 for the fronton on 95600 and 9 for the longer palisade on 95601.
        Assert.Contains("95600;;7.000", ecartTropLong);
        Assert.Contains("95601;;9.000", ecartTropLong);
        Assert.Contains("95764;GP;-1.000", ecartTropLong);

        string[] unSeulPoteau = Compte(PareBallonsEtFronton(0));

        // The same split follows with a single parapet post at 0, while the plain post at 8 still
        // sets the palisade's 3.
        Assert.Contains("95600;;7.000", unSeulPoteau);
        Assert.Contains("95601;;3.000", unSeulPoteau);

        decompteAccessoires cadresAssezHauts = PareBallonsEtFronton(0);
        Global.hauteurCadresDefaut0 = 2;

        // Raising hauteurCadresDefaut0 to 2 after the fixture is built is enough for the
        // single-post scene to write the joined 10 again, so Compte reads Global at the time it
        // counts.
        Assert.Contains("95601;;10.000", Compte(cadresAssezHauts));
    }

    [Fact]
    public void Angle_45_ajoute_filet_et_entretoise()
    {
        decompteAccessoires decompte = Program.CreeDecompte();
        Global.angleType = 2;
        Global.bAnglesDansPalissade = true;
        Global.hauteurPareBallonDefaut0 = 4;
        Global.bEntretoiseVisible = true;
        Program.Poteau(decompte.palissadeHaut, 0, 0, 4).bPareBallon = true;
        Program.Poteau(decompte.palissadeHaut, 0, 8, 4).bPareBallon = true;
        grille angleFilete = Program.Cadre(decompte.palissadeHaut, 0, 2, 3);
        angleFilete.bAngle = true;
        Program.Objet(Program.Enfant<grilleparefilet45>(angleFilete, "filet45"), "bande");
        grille angleNu = Program.Cadre(decompte.palissadeHaut, 0, 2, 3);
        angleNu.bAngle = true;
        // This corner's only strip is deactivated, and the count holds a single 1.5 m² corner, so
        // a corner without an active strip adds no net.
        Program.Objet(Program.Enfant<grilleparefilet140>(angleNu, "filet140"), "bande").SetActive(false);

        string[] lignes = Compte(decompte);

        // 2 m × 1 m of palisade and 1.5 m × 1 m of corner, plus 1, rounded up.
        Assert.Contains("95600;;5.000", lignes);
        // 2 + 1.5 + 1 = 4.5, rounded up to 5; 95765 goes with the 1.5 m corner and 95766 with the
        // 2 m gap between indices 0 and 8.
        Assert.Contains("95765;GP;1.000", lignes);
        Assert.Contains("95766;GP;1.000", lignes);

        Global.bEntretoiseVisible = false;
        string[] sansEntretoises = Compte(decompte);

        // Turning braces off on the same scene drops both brace lines but leaves the net area at
        // 5.
        Assert.Contains("95600;;5.000", sansEntretoises);
        Absente(sansEntretoises, "95765;");
        Absente(sansEntretoises, "95766;");
    }

    /// <summary>Parts of the palisades and of the frontons, each with a line of its own.</summary>
    static decompteAccessoires PalissadesEtFrontons()
    {
        decompteAccessoires decompte = Program.CreeDecompte();
        Global.hauteurPareBallonDefaut0 = 2;
        Global.bButBresilienDroite = true;
        Global.largeurButBresilienDroite = 150;
        Program.Poteau(decompte.palissadeHaut, 0, 0, 2);
        Program.Poteau(decompte.palissadeHaut, 0, 8, 2).bPareBallon = true;
        Program.Cadre(decompte.palissadeHaut, 0, 2, 1);
        Program.Accessoire(decompte.palissadeHaut, "Banc");
        Program.Cadre(decompte.frontonGauche, 2, 0, 2);
        Program.Accessoire(decompte.frontonGauche, "Poubelle");
        Program.Poteau(decompte.frontonDroite, 3, 0, 5).bBut = true;
        return decompte;
    }

    [Fact]
    public void Modes_buts_seuls_et_frontons_seuls()
    {
        decompteAccessoires decompte = PalissadesEtFrontons();
        Global.bAfficheButsSeuls = true;

        string[] butsSeuls = Compte(decompte);

        Assert.Contains("95740;GP;8.000", butsSeuls);
        Assert.Contains("95742;GP;1.000", butsSeuls);
        Assert.Contains("95721;GP;3.000", butsSeuls);
        Assert.Contains("95724;GP;1.000", butsSeuls);
        Assert.Contains("95631;GP;1.000", butsSeuls);
        Absente(butsSeuls, "95640;");
        Assert.Contains("F.3641.01;;2.000", butsSeuls);
        Absente(butsSeuls, "9560");

        decompte = PalissadesEtFrontons();
        Global.bAfficheFrontonsSeuls = true;

        string[] frontonsSeuls = Compte(decompte);

        // Against the goals-only count, 95740 rises from 8 to 9, 95742 goes away, and the two
        // accessories trade places: the fronton's bin is kept and the palisade's bench is dropped.
        Assert.Contains("95740;GP;9.000", frontonsSeuls);
        Absente(frontonsSeuls, "95742;");
        // The goal post's lines, 95721 at 3 and 95724 at 1, are the same in both modes.
        Assert.Contains("95721;GP;3.000", frontonsSeuls);
        Assert.Contains("95724;GP;1.000", frontonsSeuls);
        Assert.Contains("95640;GP;1.000", frontonsSeuls);
        Absente(frontonsSeuls, "95631;");
        Absente(frontonsSeuls, "F.3641.01;");
        Absente(frontonsSeuls, "9560");
    }

    [Fact]
    public void Compter_deux_fois_ecrit_le_meme_fichier()
    {
        decompteAccessoires decompte = PalissadesEtFrontons();

        string[] premier = Compte(decompte);

        // The second call overwrites devis_1.txt; equal lines show that a count changes nothing
        // that a later count reads.
        Assert.Equal(premier, Compte(decompte));
    }
}
