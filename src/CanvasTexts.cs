/*
 * Sets four UI Text labels once, at Start, to strings looked up by key through WidowLang.GetText.
 */
using UnityEngine;
using UnityEngine.UI;

public class CanvasTexts : MonoBehaviour {

    public Text Aceptar_text;
    public Text Cancelar_text;
    public Text CargandroRA_text;
    public Text Salir_Tuto_text;

    /// <summary>
    /// An unassigned field throws here and leaves the later labels unset.
    /// </summary>
    void Start () {
		Aceptar_text.text = WidowLang.GetText("Aceptar");
		Cancelar_text.text = WidowLang.GetText("Cancelar");
		CargandroRA_text.text = WidowLang.GetText("Cargando_RA");
		Salir_Tuto_text.text = WidowLang.GetText("Tuto_Salir");
    }
}
