// Formas de las jugadas: cada nombre es el texto que arma el Mazo para sus cartas.
public enum FormasJugadas {Pase, Gambeta, Tiro, Intercepta, Barrida, Atajada, Tapada,
	Cabezazo, JugadaPrep, DesdeLinea, Simula, Roja, Amarilla, Apilada, ArqAdelantado, ArqAdelantadoA, ArqAdelantadoP, ArqTiempo,
	Mano, Estudioso, Presion, PresionP, Taquito, PaseProf, Canio, SuperDef, Siga, Offside, Foul, FoulRapido, AutoPase,
	AsPalos, Bombazo, DejaPasar, Sombrerito, Cambio, Amague, FairPlay, PaseAlto, DefTiempista, Pisada}
