// The Store scene: StoreHandler (Soomla with CfcStoreAssets) and StoreManager with its packs, the pack
// and card prefabs, the images (blank placeholders named after what they show), the flags and the
// buttons wired as the inspector wired them.
using System;
using UnityEngine;
using UnityEngine.UI;
using static Build;

public static partial class Scenes
{
    static readonly string[] TitulosPacks = { "Especiales Velritia", "Árbitro Riguroso I", "Árbitro Riguroso II", "Jogo Bonito I", "Jogo Bonito II", "Jogo Bonito III",
        "Juego Táctico I", "Juego Táctico II", "Arquero Maravilla", "Defensor Aguerrido", "Goleador Legendario", "Las Invencibles", "Las Amateurs", "Las Profesionales", "Anti Fouleros", "Juego Aéreo" };

    /// <summary>
    /// The sprite carries only a name.
    /// </summary>
    static Sprite Arte(string name) { return new Sprite { name = name }; }

    /// <summary>
    /// The active flag passes straight to UI. The Image is added whether or not the panel starts
    /// active.
    /// </summary>
    static GameObject Panel(string name, GameObject parent, bool active = true)
    {
        GameObject g = UI(name, parent, active);
        g.AddComponent<Image>();
        return g;
    }

    static void Store()
    {
        Camera("Main Camera", null, true);
        Obj("StoreHandler").AddComponent<StoreHandler>();

        GameObject canvas = UI("Store", null);
        StoreManager sm = canvas.AddComponent<StoreManager>();
        sm.NumbersSprites = new[] { Arte("numero_1"), Arte("numero_2"), Arte("numero_3") };
        string[] packs = Enum.GetNames(typeof(Packs));
        sm.packs = new StoreManager.PackData[packs.Length];
        Sprite[] titulos = new Sprite[packs.Length];
        for (int i = 0; i < packs.Length; i++)
        {
            // A pack name ending in "_III" gets 3, "_II" gets 2 and "_I" gets 1. A name with none
            // of these endings gets 0.
            int numero = packs[i].EndsWith("_III") ? 3 : packs[i].EndsWith("_II") ? 2 : packs[i].EndsWith("_I") ? 1 : 0;
            // Each pack's images are named from its enum name, with a "pack_" prefix for the main
            // image and "detalle_" for the cut image.
            sm.packs[i] = new StoreManager.PackData { MainImage = Arte("pack_" + packs[i]), CutImage = Arte("detalle_" + packs[i]), PackNumber = numero };
            titulos[i] = Arte(TitulosPacks[i]);
        }
        // Spanish is the only language entry. It holds the per-pack titles built in the loop.
        sm.LanguageSpecificImage = new[] { new StoreManager.LanguageSpecificImages { Language = "Spanish", Images = titulos } };
        // Each CartasEspeciales name gets an image with a "carta_" prefix, in enum order.
        sm.cardsImages = Array.ConvertAll(Enum.GetNames(typeof(CartasEspeciales)), c => Arte("carta_" + c));
        sm.flagsImages = Array.ConvertAll(new[] { "celeste", "naranja", "purpura", "violeta", "turquesa", "dorado" }, c => Arte("bandera_" + c));

        // The lambda builds the pack and card prefabs with no parent and stores them on sm through
        // the closure.
        Engine.BuildAsset(() =>
        {
            GameObject pack = Panel("Pack", null);
            pack.AddComponent<Button>();
            Panel("Title", pack);
            Panel("Number", pack);
            Panel("CheckedBackground", pack);
            Panel("Checked", pack);
            sm.packPrefab = pack;
            GameObject card = Panel("Carta", null);
            card.AddComponent<Button>();
            UIText("Name", card);
            sm.cardPrefab = card;
        });

        sm.packsScroller = UI("Packs", canvas).AddComponent<ScrollableList>();
        sm.packsScroller.content = UI("Contenido", sm.packsScroller.gameObject).transform;
        // The detail panel starts inactive. Its image, flag, texts, card list and buy button are
        // children of it, so they hide and show with it.
        sm.detailsBackground = Panel("Detalle", canvas, false);
        sm.detailsImage = Panel("Imagen", sm.detailsBackground).GetComponent<Image>();
        sm.detailsNameBackground = Panel("Bandera", sm.detailsBackground).GetComponent<Image>();
        sm.detailsNameText = UIText("Nombre", sm.detailsBackground);
        sm.detailsDescriptionText = UIText("Descripcion", sm.detailsBackground);
        sm.cardsScroller = UI("Cartas", sm.detailsBackground).AddComponent<ScrollableList>();
        sm.cardsScroller.content = UI("Contenido", sm.cardsScroller.gameObject).transform;
        sm.buyButton = UIButton("Comprar", sm.detailsBackground);
        sm.priceText = UIText("Precio", sm.buyButton.gameObject);

        // The dark background starts active and carries a Button.
        sm.darkBackground = Panel("Oscuro", canvas);
        sm.darkBackground.AddComponent<Button>();
        // The bought-cards, bought-pack, congratulations and card-detail panels all start
        // inactive.
        sm.boughtCardsPanel = UI("CartasCompradas", canvas, false);
        sm.boughtPackBackground = Panel("FondoPackComprado", canvas, false);
        sm.boughtPackName = UIText("PackComprado", sm.boughtPackBackground);
        sm.BoughtPack_text = UIText("HasComprado", sm.boughtPackBackground);
        sm.congratulationsBackground = Panel("Felicitaciones", canvas, false);
        sm.Congratulations_text = UIText("Texto", sm.congratulationsBackground);
        sm.cardDetailDescriptionBackground = Panel("DescripcionCarta", canvas, false);
        sm.cardDetailDescriptionText = UIText("Texto", sm.cardDetailDescriptionBackground);
        sm.cardDetailNameBackground = Panel("NombreCarta", canvas, false);
        sm.cardDetailNameText = UIText("Texto", sm.cardDetailNameBackground);
        sm.cardDetailImage = Panel("ImagenCarta", canvas, false).GetComponent<Image>();
        sm.cardDetailNameInCardText = UIText("Nombre", sm.cardDetailImage.gameObject);

        // Each button's label text is a child of that button.
        sm.BackButton = UIButton("Volver", canvas);
        sm.BackText = UIText("Texto", sm.BackButton.gameObject);
        sm.RestaurarCompras = UIButton("Restaurar", canvas);
        sm.Restaurar_text = UIText("Texto", sm.RestaurarCompras.gameObject);
        // The restore pop-up starts inactive and holds its own Aceptar and Cancelar buttons.
        sm.PopUpRestaurar = Panel("PopUpRestaurar", canvas, false);
        sm.DeseaRestaurar_text = UIText("Pregunta", sm.PopUpRestaurar);
        sm.AceptarRestaurar = UIButton("Aceptar", sm.PopUpRestaurar);
        sm.Aceptar_text = UIText("Texto", sm.AceptarRestaurar.gameObject);
        sm.CancelarRestaurar = UIButton("Cancelar", sm.PopUpRestaurar);
        sm.Cancelar_text = UIText("Texto", sm.CancelarRestaurar.gameObject);
        sm.CantrefreshImage = Panel("Restaurado", canvas, false);
        sm.Restaurado_texto = UIText("Texto", sm.CantrefreshImage);
    }
}
