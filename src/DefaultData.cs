using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class DefaultData {

	private static string[] fotosHombres = {"01","02","03","04","05","07","09","12","13","14","15","17","19","20","24","25","26","28","30","31","32","35"};
	private static string[] fotosMujeres = {"06","08","10","11","16","18","21","22","23","27","29","33","34"};
	
	private static string[] nombresHombres = {"Aarón","Abel","Abelardo","Abraham","Adrián","Ariel","Agustín","Adan","Aldo","Alejo","Alex","Alexander","Alfredo","Alonso","Alvaro","Antonio","Angel","Anibal","Anselmo","Arturo","Benjamin","Vicente","Martín","Matias","Joaquín","Cristobal","Maximiliano","Sebastián","Tomás","Diego","José","Nicolás","Felipe","Lucas","Alonso","Juan","Gabriel","Ignacio","Francisco","Renato","Maximo","Mateo","Javier","Daniel","Luis","Gaspar","Fernando","Carlos","Emilio","Franco","Cristian","Pablo","Santiago","Esteban","David","Damian","Jorge","Camilo","Rodrido","Amaro","Luciano","Bruno","Alexis","Victor","Tomás","Julian"};
	private static string[] nombresMujeres = {"Martina","Sofía","Florencia","Valentina","Isidora","Antonella","Antonia","Emilia","Catalina","Fernanda","Constanza","Maite","Maria","Francisca","Agustina","Josefa","Amanda","Camila","Trinidad", "Belén","Paz","Anaís","Victoria","Laura","Pilar","Magdalena","Julieta","Rocio","Daniela","Gabriela","Paloma"};

	/// <summary>
	/// Retorna un nombre alazako dependiendo del sexo.
	/// </summary>
	/// <returns>Retorna un nombre alazako dependiendo del sexo.</returns>
	/// <param name="Male">Si es 0 retorna un nonbre femenino, si es 1 retorna un nombre masculino.</param>
	public static string GetRandomName(float Male){
		if(Male>.5) return nombresHombres[Random.Range(0,nombresHombres.Length)];
		else return nombresMujeres[Random.Range(0,nombresMujeres.Length)];
	}

	/// <summary>
	/// Retorna una imagen alazako dependiendo del sexo.
	/// </summary>
	/// <returns>Retorna una imagen alazako dependiendo del sexo.</returns>
	/// <param name="Male">Si es 0 retorna una imagen femenina, si es 1 retorna una imagen masculina.</param>
	public static string GetRandomPicture(float Male){
		if(Male>.5) return fotosHombres[Random.Range(0,fotosHombres.Length)];
		else return fotosMujeres[Random.Range(0,fotosMujeres.Length)];
	}

}
