/*
 * Checks the start menu end to end, by running the host with a command script and reading its
 * screens and saved prefs. Most tests start from empty prefs, so the tutorial counts as not done.
 * Where prefs are read back, they are read after the session ends, so they hold what the host
 * saved during that run. The last test runs a copied host folder with one text key removed. The
 * build output stays untouched.
 */
using System.IO;
using Xunit;

// El menu de inicio, como lo usa una persona desde el programa.
public class MenuTests
{
    [Fact]
    public void ElMenuAbreConLosTextosDeSusBotones()
    {
        // A `wait` with no number and one with a non-numeric argument each make the host print
        // `wait SECONDS`. The split count minus one must be exactly 2.
        string salida = Jugar.Sesion(Jugar.NuevasPrefs(), "wait;wait dos;show");
        Assert.Equal(2, salida.Split("\nwait SECONDS\n").Length - 1);
        string pantalla = Jugar.Pantalla(salida, 0);
        Assert.Contains("[MenuInicio]", pantalla);
        foreach (string texto in new[] { "\"Modo Historia\"", "\"Online\"", "\"Tutorial\"", "\"Tienda\"" }) Assert.Contains(texto, pantalla);
    }

    [Fact]
    public void TutorialLlevaAlPartidoYVuelveAlMenu()
    {
        string prefs = Jugar.NuevasPrefs();
        // The tutorial opens the main game scene and saves the menu as the scene to return to.
        Assert.Contains("[" + MenuOnOffline.MainGameSceneName + "]", Jugar.Pantalla(Jugar.Sesion(prefs, "click Tutorial;show"), 0));
        Assert.Equal("s:MenuInicio", Jugar.Prefs(prefs)["TutoNextScene"]);
    }

    [Fact]
    public void HistoriaPasaPrimeroPorElTutorial()
    {
        string prefs = Jugar.NuevasPrefs();
        // Without the tutorial done, Historia also opens the game scene first and saves
        // ModoHistoria as the next scene. With fresh prefs and the tutorial done, it goes straight
        // to ModoHistoria.
        Assert.Contains("[" + MenuOnOffline.MainGameSceneName + "]", Jugar.Pantalla(Jugar.Sesion(prefs, "click Historia;show"), 0));
        Assert.Equal("s:ModoHistoria", Jugar.Prefs(prefs)["TutoNextScene"]);
        Assert.Contains("[ModoHistoria]", Jugar.Pantalla(Jugar.Sesion(Jugar.NuevasPrefs(true), "click Historia;show"), 0));
    }

    [Fact]
    public void OnlinePideRegistrarseYSinInternetNoHaceNada()
    {
        // `--profile Ana` runs the session under that profile. The registration pop-up is screen
        // 0, before Registrarse and Ok are clicked.
        string salida = Jugar.Sesion(Jugar.NuevasPrefs(true), "click Online;show;click Registrarse;click Ok;show", "--profile Ana");
        Assert.Contains("PopUpRegistro/Registrarse", Jugar.Pantalla(salida, 0));
        Assert.Contains("GoogleAnalytics: screen Vestuario (Online)", salida);
        // With the connectivity check pointed at a local URL, Online shows no pop-up and the start
        // menu stays.
        string sinRed = Jugar.Sesion(Jugar.NuevasPrefs(true), "click Online;show", "--profile Ana --check-url http://127.0.0.1:9/");
        Assert.DoesNotContain("PopUpRegistro", Jugar.Pantalla(sinRed, 0));
        Assert.Contains("[MenuInicio]", Jugar.Pantalla(sinRed, 0));
    }

    [Fact]
    public void TiendaGuardaLaEscenaDeLaQueSeViene()
    {
        string prefs = Jugar.NuevasPrefs();
        Assert.Contains("[Store]", Jugar.Pantalla(Jugar.Sesion(prefs, "click Tienda;show"), 0));
        // The stored value carries the same `s:` prefix as the other string prefs checked here.
        Assert.Equal("s:MenuInicio", Jugar.Prefs(prefs)["SceneBeforeStore"]);
    }

    [Fact]
    public void ElSonidoSeApagaYQuedaGuardado()
    {
        string prefs = Jugar.NuevasPrefs();
        // Clicking the on button swaps it for the off button. The next session, with a bare
        // `show`, checks that the muted flag was saved as `i:1`. Clicking on and then off in a
        // third session saves `i:0`.
        string pantalla = Jugar.Pantalla(Jugar.Sesion(prefs, "click SoundButtonOn;show"), 0);
        Assert.Contains("SoundButtonOff", pantalla);
        Assert.DoesNotContain("SoundButtonOn", pantalla);
        Jugar.Sesion(prefs, "show");
        Assert.Equal("i:1", Jugar.Prefs(prefs)["SoundAndMusicIsMuted"]);
        Jugar.Sesion(prefs, "click SoundButtonOn;click SoundButtonOff");
        Assert.Equal("i:0", Jugar.Prefs(prefs)["SoundAndMusicIsMuted"]);
    }

    [Fact]
    public void LaBarraMuestraAlUsuarioYSaleDeLaCuenta()
    {
        string prefs = Jugar.NuevasPrefs(true);
        // Three screens: right after registering, after going to Opciones and back twice, and
        // after LogInOut. The `wait 3` gives the sign-in time to finish before leaving.
        string salida = Jugar.Sesion(prefs, "click Online;click Registrarse;show;focus;click Ok;wait 3;click Opciones;click Volver;click Volver;show;click LogInOut;show", "--profile Ana");
        string adentro = Jugar.Pantalla(salida, 0);
        Assert.Contains("LoginBar/Nombre \"Ana\"", adentro);
        Assert.Contains("\"Salir de la cuenta\"", adentro);
        Assert.Contains("SignIn: is ana@localhost subscribed? no", salida);
        Assert.Contains("LoginBar/Nombre \"Ana\"", Jugar.Pantalla(salida, 1));
        string afuera = Jugar.Pantalla(salida, 2);
        Assert.DoesNotContain("\"Ana\"", afuera);
        Assert.Contains("\"Ingresar\"", afuera);
        // After logging out, the saved prefs must hold no `Suscribed` key.
        Assert.False(Jugar.Prefs(prefs).ContainsKey("Suscribed"));
    }

    [Fact]
    public void LaAnaliticaRecibeLaPantallaYElEvento()
    {
        // No `show` is needed: both analytics lines are written to the output in the first tenth
        // of a second.
        string salida = Jugar.Sesion(Jugar.NuevasPrefs(), "wait 0.1");
        Assert.Contains("GoogleAnalytics: screen MenuInicio", salida);
        Assert.Contains("GameAnalytics: design MenuInicio", salida);
    }

    [Fact]
    public void UnTextoQueFaltaSeAvisaYLaPantallaAbre()
    {
        // The whole host folder is copied to a new temp folder, so the shared build output is
        // never changed.
        string copia = Path.Combine(Path.GetTempPath(), "cfc-host-" + System.Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(copia);
        foreach (string f in Directory.GetFiles(Jugar.CarpetaHost, "*", SearchOption.AllDirectories))
        {
            string destino = Path.Combine(copia, Path.GetRelativePath(Jugar.CarpetaHost, f));
            Directory.CreateDirectory(Path.GetDirectoryName(destino));
            File.Copy(f, destino);
        }
        string lang = Path.Combine(copia, "Resources", "Lang", "lang.json");
        // Renaming the key in the copy makes `ButtonTitle_Tienda` missing. The host must report it
        // and still draw the other texts.
        File.WriteAllText(lang, File.ReadAllText(lang).Replace("\"ButtonTitle_Tienda\"", "\"Otra\""));
        string salida = Jugar.Sesion(Jugar.NuevasPrefs(), "show", "", copia);
        Assert.Contains("Text missing ButtonTitle_Tienda", salida);
        Assert.Contains("\"Modo Historia\"", Jugar.Pantalla(salida, 0));
    }
}
