using System.Collections.Generic;

// Las cartas de un jugador: sus pilas (normales, especiales, suerte), la mano y las extras que reemplazan a un Cambio.
[System.Serializable]
public class MazoCartasXJugador {

	private List<int> normales = new List<int>();
	private List<int> especiales = new List<int>();
	private List<int> suerte = new List<int>();
	private List<int> cartasMano = new List<int>();
	private List<int> cartasExtra = new List<int>();

	public void setArmarNormales(int id){
		normales.Add(id);
	}

	public void setArmarEspeciales(int id){
		especiales.Add(id);
	}

	public void setArmarSuerte(int id){
		suerte.Add(id);
	}

	public void setCartasMano(int id){
		cartasMano.Add(id);
	}

	public void setCartasExtra(int id){
		cartasExtra.Add(id);
	}

	//El Cambio deja su lugar en la mano a la primera carta extra, y devuelve la carta nueva
	public int setCambioCartasMano(int id){
		int lugar = cartasMano.IndexOf(id);
		if(lugar < 0 || cartasExtra.Count == 0){
			return id;
		}
		int nueva = cartasExtra[0];
		cartasExtra.RemoveAt(0);
		cartasMano[lugar] = nueva;
		return nueva;
	}

	public void setRemoveIntNormales(int id){
		normales.Remove(id);
	}

	public void setRemoveIntEspeciales(int id){
		especiales.Remove(id);
	}

	public void setRemoveIntSuerte(int id){
		suerte.Remove(id);
	}

	public void setRemoveCartasMano(int id){
		cartasMano.Remove(id);
	}

	public void setRemoveFullIntNormales(){
		normales.Clear();
	}

	public void setRemoveFullCartasMano(){
		cartasMano.Clear();
		cartasExtra.Clear();
	}

	public void RemoveAllCards(){
		cartasMano.Clear();
	}

	public int getNormalesCount(){
		return normales.Count;
	}

	public int getEspecialesCount(){
		return especiales.Count;
	}

	public int getSuerteCount(){
		return suerte.Count;
	}

	public int getEnManoCount(){
		return cartasMano.Count;
	}

	//Una pila vacia no tiene carta para dar: -1
	public int getNormalesId(int ord){
		return ord < normales.Count ? normales[ord] : -1;
	}

	public int getEspecialesId(int ord){
		return ord < especiales.Count ? especiales[ord] : -1;
	}

	public int getSuerteId(int ord){
		return ord < suerte.Count ? suerte[ord] : -1;
	}

	public List<int> getCartasSuerteList(){
		return suerte;
	}

	public int getCartasEnMano(int ord){
		return cartasMano[ord];
	}
}
