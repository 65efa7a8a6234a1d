using System;
using Boo.Lang.Runtime;
using Boo.Lang;
using UnityEngine;
using UnityScript.Scripting.Pipeline;
using UnityScript.Scripting;

[Serializable]
public class pista : MonoBehaviour
{
  /// <summary>
  /// This caps the length of CaminhoPista.
  /// </summary>
  [NonSerialized]
  public static int MAXCAMINHO = 25535;
  /// <summary>
  /// A 255x255 grid, so both rows and cols must stay under 255.
  /// </summary>
  [NonSerialized]
  public static byte[,] PQuads = (byte[,]) Array.CreateInstance(typeof (byte), 255, 255);
  [NonSerialized]
  public static pistaCaminhoPista[] CaminhoPista = new pistaCaminhoPista[pista.MAXCAMINHO];
  [NonSerialized]
  public static GameObject prefabReta;
  [NonSerialized]
  public static GameObject prefabCurva;
  [NonSerialized]
  public static GameObject prefabLargada;
  [NonSerialized]
  public static GameObject prefabWayPoint;
  [NonSerialized]
  public static int rows;
  [NonSerialized]
  public static int cols;
  [NonSerialized]
  public static int uboundCaminhoPista;
  /// <summary>
  /// The slots are indexed by grid position; principal.adiciona starts at 1, so index 0 is not used
  /// by it.
  /// </summary>
  [NonSerialized]
  public static Vector3[] Posicao = new Vector3[11];
  [NonSerialized]
  public static int iniDir;
  [NonSerialized]
  public static bool PistaInvalida;

  /// <summary>
  /// The order of this list is the index stored in principal.nPista, so reordering it changes which
  /// track a saved index selects.
  /// </summary>
  public static string[] getNomesPistas() => new string[15]
  {
    "pista0",
    "pista1",
    "pista2",
    "pista3",
    "nova",
    "nova2",
    "Teodoro",
    "sorte",
    "supernova",
    "tijolo_celular1990",
    "FACINHO",
    "kamikase",
    "Olavo",
    "gervasio",
    "natal"
  };

  /// <summary>
  /// The piece is parented to the track first so that position and rotation are local to it; the
  /// scale is reset to unit size.
  /// </summary>
  public static void criaPecaPista(GameObject objPista, GameObject prefab, Vector3 pos, Quaternion rot)
  {
    GameObject gameObject = (GameObject) UnityEngine.Object.Instantiate(prefab);
    gameObject.transform.parent = objPista.transform;
    gameObject.transform.localPosition = pos;
    gameObject.transform.localRotation = rot;
    gameObject.transform.localScale = new Vector3(1f, 1f, 1f);
  }

  public virtual void Main()
  {
  }
}
