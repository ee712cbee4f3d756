using System.Collections.Generic;

namespace Widow
{
	public class UtilsWidow {

		//Separa los campos de un mensaje; los campos vacios se conservan (el mensaje de info termina en ',')
		public static List<string> getList(string st, char separador){
			return new List<string>(st.Split(separador));
		}

		public static string[] getArray(string st, char separador){
			return st.Split(separador);
		}

		//Las especiales de la mano del jugador salen del mazo; solo el DebugDataFeeder (fuera de las escenas) las fuerza
		public static int ForzarCarta(int orden, int carta){
			return carta;
		}

		//Las especiales de la mano de la IA salen del mazo; solo el DebugDataFeeder (fuera de las escenas) las fuerza
		public static int ForzarCarta2(int orden, int carta){
			return carta;
		}
	}
}
