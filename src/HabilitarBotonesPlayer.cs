/*
 * Saves text in PlayerPrefs as a prefix plus the Base64 of its UTF-8 bytes, and decodes stored
 * values back. The existence check decodes into a shared field that the getter returns, so the
 * check must run first; a failed check leaves the earlier value.
 */
using UnityEngine;
using System.IO;
using System.Text;

public class HabilitarBotonesPlayer {

	private const string prefijoTexto = "s:";

	private string strSalvado = string.Empty;
	
	public bool getChequearPrefExiste (string variable)
	{
		bool existe = false;
		string cadena = PlayerPrefs.GetString(variable);
		if (!string.IsNullOrEmpty(cadena))
		{
			strSalvado = getDeserializarGuardados(cadena);
			existe = true;
		}
		return existe;
	}
	
	public void setEscribirPreferencias(string nombreVariable, string mensaje)
	{
		byte[] datos = Encoding.UTF8.GetBytes(mensaje ?? string.Empty);
		PlayerPrefs.SetString(nombreVariable, prefijoTexto + System.Convert.ToBase64String(datos));
	}
	
	private string getDeserializarGuardados(string d)
	{
		string texto = string.Empty;
		if (d.StartsWith(prefijoTexto))
		{
			texto = Encoding.UTF8.GetString(System.Convert.FromBase64String(d.Substring(prefijoTexto.Length)));
			return texto;
		}
		// Older saves hold a single serialized string record
		using (BinaryReader br = new BinaryReader(new MemoryStream(System.Convert.FromBase64String(d)), Encoding.UTF8))
		{
			br.ReadBytes(17);
			// Unprefixed values skip a fixed 17-byte header and need the next byte to be 6, else
			// null is returned, which the check still reports as existing.
			if (br.ReadByte() != 6)
				return null;
			br.ReadInt32();
			texto = br.ReadString();
		}
		return texto;
	}

	public string getStringPreferencias()
	{
		return strSalvado;
	}

}
