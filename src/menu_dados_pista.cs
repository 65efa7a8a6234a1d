/*
 * Shows the name at index principal.nPista and the lap count principal.voltas, and builds a scaled
 * preview of that track under objPista. The static methods step the index with wrap-around. Every
 * change reloads the "menu_dados_pista" scene, so Start redraws everything from the shared
 * statics.
 */
using System;
using Boo.Lang.Runtime;
using Boo.Lang;
using UnityEngine;
using UnityScript.Scripting.Pipeline;
using UnityScript.Scripting;

[Serializable]
public class menu_dados_pista : MonoBehaviour
{
  public GameObject objPista;
  public GameObject objNomePista;
  public GameObject objVoltas;
  /// <summary>
  /// Filled on demand by the static methods, which can run before any Start has set it.
  /// </summary>
  [NonSerialized]
  public static string[] nomesPistas;

  public virtual void Start()
  {
    menu_dados_pista.nomesPistas = pista.getNomesPistas();
    string nomePista = menu_dados_pista.nomesPistas[principal.nPista];
    this.objNomePista.GetComponent<TextMesh>().text = nomePista;
    this.objVoltas.GetComponent<TextMesh>().text = "" + principal.voltas;
    pista.carregaPista(this.objPista, nomePista);
    // Fits the grid into 9 by 6 units with pieces 100 apart. For example, 12 rows and 9 columns
    // give min(0.5, 1.0) * 0.01 = 0.005.
    float proporcaoLinhas = 6f / pista.rows;
    float proporcaoColunas = 9f / pista.cols;
    float menor = proporcaoLinhas <= proporcaoColunas ? proporcaoLinhas : proporcaoColunas;
    float escala = menor * 0.01f;
    this.objPista.transform.localScale = new Vector3(escala, escala, escala);
  }

  public static void ProximaPista()
  {
    // Wraps to 0 past the last name. With 15 names, index 14 goes to 15 and is reset to 0.
    ++principal.nPista;
    if (menu_dados_pista.nomesPistas == null)
      menu_dados_pista.nomesPistas = pista.getNomesPistas();
    if (principal.nPista >= menu_dados_pista.nomesPistas.Length)
      principal.nPista = 0;
    Application.LoadLevel("menu_dados_pista");
  }

  public static void PistaAnterior()
  {
    // Steps back, wrapping from -1 to the last index.
    --principal.nPista;
    if (menu_dados_pista.nomesPistas == null)
      menu_dados_pista.nomesPistas = pista.getNomesPistas();
    if (principal.nPista < 0)
      principal.nPista = menu_dados_pista.nomesPistas.Length - 1;
    Application.LoadLevel("menu_dados_pista");
  }

  public virtual void Main()
  {
  }
}
