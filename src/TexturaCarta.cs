/*
 * Shows a single card face on this object's renderer by choosing a texture and then a tile within
 * it. Awake computes the UV offset of each face on a 5-column by 4-row grid, using steps of 0.2
 * and 0.25, and which faces it fills depends on the GameObject's tag. asignaTextura picks the
 * texture from the team and card type, and setTexturaForma then moves the main-texture offset to
 * the tile for the card's form. Both methods record the card type, and setTexturaForma also
 * records the chosen form for the Forma and Tipo properties. Awake has to run before
 * setTexturaForma, because any offset not yet set is (0,0) and shows the first tile.
 */
using UnityEngine;
using System.Collections.Generic;

public class TexturaCarta : MonoBehaviour
{
	/// <summary>
	/// Set only when the tag is "ResultadoScreen", and asignaTextura applies it only for that tag.
	/// A scale of (0.2, 0.25) shows one fifth of the texture's width and one quarter of its height,
	/// which is exactly one tile.
	/// </summary>
	Vector2 escala;

	/// <summary>
	/// On a "ResultadoScreen" object, Awake overwrites these three blue textures with loaded
	/// resources. The yellow ones below are never replaced.
	/// </summary>
	public Texture textNormAzul;
	public Texture textEspAzul1;
	public Texture textEspAzul2;

	public Texture textNormAmarillo;
	public Texture textEspAmarillo1;
	public Texture textEspAmarillo2;

	/// <summary>
	/// Width and height of one tile in UV units. A face in column c and row r gets the offset
	/// (offsetX * c, offsetY * r), so cañito at column 2, row 0 becomes (0.4, 0).
	/// </summary>
	float offsetX = 0.2f;
	float offsetY = 0.25f;
	/// <summary>
	/// Both values start empty and are overwritten on every call to setTexturaForma. asignaTextura
	/// also overwrites _tipoC.
	/// </summary>
	string forma = string.Empty, _tipoC = string.Empty;

	/// <summary>
	/// Some faces share a cell, for example dt and sombrerito at (0,0), or presion and paseAlto at
	/// (0, 0.25). The face that actually appears therefore depends on the texture asignaTextura has
	/// already put on the material.
	/// </summary>
	Vector2 atajaGde, interceptaGde, dobleGambetaGde, dobleBarridaGde, barridaGde, tiroGde, paseGde, dobleIntercepta, dobleInterceptaGde,
		gambetaGde, intercepta, barrida, ataja, pase, gambeta, tiro, comodin, tapada, dobleAtaca, dobleBarrida, dobleGambeta, dt, cañito,
		bombazo, arqAdelantado, arqAdelantadoA, presion, paseProf, offside, mano, foul, roja, superDef, simulador, siga, sombrerito, taquito,
		arqTiempo, fairPlay, amague, paseAlto, arqAdelantadoP, amarilla, autoPase, foulRapido, apilada, asPalos, preparada, defTiempista, cabezazo,
		sacaLinea, cambio, pisada, presionP, dejaPasar;

	public string Forma{ get { return forma; } }
	public string Tipo{ get { return _tipoC; } }

	void Awake ()
	{
		// Only the results screen needs its own tile scale and its own blue textures.
		// Resources.Load returns null when no resource has the name, and then that texture field
		// stays null.
		if (gameObject.tag == "ResultadoScreen") {
			escala = new Vector2 (offsetX, offsetY);
			string norm = "expNorm", esp1 = "expEsp1", esp2 = "expEsp2";
			norm += "Spanish";
			esp1 += "Spanish";
			esp2 += "Spanish";

			textNormAzul = Resources.Load(norm, typeof(Texture)) as Texture;
			textEspAzul1 = Resources.Load(esp1, typeof(Texture)) as Texture;
			textEspAzul2 = Resources.Load(esp2, typeof(Texture)) as Texture;
		}
		// Objects with any other tag skip all offset setup, so every offset stays (0,0).
		if (gameObject.tag == "Carta" || gameObject.tag == "CartaJugada" || gameObject.tag == "ResultadoScreen") {
			// The large ("Gde") offsets are filled only for "Carta". On "CartaJugada" and
			// "ResultadoScreen" they stay (0,0), so passing gde = true there shows the first tile.
			if(gameObject.tag == "Carta" ){
				tiroGde = new Vector2 (offsetX * 0, offsetY * 0);
				paseGde = new Vector2 (offsetX * 1, offsetY * 0);
				dobleIntercepta = new Vector2 (offsetX * 2, offsetY * 0);
				dobleInterceptaGde = new Vector2 (offsetX * 3, offsetY * 0);
				gambetaGde = new Vector2 (offsetX * 4, offsetY * 0);
				atajaGde = new Vector2 (offsetX * 0, offsetY * 1);
				interceptaGde = new Vector2 (offsetX * 1, offsetY * 1);
				dobleGambetaGde = new Vector2 (offsetX * 2, offsetY * 1);
				dobleBarridaGde = new Vector2 (offsetX * 3, offsetY * 1);
				barridaGde = new Vector2 (offsetX * 4, offsetY * 1);
			}else if(gameObject.tag == "CartaJugada") {
				// tapada is non-zero only on "CartaJugada". With other tags the "Tapada" case
				// shows tile (0,0).
				tapada = new Vector2 (offsetX * 0, offsetY * 3);
			}
			// These offsets are shared by all three tags and cover rows 2 and 3.
			intercepta = new Vector2 (offsetX * 0, offsetY * 2);
			gambeta = new Vector2 (offsetX * 1, offsetY * 2);
			dobleBarrida = new Vector2 (offsetX * 2, offsetY * 2);
			barrida = new Vector2 (offsetX * 3, offsetY * 2);
			ataja = new Vector2 (offsetX * 4, offsetY * 2);
			comodin = new Vector2 (offsetX * 1, offsetY * 3);
			dobleAtaca = new Vector2 (offsetX * 2, offsetY * 3);
			tiro = new Vector2 (offsetX * 3, offsetY * 3);
			pase = new Vector2 (offsetX * 4, offsetY * 3);

			// Row 1, column 0 through 4. Each pair of faces on this row shares a cell and is told
			// apart by the active texture.
			presion = new Vector2 (offsetX * 0, offsetY * 1);
			paseProf = new Vector2 (offsetX * 1, offsetY * 1);
			offside = new Vector2 (offsetX * 2, offsetY * 1);
			mano = new Vector2 (offsetX * 3, offsetY * 1);
			foul = new Vector2 (offsetX * 4, offsetY * 1);
			paseAlto = new Vector2 (offsetX * 0, offsetY * 1);
			arqAdelantadoP = new Vector2 (offsetX * 1, offsetY * 1);
			amarilla = new Vector2 (offsetX * 2, offsetY * 1);
			autoPase = new Vector2 (offsetX * 3, offsetY * 1);
			foulRapido = new Vector2 (offsetX * 4, offsetY * 1);
			roja = new Vector2 (offsetX * 1, offsetY * 2);
			superDef = new Vector2 (offsetX * 2, offsetY * 2);
			simulador = new Vector2 (offsetX * 3, offsetY * 2);
			siga = new Vector2 (offsetX * 4, offsetY * 2);
			apilada = new Vector2 (offsetX * 0, offsetY * 2);
			asPalos = new Vector2 (offsetX * 1, offsetY * 2);
			preparada = new Vector2 (offsetX * 2, offsetY * 2);
			defTiempista = new Vector2 (offsetX * 3, offsetY * 2);
			cabezazo = new Vector2 (offsetX * 4, offsetY * 2);
			sacaLinea = new Vector2 (offsetX * 0, offsetY * 3);
			cambio = new Vector2 (offsetX * 1, offsetY * 3);
			pisada = new Vector2 (offsetX * 2, offsetY * 3);
			presionP = new Vector2 (offsetX * 0, offsetY * 2);
			dejaPasar = new Vector2 (offsetX * 4, offsetY * 3);

			// Row 0, column 0 through 4, again in pairs that share a cell.
			dt = new Vector2 (offsetX * 0, offsetY * 0);
			arqAdelantadoA = new Vector2 (offsetX * 1, offsetY * 0);
			cañito = new Vector2 (offsetX * 2, offsetY * 0);
			bombazo = new Vector2 (offsetX * 3, offsetY * 0);
			arqAdelantado = new Vector2 (offsetX * 4, offsetY * 0);
			sombrerito = new Vector2 (offsetX * 0, offsetY * 0);
			taquito = new Vector2 (offsetX * 1, offsetY * 0);
			arqTiempo = new Vector2 (offsetX * 2, offsetY * 0);
			fairPlay = new Vector2 (offsetX * 3, offsetY * 0);
			amague = new Vector2 (offsetX * 4, offsetY * 0);
		}
	}


	/// <summary>
	/// Sets the texture, and setTexturaForma sets the tile within it. An equipo equal to
	/// EquipoAoB.EquipoA's name selects the blue textures. Any other value, null included, selects
	/// the yellow ones.
	/// </summary>
	public void asignaTextura(string tipoC, string equipo, int sabanaEspecial){
		_tipoC = tipoC;
		// The scale is written only when it differs from escala, so repeated calls leave the
		// material alone.
		if (gameObject.tag == "ResultadoScreen" &&
			    gameObject.GetComponent<Renderer> ().material.GetTextureScale ("_MainTex") != escala)
				gameObject.GetComponent<Renderer> ().material.SetTextureScale ("_MainTex", escala);
		if (equipo == EquipoAoB.EquipoA.ToString ()) {
			// The literal "isEspecial" is compared here, while setTexturaForma compares against
			// TipoCarta names.
			if (tipoC == "isEspecial") {
				// Only the value 1 selects the first special texture. Any other number, 0 or 2 for
				// example, selects the second.
				if (sabanaEspecial == 1)
					gameObject.GetComponent<Renderer> ().material.SetTexture ("_MainTex", textEspAzul1);
				else
					gameObject.GetComponent<Renderer> ().material.SetTexture ("_MainTex", textEspAzul2);
			} else {
				gameObject.GetComponent<Renderer> ().material.SetTexture ("_MainTex", textNormAzul);
			}
		} else {
			if (tipoC == "isEspecial") {
				if (sabanaEspecial == 1)
					gameObject.GetComponent<Renderer> ().material.SetTexture ("_MainTex", textEspAmarillo1);
				else
					gameObject.GetComponent<Renderer> ().material.SetTexture ("_MainTex", textEspAmarillo2);
			} else {
				gameObject.GetComponent<Renderer> ().material.SetTexture ("_MainTex", textNormAmarillo);
			}
		}
	}

	/// <summary>
	/// The ataca flag decides which of the two forms is kept. For example, ataca = false with
	/// ("Pase", "Intercepta") stores "Intercepta" and shows the intercept tile. If tipoC or forma
	/// matches no branch, the stored values still change but the offset stays as it was, so the
	/// previous tile remains visible.
	/// </summary>
	public void setTexturaForma(string forma1, string forma2, bool gde, bool ataca, string tipoC){
		if (ataca) {
			forma = forma1;
		} else {
			forma = forma2;
		}
		_tipoC = tipoC;
		//Validaciones: ¿La habilidad es especial?
		if (tipoC == TipoCarta.isComodin.ToString()) {
			gameObject.GetComponent<Renderer> ().material.SetTextureOffset ("_MainTex", comodin);
		} else if (tipoC == TipoCarta.isAtaque.ToString ()) {
			// For attack cards only the gde flag matters, and the form is ignored.
			if (gde) {
				gameObject.GetComponent<Renderer> ().material.SetTextureOffset ("_MainTex", dobleGambetaGde);
			} else {
				gameObject.GetComponent<Renderer> ().material.SetTextureOffset ("_MainTex", dobleAtaca);
			}
		} else if (tipoC == TipoCarta.isDefensa.ToString ()) {
			if (gde) {
				// For defense cards, any form other than "Barrida" falls through to an intercept
				// tile.
				if (forma == "Barrida") {
					gameObject.GetComponent<Renderer> ().material.SetTextureOffset ("_MainTex", dobleBarridaGde);
				} else {
					gameObject.GetComponent<Renderer> ().material.SetTextureOffset ("_MainTex", dobleInterceptaGde);
				}
			} else {
				if (forma == "Barrida") {
					gameObject.GetComponent<Renderer> ().material.SetTextureOffset ("_MainTex", dobleBarrida);
				} else {
					gameObject.GetComponent<Renderer> ().material.SetTextureOffset ("_MainTex", dobleIntercepta);
				}
			}	
		} else if (tipoC == TipoCarta.isNormal.ToString () || tipoC == TipoCarta.isEspecial.ToString()) {
			// This branch runs only for the normal and special types. Only the first six cases
			// look at gde. The other cases use the same tile whatever its value.
			switch (forma) {
			case ("Pase"):
				if (gde) {
					gameObject.GetComponent<Renderer> ().material.SetTextureOffset ("_MainTex", paseGde);
				} else {
					gameObject.GetComponent<Renderer> ().material.SetTextureOffset ("_MainTex", pase);
				}
				break;
			case ("Gambeta"):
				if (gde) {
					gameObject.GetComponent<Renderer> ().material.SetTextureOffset ("_MainTex", gambetaGde);
				} else {
					gameObject.GetComponent<Renderer> ().material.SetTextureOffset ("_MainTex", gambeta);
				}
				break;
			case ("Tiro"):
				if (gde) {
					gameObject.GetComponent<Renderer> ().material.SetTextureOffset ("_MainTex", tiroGde);
				} else {
					gameObject.GetComponent<Renderer> ().material.SetTextureOffset ("_MainTex", tiro);
				}
				break;
			case ("Intercepta"):
				if (gde) {
					gameObject.GetComponent<Renderer> ().material.SetTextureOffset ("_MainTex", interceptaGde);
				} else {
					gameObject.GetComponent<Renderer> ().material.SetTextureOffset ("_MainTex", intercepta);
				}
				break;
			case ("Barrida"):
				if (gde) {
					gameObject.GetComponent<Renderer> ().material.SetTextureOffset ("_MainTex", barridaGde);
				} else {
					gameObject.GetComponent<Renderer> ().material.SetTextureOffset ("_MainTex", barrida);
				}
				break;
			case ("Atajada"):
				if (gde) {
					gameObject.GetComponent<Renderer> ().material.SetTextureOffset ("_MainTex", atajaGde);
				} else {
					gameObject.GetComponent<Renderer> ().material.SetTextureOffset ("_MainTex", ataja);
				}
				break;
			case ("Amague"):
				gameObject.GetComponent<Renderer> ().material.SetTextureOffset ("_MainTex", amague);
				break;
			case ("Amarilla"):
				gameObject.GetComponent<Renderer> ().material.SetTextureOffset ("_MainTex", amarilla);
				break;
			case ("Apilada"):
				gameObject.GetComponent<Renderer> ().material.SetTextureOffset("_MainTex", apilada);
				break;
			case ("ArqAdelantado"):
				gameObject.GetComponent<Renderer> ().material.SetTextureOffset ("_MainTex", arqAdelantado);
				break;
			case ("ArqAdelantadoA"):
				gameObject.GetComponent<Renderer> ().material.SetTextureOffset ("_MainTex", arqAdelantadoA);
				break;
			case ("ArqAdelantadoP"):
				gameObject.GetComponent<Renderer> ().material.SetTextureOffset ("_MainTex", arqAdelantadoP);
				break;
			case ("ArqTiempo"):
				gameObject.GetComponent<Renderer> ().material.SetTextureOffset ("_MainTex", arqTiempo);
				break;
			case ("AsPalos"):
				gameObject.GetComponent<Renderer> ().material.SetTextureOffset ("_MainTex", asPalos);
				break;
			case ("AutoPase"):
				gameObject.GetComponent<Renderer> ().material.SetTextureOffset ("_MainTex", autoPase);
				break;
			case ("Bombazo"):
				gameObject.GetComponent<Renderer> ().material.SetTextureOffset ("_MainTex", bombazo);
				break;
			case ("Cabezazo"):
				gameObject.GetComponent<Renderer> ().material.SetTextureOffset ("_MainTex", cabezazo);
				break;
			case ("Cambio"):
				gameObject.GetComponent<Renderer> ().material.SetTextureOffset ("_MainTex", cambio);
				break;
			// Some case labels differ from their field names, for example "Canio" maps to cañito,
			// "Estudioso" to dt and "DesdeLinea" to sacaLinea. Renaming either side does not keep
			// the other in step.
			case ("Canio"):
				gameObject.GetComponent<Renderer> ().material.SetTextureOffset ("_MainTex", cañito);
				break;
			case ("DefTiempista"):
				gameObject.GetComponent<Renderer> ().material.SetTextureOffset ("_MainTex", defTiempista);
				break;
			case ("DejaPasar"):
				gameObject.GetComponent<Renderer> ().material.SetTextureOffset ("_MainTex", dejaPasar);
				break;
			case ("DesdeLinea"):
				gameObject.GetComponent<Renderer> ().material.SetTextureOffset ("_MainTex", sacaLinea);
				break;
			case ("Estudioso"):
				gameObject.GetComponent<Renderer> ().material.SetTextureOffset ("_MainTex", dt);
				break;
			case ("FairPlay"):
				gameObject.GetComponent<Renderer> ().material.SetTextureOffset ("_MainTex", fairPlay);
				break;
			case ("Foul"):
				gameObject.GetComponent<Renderer> ().material.SetTextureOffset ("_MainTex", foul);
				break;
			case ("FoulRapido"):
				gameObject.GetComponent<Renderer> ().material.SetTextureOffset ("_MainTex", foulRapido);
				break;
			case ("JugadaPrep"):
				gameObject.GetComponent<Renderer> ().material.SetTextureOffset ("_MainTex", preparada);
				break;
			case ("Mano"):
				gameObject.GetComponent<Renderer> ().material.SetTextureOffset ("_MainTex", mano);
				break;
			case ("Presion"):
				gameObject.GetComponent<Renderer> ().material.SetTextureOffset ("_MainTex", presion);
				break;
			case ("Offside"):
				gameObject.GetComponent<Renderer> ().material.SetTextureOffset ("_MainTex", offside);
				break;
			case ("PaseAlto"):
				gameObject.GetComponent<Renderer> ().material.SetTextureOffset ("_MainTex", paseAlto);
				break;
			case ("PaseProf"):
				gameObject.GetComponent<Renderer> ().material.SetTextureOffset ("_MainTex", paseProf);
				break;
			case ("Pisada"):
				gameObject.GetComponent<Renderer> ().material.SetTextureOffset ("_MainTex", pisada);
				break;
			case ("PresionP"):
				gameObject.GetComponent<Renderer> ().material.SetTextureOffset ("_MainTex", presionP);
				break;
			case ("Roja"):
				gameObject.GetComponent<Renderer> ().material.SetTextureOffset ("_MainTex", roja);
				break;
			case ("Siga"):
				gameObject.GetComponent<Renderer> ().material.SetTextureOffset ("_MainTex", siga);
				break;
			case ("Simula"):
				gameObject.GetComponent<Renderer> ().material.SetTextureOffset ("_MainTex", simulador);
				break;
			case ("Sombrerito"):
				gameObject.GetComponent<Renderer> ().material.SetTextureOffset ("_MainTex", sombrerito);
				break;
			case ("SuperDef"):
				gameObject.GetComponent<Renderer> ().material.SetTextureOffset ("_MainTex", superDef);
				break;
			case ("Taquito"):
				gameObject.GetComponent<Renderer> ().material.SetTextureOffset ("_MainTex", taquito);
				break;
			// Only "CartaJugada" objects have a non-zero tapada offset.
			case ("Tapada"):
				gameObject.GetComponent<Renderer> ().material.SetTextureOffset ("_MainTex", tapada);
				break;
			}
		}
	}
}
