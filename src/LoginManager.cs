using System;
using UnityEngine;

// Ingreso del usuario por el servicio de cuentas (jds) y su suscripcion.
public class LoginManager {

	public static SignInService jds;
	public static bool initDone;
	public static bool tryingLogin;
	public static Texture2D userIcon;
	public static string userImgURL = string.Empty;
	public static Action OnUserChange;

	private static SignInUser _user;
	public static SignInUser user {
		get { return _user; }
		set {
			_user = value;
			if(OnUserChange != null){
				OnUserChange();
			}
		}
	}

	public static void Init(){
		jds = new SignInService();
		initDone = true;
	}

	//Retoma la sesion que haya quedado en el dispositivo
	public static void TryLogIn(){
		tryingLogin = true;
		jds.Resume((u) => {
			tryingLogin = false;
			if(u != null){
				user = u;
			}
		});
	}

	//Ingreso pedido por el usuario desde el cartel de registro
	public static void LogIn(Action<bool> terminado){
		tryingLogin = true;
		jds.LogIn((u, e) => {
			tryingLogin = false;
			if(e != null){
				Debug.LogError("LogIn: " + e.Message);
			}else{
				user = u;
			}
			terminado(u != null);
		});
	}
}
