using System;
using UnityEngine;

// Cartel de registro: "Registrarse" crea la cuenta por el servicio de cuentas y quedan adentro; popUpGen avisa que se
// registro hasta que lo cierran con "Ok". "Cerrar" cierra el cartel sin registrarse.
public class PopUpRegistro : MonoBehaviour {

	public Action OnRegister;
	public GameObject popUpGen;
	public uiButtonSliced registrarse;
	public uiButton cerrar;
	public uiButton ok;

	void Awake(){
		registrarse.buttonScript.uiItem.OnClick += () => {
			LoginManager.LogIn((ingreso) => {
				if(ingreso){
					if(OnRegister != null){
						OnRegister();
					}
					popUpGen.SetActive(true);
				}
			});
		};
		cerrar.buttonScript.uiItem.OnClick += () => {
			gameObject.SetActive(false);
		};
		ok.buttonScript.uiItem.OnClick += () => {
			popUpGen.SetActive(false);
			gameObject.SetActive(false);
		};
	}
}
