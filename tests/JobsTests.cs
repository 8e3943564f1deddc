/*
 * Checks the quote flow end to end through the Program helpers. Demarre must create the quotes
 * folder under the temporary HOME. demandeDevis must show the alert container and open a panel
 * chosen by bAdmin. DecomptePalissades must either write devis_<number>.txt and show the created
 * panel or, with no number typed, write nothing and ask for the number again in red. Each test
 * builds a fresh decompteAccessoires with Program.CreeDecompte before it sets any Global flag.
 */
using System.IO;
using Xunit;

public class JobsTests : DossierPersonnel
{
    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void Start_cree_le_dossier_des_devis(bool admin)
    {
        decompteAccessoires decompte = Program.CreeDecompte();
        Global.bAdmin = admin;

        Program.Demarre(decompte);

        Assert.True(Directory.Exists(dossierDevis));
    }

    [Theory]
    [InlineData(true, "panelNumDevis")]
    [InlineData(false, "panelAlerte")]
    public void demandeDevis_ouvre_le_panel_du_profil(bool admin, string panel)
    {
        decompteAccessoires decompte = Program.CreeDecompte();
        Global.bAdmin = admin;
        // Starting red lets the last assertion tell the admin path, which raises the green
        // component to 1, from the other path, which leaves it at 0.
        decompte.textNumDevis.color = new UnityEngine.Color(1, 0, 0);

        decompte.demandeDevis();

        Assert.Equal(panel, Program.PanelsOuverts(decompte));
        Assert.Equal(1, decompte.ContainerAlerte.alpha);
        Assert.True(decompte.ContainerAlerte.interactable && decompte.ContainerAlerte.blocksRaycasts);
        Assert.Equal(admin ? 1 : 0, decompte.textNumDevis.color.g);
    }

    [Fact]
    public void DecomptePalissades_ecrit_le_devis_et_montre_le_panel_cree()
    {
        decompteAccessoires decompte = Program.CreeDecompte();
        Global.hauteurCadresDefaut0 = 1;
        Global.hauteurPareBallonDefaut0 = 2;
        Global.bEntretoiseVisible = true;
        Program.Poteau(decompte.palissadeHaut, 0, 0, 2).bPareBallon = true;
        Program.Poteau(decompte.palissadeHaut, 0, 8, 2).bPareBallon = true;
        Program.Cadre(decompte.palissadeHaut, 0, 2, 1);

        // Two 2 m parapet posts at indices 0 and 8 with one frame between them; the whole expected
        // file fixes both the codes and their order, so a change in the order of writing fails
        // here.
        string[] lignes = Compte(decompte);

        Assert.Equal(new[] {
            "95500;SC;1.000",
            "95721;GP;6.000",
            "95726;GP;2.000",
            "95601;;3.000",
            "95766;GP;1.000",
            "95740;GP;8.000",
            "95741;GP;8.000",
            "95742;GP;1.000",
            "95536M;GP;2.000",
            "95693;;1.000",
            "95981;;1.000",
            "00114;;1.000" }, lignes);
        Assert.Equal(Path.Combine(dossierDevis, "devis_1.txt"), Path.GetFullPath(Program.CheminDevis(decompte)));
        Assert.Equal("panelDEVISCREE", Program.PanelsOuverts(decompte));
        Assert.Equal(1, decompte.ContainerAlerte.alpha);
    }

    [Fact]
    public void DecomptePalissades_sans_numero_redemande_le_numero()
    {
        decompteAccessoires decompte = Program.CreeDecompte();
        Program.Demarre(decompte);

        decompte.DecomptePalissades();

        // No number was typed, so the folder that Demarre created stays empty.
        Assert.Empty(Directory.GetFileSystemEntries(dossierDevis));
        Assert.Equal("panelNumDevis", Program.PanelsOuverts(decompte));
        Assert.Equal(new[] { 1f, 0f, 0f }, new[] { decompte.textNumDevis.color.r, decompte.textNumDevis.color.g, decompte.textNumDevis.color.b });
    }
}
