/*
 * Starts a race scene and re-ranks the cars on every physics step. Start stores itself and the
 * track root in statics and restores and saves the player car's colour. It resets the race flags
 * and sets three countdown times one, two and three seconds ahead, with the race start equal to
 * the third. It then builds the selected track and places five bots and the player car on start
 * slots 1 to 6. CalculaPosicoes reassigns MoveCar.posicao by comparing laps, path point and
 * Carrinho_DistPonto.
 */
using System;
using System.Text;
using Boo.Lang.Runtime;
using Boo.Lang;
using UnityEngine;
using UnityScript.Lang;
using UnityScript.Scripting.Pipeline;
using UnityScript.Scripting;

[Serializable]
public class principal : MonoBehaviour
{
  public Material carro;
  [NonSerialized]
  public static Color corPrincipal = new Color(0.0f, 0.0f, 0.0f, 1f);
  [NonSerialized]
  public static string nomePrincipal = "";
  [NonSerialized]
  public static GameObject objPista;
  public GameObject objRefPista;
  [NonSerialized]
  public static int nPista;
  [NonSerialized]
  public static string[] nomesPistas;
  /// <summary>
  /// Lap count for the race, kept between 1 and 8 by the lap buttons.
  /// </summary>
  [NonSerialized]
  public static int voltas = 2;
  [NonSerialized]
  public static DateTime inicioCorrida;
  [NonSerialized]
  public static DateTime tempoContagem1;
  [NonSerialized]
  public static DateTime tempoContagem2;
  [NonSerialized]
  public static DateTime tempoContagem3;
  [NonSerialized]
  public static bool Valendo;
  [NonSerialized]
  public static int QtdCarros;
  [NonSerialized]
  public static bool CorridaTerminou;
  [NonSerialized]
  public static principal instance;

  public static principal getInstance() => principal.instance;

  public virtual void Start()
  {
    principal.instance = this;
    principal.objPista = this.objRefPista;
    if (principal.corPrincipal == new Color(0.0f, 0.0f, 0.0f, 1f))
      this.lePreferenciaCor();
    this.carro.SetColor("_Color", principal.corPrincipal);
    // Saving right after loading keeps the stored strings equal to the material's current colour.
    this.gravaPreferenciaCor();
    principal.Valendo = false;
    principal.CorridaTerminou = false;
    principal.QtdCarros = 0;
    // All four times come from one DateTime.Now, so the steps are exactly one second apart.
    DateTime now = DateTime.Now;
    principal.tempoContagem1 = now.AddSeconds(1.0);
    principal.tempoContagem2 = now.AddSeconds(2.0);
    principal.tempoContagem3 = now.AddSeconds(3.0);
    principal.inicioCorrida = now.AddSeconds(3.0);
    PlayerPrefs.SetString("nome_principal", principal.nomePrincipal);
    principal.nomesPistas = pista.getNomesPistas();
    // The track must be built before any car is placed, because adiciona reads pista.Posicao and
    // pista.iniDir.
    pista.carregaPista(principal.objPista, principal.nomesPistas[principal.nPista]);
    // Each call raises QtdCarros first, so the bots take slots 1 to 5 and the player car takes
    // slot 6.
    this.adiciona("carroBot1");
    this.adiciona("carroBot2");
    this.adiciona("carroBot3");
    this.adiciona("carroBot4");
    this.adiciona("carroBot5");
    this.adiciona("carroPrincipal");
  }

  public virtual void lePreferenciaCor()
  {
    float vermelho = (float) UnityBuiltins.parseFloat(PlayerPrefs.GetString("cor_carro_principal_R"));
    float verde = (float) UnityBuiltins.parseFloat(PlayerPrefs.GetString("cor_carro_principal_G"));
    float azul = (float) UnityBuiltins.parseFloat(PlayerPrefs.GetString("cor_carro_principal_B"));
    Color color = new Color(vermelho, verde, azul);
    principal.corPrincipal = color;
    this.carro.SetColor("_Color", color);
  }

  public virtual void gravaPreferenciaCor()
  {
    Color color = this.carro.GetColor("_Color");
    // Components are stored as ToString text, which lePreferenciaCor parses back with parseFloat.
    string vermelho = color.r.ToString();
    string verde = color.g.ToString();
    string azul = color.b.ToString();
    PlayerPrefs.SetString("cor_carro_principal_R", vermelho);
    PlayerPrefs.SetString("cor_carro_principal_G", verde);
    PlayerPrefs.SetString("cor_carro_principal_B", azul);
  }

  public virtual void adiciona(string nomeCarro)
  {
    ++principal.QtdCarros;
    // The car is found by name among the track object's direct children and activated before it is
    // moved.
    Transform transform = principal.objPista.transform.FindChild(nomeCarro);
    transform.gameObject.SetActive(true);
    // The running count is both the start slot and the car's first posicao.
    transform.localPosition = pista.Posicao[principal.QtdCarros];
    Quaternion rotacao = transform.localRotation;
    Vector3 angulos = rotacao.eulerAngles;
    // Only the yaw is replaced with the start heading; the car's other angles are kept.
    angulos.y = pista.iniDir;
    rotacao.eulerAngles = angulos;
    transform.localRotation = rotacao;
    transform.GetComponent<MoveCar>().posicao = principal.QtdCarros;
  }

  public virtual void FixedUpdate() => principal.CalculaPosicoes();

  public static void CalculaPosicoes()
  {
    GameObject carro = null;
    GameObject outroCarro = null;
    MoveCar moveCarro = null;
    MoveCar moveOutro = null;
    int voltasCarro = 0;
    int voltasOutro = 0;
    int pontoCarro = 0;
    int pontoOutro = 0;
    int distCarro = 0;
    int distOutro = 0;
    GameObject[] carros = GameObject.FindGameObjectsWithTag("carro");
    // Once CorridaTerminou is set, every posicao keeps its last value.
    if (principal.CorridaTerminou)
      return;
    // First numbers the cars in the order FindGameObjectsWithTag returns them: active cars get 1,
    // 2, 3 and so on, inactive ones 0.
    principal.QtdCarros = 0;
    foreach (GameObject item in carros)
    {
      carro = item;
      moveCarro = carro.transform.GetComponent<MoveCar>();
      if (carro.activeSelf)
      {
        moveCarro.posicao = ++principal.QtdCarros;
      }
      else
      {
        moveCarro.posicao = 0;
      }
    }
    for (int index1 = 0; index1 < carros.Length; ++index1)
    {
      carro = carros[index1];
      moveCarro = carro.transform.GetComponent<MoveCar>();
      voltasCarro = moveCarro.getVoltas();
      pontoCarro = moveCarro.getPonto();
      distCarro = moveCarro.Carrinho_DistPonto;
      for (int index2 = 0; index2 < carros.Length; ++index2)
      {
        outroCarro = carros[index2];
        moveOutro = outroCarro.transform.GetComponent<MoveCar>();
        voltasOutro = moveOutro.getVoltas();
        pontoOutro = moveOutro.getPonto();
        distOutro = moveOutro.Carrinho_DistPonto;
        // outroCarro is ahead with more laps, or with equal laps and a later point, or at the same
        // point with a larger Carrinho_DistPonto. If it is ahead but holds a higher number, the
        // two swap. For example, A has 2 laps and holds 1, B has 3 laps and holds 2, so B gets 1
        // and A gets 2.
        if ((voltasOutro == voltasCarro && pontoOutro == pontoCarro && distOutro > distCarro || (voltasOutro == voltasCarro && pontoOutro > pontoCarro || voltasOutro > voltasCarro)) && moveOutro.posicao > moveCarro.posicao)
        {
          int posicaoTemp = moveOutro.posicao;
          moveOutro.posicao = moveCarro.posicao;
          moveCarro.posicao = posicaoTemp;
        }
      }
    }
  }

  public virtual void Main()
  {
  }
}
