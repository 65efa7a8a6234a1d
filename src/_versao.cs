using UnityEngine;


// A ÚLTIMA VERSÃO ESTÁ AQUI!
[System.Serializable]
public class _versao : MonoBehaviour {
	/// <summary>
	/// Static, so it is read as _versao.versao without any instance.
	/// </summary>
	[System.NonSerialized]
	static public string versao = "1.8.6"; // versão de 0.1.0 até 10

}
