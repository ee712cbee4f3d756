/*
 * Represents one playing card with two faces, each a shape name and a strength, and the attack
 * flag picks which face is current. setCarta loads all the data and then redraws the card sprite
 * and the child shape and value labels. setIfAtaca and setIfElegida change a flag and redraw
 * through setTexturaForma and formasJugadasVisibles. Moving the card in and out goes through the
 * TrasladaCarta reference, and CartaUsada records whether the card has been taken out. SetSelected
 * raises the sprite's sorting order and keeps the label and glow orders tied to it.
 */
using UnityEngine;

public class Carta : MonoBehaviour
{
	private string formaC1;

	private string formaC2;

	public string tipoC = string.Empty;

	private string equipo;

	public bool CartaUsada;

	private int fuerzaC1;

	private int fuerzaC2;

	private bool isAtaca;

	private bool isElegida;

	private bool isSelected;

	private int numeroRef;

	public FormaCarta formaCarta1;

	public FormaCarta formaCarta2;

	public Valor fCarta1;

	public Valor fCarta2;

	public tk2dSprite cartaSprite;

	/// <summary>
	/// Sorting order the sprite had before SetSelected raised it, so deselecting can restore it.
	/// </summary>
	private int origZ;

	public tk2dSprite glow;

	public TrasladaCarta tc;

	public Vector2 colliderOrigSize;

	/// <summary>
	/// Returns the first face's shape while attacking and the second face's shape otherwise.
	/// setTexturaForma picks the sprite from this value.
	/// </summary>
	public string currentForma
	{
		get
		{
			if (isAtaca)
			{
				return formaC1;
			}
			return formaC2;
		}
	}

	private int currentFuerza
	{
		get
		{
			if (isAtaca)
			{
				return fuerzaC1;
			}
			return fuerzaC2;
		}
	}

	public int cartaID
	{
		get
		{
			return numeroRef;
		}
	}

	/// <summary>
	/// Sizes the BoxCollider to the sprite's bounds times its scale, then keeps that size in
	/// colliderOrigSize. For example, bounds of 2x3 at scale (0.5, 0.5, 1) give a collider of 1 x
	/// 1.5 x 1.
	/// </summary>
	private void Awake()
	{
		if (cartaSprite != null)
		{
			Vector2 tamanio = cartaSprite.CurrentSprite.GetBounds().size;
			GetComponent<BoxCollider>().size = new Vector3(tamanio.x * cartaSprite.scale.x, tamanio.y * cartaSprite.scale.y, cartaSprite.scale.z);
			colliderOrigSize = GetComponent<BoxCollider>().size;
		}
	}

	/// <summary>
	/// tipoC must be assigned before setTexturaForma and the setScale calls, because both read it.
	/// </summary>
	public void setCarta(string frmC1, string frmC2, string tC, string _equipo, int frzC1, int frzC2, int nmrR, int sabanaEsp, bool ataca)
	{
		isAtaca = ataca;
		formaC1 = frmC1;
		formaC2 = frmC2;
		fuerzaC1 = frzC1;
		fuerzaC2 = frzC2;
		equipo = _equipo;
		// If either face is "Tapada", the type is forced to "isNormal" whatever tC says.
		if (formaC1 == "Tapada" || formaC2 == "Tapada")
		{
			tipoC = "isNormal";
		}
		else
		{
			tipoC = tC;
		}
		if (fCarta1 != null)
		{
			fCarta1.setValor(fuerzaC1);
			// Labels sort 5 above the card sprite so they draw on top of it.
			fCarta1.textScript.SortingOrder = cartaSprite.SortingOrder + 5;
		}
		if (fCarta2 != null)
		{
			fCarta2.setValor(fuerzaC2);
			fCarta2.textScript.SortingOrder = cartaSprite.SortingOrder + 5;
		}
		numeroRef = nmrR;
		setTexturaForma(false);
		// Normal, attack and defence cards pass true to setPosicionarenBandera, and every other
		// type passes false.
		if (tipoC == TipoCarta.isNormal.ToString() || tipoC == TipoCarta.isAtaque.ToString() || tipoC == TipoCarta.isDefensa.ToString())
		{
			if (formaCarta1 != null)
			{
				formaCarta1.setPosicionarenBandera(true);
			}
			if (formaCarta2 != null)
			{
				formaCarta2.setPosicionarenBandera(true);
			}
		}
		else
		{
			if (formaCarta1 != null)
			{
				formaCarta1.setPosicionarenBandera(false);
			}
			if (formaCarta2 != null)
			{
				formaCarta2.setPosicionarenBandera(false);
			}
		}
		if (formaCarta2 != null)
		{
			// The shape width is 90% of the card sprite's bounds width, so a width of 2 gives 1.8.
			formaCarta2.setForma(formaC2, new Vector2(cartaSprite.GetBounds().size.x * 0.9f, 1f), -1f);
			formaCarta2.setScale(tipoC);
			formaCarta2.textScript.SortingOrder = cartaSprite.SortingOrder + 5;
		}
		if (formaCarta1 != null)
		{
			formaCarta1.setForma(formaC1, new Vector2(cartaSprite.GetBounds().size.x * 0.9f, 1f), -1f);
			formaCarta1.setScale(tipoC);
			formaCarta1.textScript.SortingOrder = cartaSprite.SortingOrder + 5;
		}
		// Visibility is decided last, once the type, values and shapes are all in place.
		formasJugadasVisibles();
	}

	/// <summary>
	/// When gde is true, the basic shapes switch to a combined sprite. Intercepta, Barrida and
	/// Atajada also negate the scale on both axes, so they show the combined art turned around.
	/// </summary>
	public void setTexturaForma(bool gde)
	{
		// Undoes an earlier negation before the sprite is chosen.
		cartaSprite.scale *= cartaSprite.scale.y < 0f ? -1f : 1f;
		string sufijoEquipo = string.Empty;
		// Team A gets "_eqA", and any other team string gets "_eqB".
		if (equipo == EquipoAoB.EquipoA.ToString())
		{
			sufijoEquipo = "_eqA";
		}
		else
		{
			sufijoEquipo = "_eqB";
		}
		if (cartaSprite == null)
		{
			Debug.Log(name);
			return;
		}
		// Comodin cards ignore the shape. Types other than comodin, normal and especial leave the
		// current sprite as it is.
		if (tipoC == TipoCarta.isComodin.ToString())
		{
			cartaSprite.SetSprite("comodin");
		}
		else if (tipoC == TipoCarta.isNormal.ToString() || tipoC == TipoCarta.isEspecial.ToString())
		{
			// The glow is offset 0.15 on x for normal cards and centred for especial cards.
			if (glow != null)
			{
				if (tipoC == TipoCarta.isEspecial.ToString())
				{
					glow.transform.localPosition = Vector3.zero;
				}
				else
				{
					glow.transform.localPosition = new Vector3(0.15f, 0f, 0f);
				}
			}
			// Taking absolute values resets any flip, so the negations below always start from a
			// positive scale.
			cartaSprite.scale = new Vector2(Mathf.Abs(cartaSprite.scale.x), Mathf.Abs(cartaSprite.scale.y));
			// Most shapes get the team suffix. Amarilla, Cambio, FairPlay, Foul, Mano, Offside,
			// Roja and Siga use one sprite for both teams, and a shape not listed keeps the
			// current sprite.
			switch (currentForma)
			{
			case "Pase":
				if (gde)
				{
					cartaSprite.SetSprite("pase-intercepta" + sufijoEquipo);
				}
				else
				{
					cartaSprite.SetSprite("pase" + sufijoEquipo);
				}
				break;
			case "Gambeta":
				if (gde)
				{
					cartaSprite.SetSprite("gambeta-barrida" + sufijoEquipo);
				}
				else
				{
					cartaSprite.SetSprite("gambeta" + sufijoEquipo);
				}
				break;
			case "Tiro":
				if (gde)
				{
					cartaSprite.SetSprite("patada-atajada" + sufijoEquipo);
				}
				else
				{
					cartaSprite.SetSprite("patada" + sufijoEquipo);
				}
				break;
			case "Intercepta":
				if (gde)
				{
					cartaSprite.scale *= -1f;
					cartaSprite.SetSprite("pase-intercepta" + sufijoEquipo);
				}
				else
				{
					cartaSprite.SetSprite("intercepta" + sufijoEquipo);
				}
				break;
			case "Barrida":
				if (gde)
				{
					cartaSprite.scale *= -1f;
					cartaSprite.SetSprite("gambeta-barrida" + sufijoEquipo);
				}
				else
				{
					cartaSprite.SetSprite("barrida" + sufijoEquipo);
				}
				break;
			case "Atajada":
				if (gde)
				{
					cartaSprite.scale *= -1f;
					cartaSprite.SetSprite("patada-atajada" + sufijoEquipo);
				}
				else
				{
					cartaSprite.SetSprite("atajada" + sufijoEquipo);
				}
				break;
			case "Amague":
				cartaSprite.SetSprite("amague" + sufijoEquipo);
				break;
			case "Amarilla":
				cartaSprite.SetSprite("amarilla");
				break;
			case "Apilada":
				cartaSprite.SetSprite("apilada" + sufijoEquipo);
				break;
			case "ArqAdelantado":
				cartaSprite.SetSprite("arqueroAdelantado" + sufijoEquipo);
				break;
			// Uses the same sprite as ArqAdelantado.
			case "ArqAdelantadoA":
				cartaSprite.SetSprite("arqueroAdelantado" + sufijoEquipo);
				break;
			case "ArqAdelantadoP":
				cartaSprite.SetSprite("arqueroAdelantado_pro" + sufijoEquipo);
				break;
			case "ArqTiempo":
				cartaSprite.SetSprite("arqTiempiesta" + sufijoEquipo);
				break;
			case "AsPalos":
				cartaSprite.SetSprite("asBajoElArco" + sufijoEquipo);
				break;
			case "AutoPase":
				cartaSprite.SetSprite("autoPase" + sufijoEquipo);
				break;
			case "Bombazo":
				cartaSprite.SetSprite("bombazo" + sufijoEquipo);
				break;
			case "Cabezazo":
				cartaSprite.SetSprite("cabezazo" + sufijoEquipo);
				break;
			case "Cambio":
				cartaSprite.SetSprite("cambio");
				break;
			case "Canio":
				cartaSprite.SetSprite("canio" + sufijoEquipo);
				break;
			case "DefTiempista":
				cartaSprite.SetSprite("defensorTiempista" + sufijoEquipo);
				break;
			case "DejaPasar":
				cartaSprite.SetSprite("dejaPasar" + sufijoEquipo);
				break;
			case "DesdeLinea":
				cartaSprite.SetSprite("desdeLinea" + sufijoEquipo);
				break;
			case "Estudioso":
				cartaSprite.SetSprite("dtEstudioso" + sufijoEquipo);
				break;
			case "FairPlay":
				cartaSprite.SetSprite("fairplay");
				break;
			case "Foul":
				cartaSprite.SetSprite("foul");
				break;
			case "FoulRapido":
				cartaSprite.SetSprite("foulRapido" + sufijoEquipo);
				break;
			case "JugadaPrep":
				cartaSprite.SetSprite("jugadaPreparada" + sufijoEquipo);
				break;
			case "Mano":
				cartaSprite.SetSprite("mano");
				break;
			case "Presion":
				cartaSprite.SetSprite("presion" + sufijoEquipo);
				break;
			case "Offside":
				cartaSprite.SetSprite("offside");
				break;
			case "PaseAlto":
				cartaSprite.SetSprite("paseAlto" + sufijoEquipo);
				break;
			case "PaseProf":
				cartaSprite.SetSprite("paseProfundo" + sufijoEquipo);
				break;
			case "Pisada":
				cartaSprite.SetSprite("pisada" + sufijoEquipo);
				break;
			case "PresionP":
				cartaSprite.SetSprite("presion_pro" + sufijoEquipo);
				break;
			case "Roja":
				cartaSprite.SetSprite("roja");
				break;
			case "Siga":
				cartaSprite.SetSprite("sigasiga");
				break;
			case "Simula":
				cartaSprite.SetSprite("simulador" + sufijoEquipo);
				break;
			case "Sombrerito":
				cartaSprite.SetSprite("sombrerito" + sufijoEquipo);
				break;
			case "SuperDef":
				cartaSprite.SetSprite("superdefensa" + sufijoEquipo);
				break;
			case "Taquito":
				cartaSprite.SetSprite("taquito" + sufijoEquipo);
				break;
			case "Tapada":
				cartaSprite.SetSprite("tapada" + sufijoEquipo);
				break;
			}
		}
	}

	/// <summary>
	/// Does nothing, and leaves CartaUsada unchanged, when no TrasladaCarta is assigned.
	/// </summary>
	public void setSacarCarta()
	{
		Debug.LogError("setSacarCarta");
		if (tc != null)
		{
			CartaUsada = true;
			tc.setSacarCarta();
		}
	}

	public void setMostrarGanadora(bool b)
	{
		if (tc != null)
		{
			tc.setGanadora(b);
		}
	}

	/// <summary>
	/// CartaUsada is set to the inverse of b: entering clears it and leaving sets it.
	/// </summary>
	public void setEntrarCarta(bool b)
	{
		if (tc != null)
		{
			CartaUsada = !b;
			tc.setEntrarCarta(b);
		}
	}

	/// <summary>
	/// When defending, the labels swap, so label 1 shows face 2's strength and shape. Especial and
	/// comodin cards only update the flag.
	/// </summary>
	public void setIfAtaca(bool atacando)
	{
		isAtaca = atacando;
		if (tipoC != "isEspecial" && tipoC != "isComodin")
		{
			if (isAtaca)
			{
				fCarta1.setValor(fuerzaC1);
				fCarta2.setValor(fuerzaC2);
				formaCarta1.setForma(formaC1, new Vector2(100f, 0.9f), -1f);
				formaCarta1.setScale(tipoC);
				formaCarta2.setForma(formaC2, new Vector2(100f, 0.9f), -1f);
				formaCarta2.setScale(tipoC);
			}
			else
			{
				fCarta1.setValor(fuerzaC2);
				fCarta2.setValor(fuerzaC1);
				formaCarta1.setForma(formaC2, new Vector2(100f, 0.9f), -1f);
				formaCarta1.setScale(tipoC);
				formaCarta2.setForma(formaC1, new Vector2(100f, 0.9f), -1f);
				formaCarta2.setScale(tipoC);
			}
			setTexturaForma(isElegida);
			formasJugadasVisibles();
		}
	}

	/// <summary>
	/// Redraws using the new flag as gde, so a chosen card shows the combined sprite.
	/// </summary>
	public void setIfElegida(bool b)
	{
		isElegida = b;
		if (tipoC != "isEspecial" && tipoC != "isComodin")
		{
			setTexturaForma(isElegida);
			formasJugadasVisibles();
		}
	}

	public int getNumeroRef()
	{
		return numeroRef;
	}

	/// <summary>
	/// Does nothing unless all four labels exist. Especial shows only shape 2 and comodin only
	/// value 1. A chosen card shows all four labels. Otherwise normal cards show value 1 and other
	/// types show both values, and a Tapada face hides the values.
	/// </summary>
	private void formasJugadasVisibles()
	{
		if (fCarta1 != null && fCarta2 != null && formaCarta1 != null && formaCarta2 != null)
		{
			if (tipoC == TipoCarta.isEspecial.ToString())
			{
				formaCarta1.setVisible(false);
				formaCarta2.setVisible(true);
				fCarta1.setVisible(false);
				fCarta2.setVisible(false);
			}
			else if (tipoC == TipoCarta.isComodin.ToString())
			{
				fCarta2.setVisible(false);
				fCarta1.setVisible(true);
				formaCarta1.setVisible(false);
				formaCarta2.setVisible(false);
			}
			else if (isElegida)
			{
				fCarta1.setVisible(true);
				fCarta2.setVisible(true);
				formaCarta1.setVisible(true);
				formaCarta2.setVisible(true);
			}
			else
			{
				if (tipoC == TipoCarta.isNormal.ToString())
				{
					fCarta1.setVisible(true);
					fCarta2.setVisible(false);
					formaCarta1.setVisible(false);
					formaCarta2.setVisible(false);
				}
				else
				{
					fCarta1.setVisible(true);
					fCarta2.setVisible(true);
					formaCarta1.setVisible(false);
					formaCarta2.setVisible(false);
				}
				if (formaC1 == "Tapada" || formaC2 == "Tapada")
				{
					fCarta1.setVisible(false);
					fCarta2.setVisible(false);
				}
			}
		}
	}

	/// <summary>
	/// Becomes negative while the sprite's scale is negated.
	/// </summary>
	public float getAnchoCarta()
	{
		return cartaSprite.CurrentSprite.GetBounds().size.x * cartaSprite.scale.x;
	}

	public void setVisible(bool b)
	{
		gameObject.SetActive(b);
	}

	/// <summary>
	/// Acts only when the selection state changes, so selecting twice does not overwrite origZ. For
	/// example, order 10 rises to 550, the labels to 555 and the glow to 549, and deselecting
	/// restores 10.
	/// </summary>
	public void SetSelected(bool _isSelected)
	{
		if (isSelected && !_isSelected)
		{
			cartaSprite.SortingOrder = origZ;
		}
		else if (!isSelected && _isSelected)
		{
			origZ = cartaSprite.SortingOrder;
			cartaSprite.SortingOrder = 550;
		}
		formaCarta1.textScript.SortingOrder = cartaSprite.SortingOrder + 5;
		formaCarta2.textScript.SortingOrder = cartaSprite.SortingOrder + 5;
		isSelected = _isSelected;
		if (glow != null)
		{
			// The glow sorts just under the card and is shown only while the card is selected.
			glow.SortingOrder = cartaSprite.SortingOrder - 1;
			glow.gameObject.SetActive(isSelected);
		}
	}

	/// <summary>
	/// Reads only this object's own active flag, not whether its parents are active.
	/// </summary>
	public bool getIfVisible()
	{
		return gameObject.activeSelf;
	}
}
