// The configurator's choices, set by the rest of the game and read when the quote is counted.
public static class Global
{
    /// <summary>
    /// Every field is static with no initialiser, so it starts at false, 0 or null and keeps the
    /// last value written until the process ends; a count reads whatever the previous caller left.
    /// </summary>
    public static bool bAdmin, bAfficheButsSeuls, bAfficheFrontonsSeuls, bAnglesDansPalissade;
    public static bool bButBresilienDroite, bButBresilienGauche;
    public static bool bButPanierBasketPrincipalDroite, bButPanierBasketPrincipalGauche;
    public static bool bEntretoiseVisible, bGrilleHauteButDroite, bGrilleHauteButGauche;
    public static bool bPanierBasketDroite, bPanierBasketGauche, bPanierBasketLateralDroite, bPanierBasketLateralGauche;
    public static bool bPlatine, bPoteauxGalva, bVolley;

    public static int angleType, typeGrille;
    public static int butDroiteRemplissageBas, butDroiteRemplissageHaut, butDroiteRemplissageCoteDroite, butDroiteRemplissageCoteGauche;
    public static int butGaucheRemplissageBas, butGaucheRemplissageHaut, butGaucheRemplissageCoteDroite, butGaucheRemplissageCoteGauche;
    /// <summary>
    /// These defaults are read when counting: setting hauteurCadresDefaut0 to 2 changes the net
    /// lines the tests expect.
    /// </summary>
    public static int hauteurCadresDefaut0, hauteurCadresDefaut1;
    public static int hauteurPareBallonDefaut0, hauteurPareBallonDefaut1, hauteurPareBallonDefaut2, hauteurPareBallonDefaut3;
    public static int largeurButBresilienDroite, largeurButBresilienGauche;

    /// <summary>
    /// These arrays stay null until the rest of the game fills them.
    /// </summary>
    public static string[] sCouleursTerrain, sCouleursRaquette, tabNomCouleur, sCouleursPlastique, sCouleursBois;
}
