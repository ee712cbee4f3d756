/*
 * Stores one player's identity, team, card flags and AI flag, and passes each card-collection call
 * straight to its MazoCartasXJugador instance, returning whatever that instance returns.
 * setJugador fills the identity fields and settles the AI flag.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

[System.Serializable]
public class JugadorBase {
	
	private bool soyPlyr=false;
	private string nombre = string.Empty;
	private string team = string.Empty;
	private string idPlyr = string.Empty;
	private string idFcbk = string.Empty;
	private string imgUrl = string.Empty;
	
	private bool tieneRoja=false;
	private bool tieneAmarilla=false;
	private bool forzarTapada=false;
	
	/// <summary>
	/// The AI flag is public, so it can also change without going through setEsAI or setJugador.
	/// </summary>
	public bool soyAI=false;
	
	public MazoCartasXJugador cartasXJ = new MazoCartasXJugador();
	
	public JugadorBase(){
		
	}
	
	public void setJugador(string n, string id, string fcbk, bool soyPlayer, bool ai, string _imgUrl = null){
		
		soyPlyr=soyPlayer;
		
		// A name equal to this fixed literal is shown as "AI" and sets the AI flag; any other name
		// is stored as given and clears it.
		if(n == "wdw_*/*_wdw"){
			nombre = "AI";
			setEsAI(true);
		} else {
			nombre=n;
			setEsAI(false);
		}
		// A null image argument keeps the previously stored URL.
		if(_imgUrl != null){
			imgUrl = _imgUrl;
		}
		idFcbk=fcbk;
		idPlyr=id;
		
		// setEsAI has just assigned the flag, so ai can only turn it on: the literal name with ai
		// false gives true, and any other name with ai true also gives true.
		soyAI = soyAI || ai;
		
	}
	
	public void setTeam(string t){
		team=t;
	}
	
	public void setTieneRoja(bool b){
		tieneRoja=b;
	}
	
	public void setForzarTapada(bool b){
		forzarTapada=b;
	}
	
	public void setTieneAmarilla(bool b){
		// Setting true takes effect only while tieneRoja is false, so a player with a red card
		// never gains a yellow one; setting false always clears it.
		if(b){
			if(tieneRoja != b){tieneAmarilla=b;}
		}else{tieneAmarilla=b;}
	}
	
	public void setEsAI(bool ai){
		soyAI = ai;
	}
	
	//---------------------------
	
	//GET METHODS
	
	public bool getEsAI(){
		return soyAI;
	}
	
	public string getNombre(){
		return nombre;
	}
	
	public bool getSoyYo(){
		return soyPlyr;
	}
	
	public string getTeam(){
		return team;
	}
	
	public EquipoAoB getTeamAsEnum(){
		// Any team string other than the EquipoA name, including an empty one, maps to EquipoB.
		return team == EquipoAoB.EquipoA.ToString() ? EquipoAoB.EquipoA : EquipoAoB.EquipoB; 
	}
	
	public string getImgURL(){
		return imgUrl;
	}
	
	public string getIdPlyr(){
		return idPlyr;
	}
	
	public bool AmIThisPlayer(){
		return idPlyr == OnlineOffline.getID ();
	}
	
	public string getIdFcbk(){
		return idFcbk;
	}
	
	public bool getTieneRoja(){
		return tieneRoja;
	}
	
	public bool getForzarTapada(){
		return forzarTapada;
	}
	
	public bool getTieneAmarilla(){
		return tieneAmarilla;
	}
	
	
	//---------------------------
	
	//cartasXJugador GENERICOS
	
	public void setCartasMano(int id){
		cartasXJ.setCartasMano(id);
	}
	
	public void setCartasExtra(int id){
		cartasXJ.setCartasExtra(id);
	}
	
	public int setCambioCartasMano(int id){
		return cartasXJ.setCambioCartasMano(id);
	}
	
	public void setArmarNormales(int id){
		cartasXJ.setArmarNormales(id);
	}
	
	public void setArmarEspeciales(int id){
		cartasXJ.setArmarEspeciales(id);
	}
	
	public void setArmarSuerte(int id){
		cartasXJ.setArmarSuerte(id);
	}
	
	public void setRemoveIntNormales(int id){
		cartasXJ.setRemoveIntNormales(id);
	}
	
	public void setRemoveIntEspeciales(int id){
		cartasXJ.setRemoveIntEspeciales(id);
	}
	
	public void setRemoveIntSuerte(int id){
		cartasXJ.setRemoveIntSuerte(id);
	}
	
	public void setRemoveCartasMano(int id){
		cartasXJ.setRemoveCartasMano(id);
	}
	
	public void setRemoveFullIntNormales(){
		cartasXJ.setRemoveFullIntNormales();
	}
	
	public void setRemoveFullCartasMano(){
		cartasXJ.setRemoveFullCartasMano();
	}
	
	public int getNormalesCount(){
		return cartasXJ.getNormalesCount();
	}
	
	public int getEspecialesCount(){
		return cartasXJ.getEspecialesCount();
	}
	
	public int getSuerteCount(){
		return cartasXJ.getSuerteCount();
	}

	public int getEnManoCount(){
		return cartasXJ.getEnManoCount();
	}
	
	public int getNormalesId(int ord){
		return cartasXJ.getNormalesId(ord);
	}
	
	public int getEspecialesId(int ord){
		return cartasXJ.getEspecialesId(ord);
	}
	
	public int getSuerteId(int ord){
		return cartasXJ.getSuerteId(ord);
	}

	public List<int> getSuerteCardsIDs(){
		return cartasXJ.getCartasSuerteList();
	}
	
	public int getCartasEnMano(int ord){
		return cartasXJ.getCartasEnMano(ord);
	}

	public void RemoveCartasEnMano(){
		cartasXJ.RemoveAllCards ();
	}
	
}
