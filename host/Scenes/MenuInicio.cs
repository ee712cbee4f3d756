// The MenuInicio scene: the kept objects (OnlineOffline with analytics, the deck holder tagged
// DontDestroy), the menu buttons wired to InputMenu as the inspector wired them, the sound buttons,
// the login bar and the sign-in pop-up.
using UnityEngine;
using static Build;

public static partial class Scenes
{
    static void MenuInicio()
    {
        Camera cam = Camera("Main Camera", null, true);
        cam.gameObject.AddComponent<tk2dCamera>();

        // GoogleAnalyticsV3 and OnlineOffline share the one OnlineOffline object.
        GameObject kept = Obj("OnlineOffline");
        kept.AddComponent<GoogleAnalyticsV3>();
        kept.AddComponent<OnlineOffline>();

        // The third argument puts the "DontDestroy" tag on the deck holder, which carries both
        // DontDestroy and the player's deck (MazoCartasPlayer).
        GameObject deck = Obj("DontDestroy", null, "DontDestroy");
        deck.AddComponent<DontDestroy>();
        deck.AddComponent<MazoCartasPlayer>();

        GameObject bar = Obj("LoginBar");
        LoginBar login = bar.AddComponent<LoginBar>();
        login.bandera = Sprite<tk2dSlicedSprite>("Bandera", bar, "bandera_login");
        login.offlineSprite = Sprite<tk2dSprite>("Offline", bar, "offline");
        login.bot = Button<uiButtonSliced>("LogInOut", bar, null);
        login.img = Obj("Foto", bar);
        // The photo slot's MeshRenderer starts disabled, so no photo shows until something turns
        // it on.
        login.img.AddComponent<MeshRenderer>().enabled = false;
        login.nameText = Text("Nombre", bar);
        login.vipSprite = Sprite<tk2dSprite>("Vip", bar, "vip");

        GameObject menu = Obj("InputMenu");
        InputMenu input = menu.AddComponent<InputMenu>();
        // The member is picked by the string "cam", so the string must keep matching InputMenu's
        // member name.
        Set(input, "cam", cam.GetComponent<tk2dCamera>());
        // Each button names its target object (menu) and a handler string, and each string must
        // match a method on InputMenu. The array order is Historia, Online, Tutorial, Tienda.
        input.uiButtons = new uiButtonSliced[] {
            Button<uiButtonSliced>("Historia", menu, "ButtonTitle_Historia", menu, "Mhx2Button_OnClick"),
            Button<uiButtonSliced>("Online", menu, "ButtonTitle_Online", menu, "Onx2Button_OnClick"),
            Button<uiButtonSliced>("Tutorial", menu, "ButtonTitle_Tutorial", menu, "TutoButton_OnClick"),
            Button<uiButtonSliced>("Tienda", menu, "ButtonTitle_Tienda", menu, "StoreButton_OnClick"),
        };
        input.buttonSoundOn = Button<uiButton>("SoundButtonOn", menu, null, menu, "SoundButtonON_OnClick").gameObject;
        input.buttonSoundOff = Button<uiButton>("SoundButtonOff", menu, null, menu, "SoundButtonOFF_OnClick").gameObject;
        // Only the "on" sound button is active at start, so one button of the pair shows.
        input.buttonSoundOff.SetActive(false);

        input.loginBar = login;

        // The sign-in pop-up and its inner PopUpGen are both built with false for the last
        // argument, as the level pop-up in ModoHistoria is.
        GameObject popUp = Obj("PopUpRegistro", null, null, false);
        PopUpRegistro registro = popUp.AddComponent<PopUpRegistro>();
        LangText("Titulo", popUp, "TextosLogIn_Registro");
        registro.registrarse = Button<uiButtonSliced>("Registrarse", popUp, "TextosLogIn_Registrarse");
        registro.cerrar = Button<uiButton>("Cerrar", popUp, "Cancelar");
        registro.popUpGen = Obj("PopUpGen", popUp, null, false);
        LangText("Registrado", registro.popUpGen, "TextosLogIn_Registrado");
        registro.ok = Button<uiButton>("Ok", registro.popUpGen, "Aceptar");
        input.popUpReg = registro;
    }
}
