/*
 * Builds a track from a text grid and keeps its data in static fields shared by the menus and the
 * race. carregaPista resets that state, reads the grid into PQuads and finds the start arrow. It
 * computes ten start slots and then walks from the start cell in the current heading. For each
 * cell it lays a piece and a waypoint and appends a path entry, until the walk returns to the
 * start. PistaInvalida stays true unless the loop closes, and rows and cols give the grid size
 * callers use for scaling.
 */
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
  /// Length of CaminhoPista and the most cells the walk will lay.
  /// </summary>
  [NonSerialized]
  public static int MAXCAMINHO = 25535;
  /// <summary>
  /// Grid characters indexed by row, then column; holds at most 255 rows of 255 characters.
  /// </summary>
  [NonSerialized]
  public static byte[,] PQuads = new byte[255, 255];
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
  /// <summary>
  /// Index of the last filled CaminhoPista entry, or -1 when nothing was laid.
  /// </summary>
  [NonSerialized]
  public static int uboundCaminhoPista;
  /// <summary>
  /// Start slots 1 to 10 are filled; index 0 is left unused.
  /// </summary>
  [NonSerialized]
  public static Vector3[] Posicao = new Vector3[11];
  /// <summary>
  /// Start heading in degrees: 0, 90, 180 or 270, from the arrows ^ &gt; v &lt;.
  /// </summary>
  [NonSerialized]
  public static int iniDir;
  [NonSerialized]
  public static bool PistaInvalida;

  /// <summary>
  /// Asset names under Resources/pistas. Their order defines the index kept in principal.nPista.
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
  /// Reads Resources/pistas/NAME: one line a grid row, one character a quad. Builds the pieces under
  /// objPista, the path from the start piece back to it, the start direction and the grid slots.
  /// </summary>
  public static void carregaPista(GameObject objPista, string nomePista)
  {
    // The four prefabs are loaded once and kept in statics, and the reta check stands for all of
    // them.
    if (pista.prefabReta == null)
    {
      pista.prefabReta = (GameObject) Resources.Load("reta");
      pista.prefabCurva = (GameObject) Resources.Load("curva");
      pista.prefabLargada = (GameObject) Resources.Load("largada");
      pista.prefabWayPoint = (GameObject) Resources.Load("waypoint");
    }
    // Resetting all shared state first means an early return leaves an empty, invalid track
    // instead of the previous track's data.
    Array.Clear(pista.PQuads);
    Array.Clear(pista.CaminhoPista);
    Array.Clear(pista.Posicao);
    pista.rows = pista.cols = pista.iniDir = 0;
    pista.uboundCaminhoPista = -1;
    pista.PistaInvalida = true;
    TextAsset arquivo = (TextAsset) Resources.Load("pistas/" + nomePista);
    if (arquivo == null)
      return;
    // Splitting on both CR and LF and dropping empty entries accepts either line ending, and blank
    // lines do not count as rows.
    string[] linhas = arquivo.text.Split(new char[2]{ '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);
    // A heading is an index into these: north, east, south, west; its y angle is index * 90.
    int[] passoLinha = new int[4]{ -1, 0, 1, 0 };
    int[] passoColuna = new int[4]{ 0, 1, 0, -1 };
    // Stays -1 until an arrow is found. If there are several, the last one in reading order wins.
    int linha = -1;
    int coluna = 0;
    int dir = 0;
    pista.rows = linhas.Length;
    for (int r = 0; r < pista.rows; ++r)
    {
      // cols is the longest line. Shorter rows leave 0 in PQuads, which matches no piece and ends
      // the walk there.
      pista.cols = Math.Max(pista.cols, linhas[r].Length);
      for (int c = 0; c < linhas[r].Length; ++c)
      {
        pista.PQuads[r, c] = (byte) linhas[r][c];
        int seta = "^>v<".IndexOf(linhas[r][c]);
        if (seta >= 0)
        {
          linha = r;
          coluna = c;
          dir = seta;
        }
      }
    }
    if (linha < 0)
      return;
    int linhaLargada = linha;
    int colunaLargada = coluna;
    pista.iniDir = dir * 90;
    // Cells are 100 units apart and rows run toward negative z, so row 2, column 3 sits at (300,
    // 0, -200).
    Vector3 largada = new Vector3(coluna * 100, 0.0f, -linha * 100);
    // Two abreast, 15 either side of the centre line: the first pair 40 behind the line, each next
    // pair 20 further back.
    for (int slot = 1; slot <= 10; ++slot)
      pista.Posicao[slot] = largada + Quaternion.Euler(0.0f, pista.iniDir, 0.0f) * new Vector3(slot % 2 == 1 ? -15f : 15f, 0.0f, -40 - 20 * ((slot - 1) / 2));
    // Counts the pieces laid so far and gives the next CaminhoPista index.
    int quads = 0;
    do
    {
      // Leaving the grid stops the build with the track invalid. Pieces already made stay under
      // objPista.
      if (linha < 0 || coluna < 0 || linha >= pista.rows || coluna >= pista.cols)
        return;
      // The start cell holds the arrow itself, which the quads == 0 branch handles.
      char peca = (char) pista.PQuads[linha, coluna];
      int entrada = dir;
      GameObject prefab = pista.prefabReta;
      // A straight lies along its line: 0 north-south, 90 east-west.
      int angulo = dir % 2 * 90;
      if (peca == '/' || peca == '\\')
      {
        // Heading east, '/' turns north and '\' turns south. A curve at angle a joins the sides
        // at headings a and a + 90.
        dir = peca == '/' ? dir ^ 1 : 3 - dir;
        prefab = pista.prefabCurva;
        // lado is the side of entry. Heading east (1) through '/' gives lado 3 and dir 0. Since (3
        // + 1) % 4 == 0, the angle is 270, joining west and north.
        int lado = (entrada + 2) % 4;
        angulo = ((lado + 1) % 4 == dir ? lado : dir) * 90;
      }
      else if (quads == 0)
      {
        prefab = pista.prefabLargada;
        angulo = pista.iniDir;
      }
      else if (peca != (dir % 2 == 1 ? '-' : '|'))
        return;
      Vector3 pos = new Vector3(coluna * 100, 0.0f, -linha * 100);
      pista.criaPecaPista(objPista, prefab, pos, Quaternion.Euler(0.0f, angulo, 0.0f));
      // The waypoint faces the heading on leaving the cell, which after a curve is the new
      // direction.
      pista.criaPecaPista(objPista, pista.prefabWayPoint, pos, Quaternion.Euler(0.0f, dir * 90, 0.0f));
      pistaCaminhoPista ponto = new pistaCaminhoPista();
      ponto.left = coluna * 100;
      // left and Top are unscaled grid offsets. Top stays positive, while the z position above is
      // negated.
      ponto.Top = linha * 100;
      ponto.Angulo = dir * 90;
      // Curves get 50 in Velocidade and all other pieces 100.
      ponto.Velocidade = prefab == pista.prefabCurva ? 50 : 100;
      pista.CaminhoPista[quads] = ponto;
      // Set before the increment, so it always names the last stored entry.
      pista.uboundCaminhoPista = quads++;
      linha += passoLinha[dir];
      coluna += passoColuna[dir];
    }
    while (quads < pista.MAXCAMINHO && (linha != linhaLargada || coluna != colunaLargada));
    // Only a return to the start cell makes the track valid; reaching MAXCAMINHO does not.
    pista.PistaInvalida = linha != linhaLargada || coluna != colunaLargada;
  }

  public static void criaPecaPista(GameObject objPista, GameObject prefab, Vector3 pos, Quaternion rot)
  {
    // Pieces use local values under objPista, so they follow any scale the caller later sets on
    // it.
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
