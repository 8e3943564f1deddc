using System;
using System.IO;
using Xunit;

// Global is static, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Points HOME at a temporary folder holding Documents for the time of one test.</summary>
public abstract class DossierPersonnel : IDisposable
{
    private readonly string ancienHome = Environment.GetEnvironmentVariable("HOME");
    protected readonly string home = Path.Combine(Path.GetTempPath(), "devis-tests-" + Guid.NewGuid().ToString("N"));
    protected string dossierDevis { get { return Path.Combine(home, "Documents", "ZalreVex-3D"); } }

    protected DossierPersonnel()
    {
        Directory.CreateDirectory(Path.Combine(home, "Documents"));
        Environment.SetEnvironmentVariable("HOME", home);
    }

    public void Dispose()
    {
        Environment.SetEnvironmentVariable("HOME", ancienHome);
        Directory.Delete(home, true);
    }

    /// <summary>Starts the scene, counts it under quote number 1 and returns the file's lines.</summary>
    protected static string[] Compte(decompteAccessoires decompte)
    {
        Program.Demarre(decompte);
        decompte.inputNumDevis.text = "1";
        decompte.DecomptePalissades();
        return File.ReadAllLines(Program.CheminDevis(decompte));
    }
}
