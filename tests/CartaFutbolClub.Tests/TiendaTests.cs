/*
 * Tests the store scene in two ways. TiendaTests runs scripted sessions through Jugar.Sesion,
 * passing clicks, keys, waits and show commands separated by semicolons. It then checks the screen
 * printed by each show, picked by index with Jugar.Pantalla, along with log lines; with no paying
 * purchase set up, a purchase goes unpaid. TiendaEnProcesoTests loads the scenes inside the test
 * process instead, so SoomlaStore.PayNextPurchase can make the next purchase pay and the
 * StoreManager fields can be read directly.
 */
using System;
using System.IO;
using System.Linq;
using Soomla.Store;
using UnityEngine;
using Xunit;

// La tienda: los packs, sus cartas y su precio, comprar (la facturacion no cobra), restaurar y volver.
public class TiendaTests
{
    [Fact]
    public void LaTiendaListaLosPacksYEligeElPrimeroSinComprar()
    {
        string pantalla = Jugar.Pantalla(Jugar.Sesion(Jugar.NuevasPrefs(), "click Tienda;show"), 0);
        // Sixteen pack titles are listed. With nothing bought, the detail panel opens on
        // Especiales Velritia at 0.99.
        Assert.Equal(16, pantalla.Split('\n').Count(l => System.Text.RegularExpressions.Regex.IsMatch(l, @"Packs/Contenido/\d+/Title \[")));
        Assert.Contains("Packs/Contenido/1/Title [Árbitro Riguroso I]", pantalla);
        Assert.Contains("Detalle/Nombre \"Especiales Velritia\"", pantalla);
        Assert.Contains("Detalle/Comprar/Precio \"0.99\"", pantalla);
        Assert.Contains("Cartas/Contenido/CANITO/Name \"Caño\"", pantalla);
    }

    [Fact]
    public void OtroPackMuestraSusCartasYUnaCartaSuExplicacion()
    {
        string salida = Jugar.Sesion(Jugar.NuevasPrefs(), "click Tienda;click 1;show;click CARTA_ROJA;show");
        string pack = Jugar.Pantalla(salida, 0);
        Assert.Contains("Detalle/Nombre \"Árbitro Riguroso I\"", pack);
        Assert.Contains("Detalle/Descripcion \"Las tarjetas y el foul.\"", pack);
        Assert.Contains("Detalle/Bandera [bandera_purpura]", pack);
        Assert.Equal(3, pack.Split('\n').Count(l => System.Text.RegularExpressions.Regex.IsMatch(l, @"Cartas/Contenido/\w+/Name ")));
        string carta = Jugar.Pantalla(salida, 1);
        Assert.Contains("DescripcionCarta/Texto \"" + Jugar.Texto("CardExplication_Roja") + "\"", carta);
        Assert.Contains("ImagenCarta [carta_CARTA_ROJA]", carta);
    }

    [Fact]
    public void ComprarQuedaSinCobrarYSePuedeReintentar()
    {
        // The first click shows Procesando..., and after 1.5 seconds the unpaid purchase turns the
        // price into a retry message. The second click repeats this, so the billing log line
        // appears twice and no congratulations appear.
        string salida = Jugar.Sesion(Jugar.NuevasPrefs(), "click Tienda;click Comprar;show;wait 1.5;show;click Comprar;wait 1.5;show");
        Assert.Contains("Comprar/Precio \"Procesando...\"", Jugar.Pantalla(salida, 0));
        Assert.Contains("Comprar/Precio \"Error, reintentar!\"", Jugar.Pantalla(salida, 1));
        Assert.DoesNotContain("Oscuro", Jugar.Pantalla(salida, 1));
        Assert.Equal(2, salida.Split("Soomla: billing did not take payment for ruibal").Length - 1);
        Assert.DoesNotContain("Felicitaciones", salida);
    }

    [Fact]
    public void RestaurarPideConfirmarNoRestauraNadaYRecarga()
    {
        // Aceptar starts the restore, and after 7.5 seconds the failure text is shown. The Store
        // screen is reported to analytics twice, once on opening and once on the reload.
        string salida = Jugar.Sesion(Jugar.NuevasPrefs(), "click Tienda;click Restaurar;show;click Aceptar;wait 7.5;show;wait 3");
        Assert.Contains("PopUpRestaurar/Pregunta \"¿Querés restaurar tus compras?\"", Jugar.Pantalla(salida, 0));
        Assert.Contains("Restaurado/Texto \"No se pudieron restaurar las compras\"", Jugar.Pantalla(salida, 1));
        Assert.Equal(2, salida.Split("GoogleAnalytics: screen Store").Length - 1);
    }

    [Fact]
    public void VolverOEscapeRegresanALaEscenaDeOrigen()
    {
        // Both the Volver button and the Escape key return to MenuInicio, where the session opened
        // the store.
        Assert.Contains("[MenuInicio]", Jugar.Pantalla(Jugar.Sesion(Jugar.NuevasPrefs(), "click Tienda;click Volver;show"), 0));
        Assert.Contains("[MenuInicio]", Jugar.Pantalla(Jugar.Sesion(Jugar.NuevasPrefs(), "click Tienda;key Escape;show"), 0));
    }
}

// La tienda dentro de este proceso, donde el test puede hacer que la facturacion cobre.
[Collection("Motor")]
public class TiendaEnProcesoTests
{
    /// <summary>
    /// Scenes are registered only once per process. MenuInicio is loaded first, then the card that
    /// opens the store and the scene to return to are stored before Store is loaded. Ten frames run
    /// before the StoreManager is looked up.
    /// </summary>
    static StoreManager AbrirTienda(string carta)
    {
        PlayerPrefs.Folder = Jugar.NuevasPrefs();
        if (Engine.Scenes.Count == 0) Scenes.Register();
        Engine.LoadNow("MenuInicio", false);
        Engine.Frame();
        PlayerPrefs.SetString("CardSelectedForStore", carta);
        PlayerPrefs.SetString("SceneBeforeStore", "MenuInicio");
        Engine.LoadNow("Store", false);
        for (int i = 0; i < 10; i++) Engine.Frame();
        return UnityEngine.Object.FindObjectOfType<StoreManager>();
    }

    /// <summary>
    /// A tap: point at the named object, press for one frame, then release on the next.
    /// </summary>
    static void Tocar(string nombre)
    {
        UnityEngine.Input.PointAt(GameObject.Find(nombre));
        UnityEngine.Input.SetFinger(true);
        Engine.Frame();
        UnityEngine.Input.SetFinger(false);
        Engine.Frame();
    }

    [Fact]
    public void AbiertaPorUnaCartaEligeElPackQueLaTrae()
    {
        StoreManager tienda = AbrirTienda("Bombazo");
        // Opening from the Bombazo card selects the pack that contains it, Goleador Legendario.
        Assert.Equal("Goleador Legendario", tienda.detailsNameText.text);
    }

    [Fact]
    public void CuandoLaFacturacionCobraElPackQuedaComprado()
    {
        StoreManager tienda = AbrirTienda("Bombazo");
        // Only the next billing call pays. After the tap, 45 frames run before the pack is checked
        // as bought, the congratulations panel is checked for three cards, a business event with
        // 99 is checked as sent, and the buy button is checked as hidden.
        SoomlaStore.PayNextPurchase();
        Tocar("Comprar");
        for (int i = 0; i < 45; i++) Engine.Frame();
        Assert.Contains(Packs.GOLEADOR_LEGENDARIO, StoreHandler.Instance.getPurchasedPacks());
        Assert.Equal("Goleador Legendario", tienda.boughtPackName.text);
        Assert.True(tienda.congratulationsBackground.activeSelf);
        Assert.Equal(3, tienda.boughtCardsPanel.transform.childCount);
        Assert.Contains(GameAnalyticsSDK.GameAnalytics.Sent, e => e.StartsWith("business ") && e.Contains(" 99 "));
        Assert.False(tienda.buyButton.gameObject.activeSelf);
    }
}
