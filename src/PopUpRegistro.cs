using System;
using UnityEngine;

// Cartel para ingresar con una cuenta: "Entrar" ingresa por el servicio de cuentas, "Cerrar" lo cierra.
public class PopUpRegistro : MonoBehaviour {

	public Action OnRegister;
	public GameObject popUpGen;
	public uiButtonSliced entrar;
	public uiButton cerrar;

	void Awake(){
		entrar.buttonScript.uiItem.OnClick += () => {
			popUpGen.SetActive(true);
			LoginManager.LogIn((ok) => {
				popUpGen.SetActive(false);
				if(ok){
					if(OnRegister != null){
						OnRegister();
					}
					gameObject.SetActive(false);
				}
			});
		};
		cerrar.buttonScript.uiItem.OnClick += () => {
			gameObject.SetActive(false);
		};
	}
}
