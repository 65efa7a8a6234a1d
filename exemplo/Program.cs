// The host example: it does Unity's part as host. It holds the scenes (what Unity's scene files
// would hold: the objects, the scripts on them and the values the inspector would set) and feeds
// the input, one command a line on standard input. Every result comes from the scripts in src/.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;

// Registers a builder for every scene and loads abertura before any input is read, so the first
// command already acts on that scene.
Jogo.Inicia();
string comando;
// The check on fechou comes first, so once a script has called Application.Quit no further line is
// read; end of input also ends the loop.
while (!Application.fechou && (comando = Console.ReadLine()) != null)
{
  // A failing command stops only itself: an unknown object name from Acha, a number that
  // float.Parse rejects or an unknown key name prints its message, and the next line is still
  // read.
  try
  {
    Jogo.Executa(comando);
  }
  catch (Exception erro)
  {
    Console.WriteLine("erro: " + erro.Message);
  }
}
// Reached either at end of input or after a quit; the line is printed only in the second case.
if (Application.fechou)
  Console.WriteLine("Application.Quit");

public static class Jogo
{
  public static void Inicia()
  {
    // The screen-wide mark gets radius 5, so a click anywhere within 5 units of the origin hits
    // it, while versao at y 2 has no collider to catch the ray.
    Cenario("abertura", () =>
    {
      GameObject versao = Obj("versao", 0, 2);
      versao.AddComponent<TextMesh>();
      GameObject tela = Botao("tela", 0, 0);
      tela.collider.radius = 5;
      tela.AddComponent<ExibeVersao>().versao = versao;
      menu_goto_cene_after_timeout espera = tela.AddComponent<menu_goto_cene_after_timeout>();
      espera.level = "menu";
      espera.acceptClick = true;
      // Each frame lasts 0.02 s, so 3 seconds is 150 frames.
      espera.timeOutSecconds = 3;
    });
    Cenario("menu", () =>
    {
      // Return pressed on the menu goes to the track screen; every Ir target is loaded by
      // menu_goto_cene.
      Ir(Botao("jogar", 0, 2), "menu_dados_pista").triggerOnEnter = true;
      Ir(Botao("dificuldade", 0, 1), "menu_dificuldade");
      Ir(Botao("controles", 0, 0), "menu_controles");
      Ir(Botao("rotacao", 0, -1), "menu_opcoes_rotacao");
      Botao("sair", 0, -2).AddComponent<menu_finalizar>();
    });
    // Its script's Start loads menu_carregando.level, and the stub swaps scenes at the end of a
    // frame, so this screen lasts exactly one frame.
    Cenario("menu_carregando", () => Obj("carregando").AddComponent<menu_carregando>());
    Cenario("menu_dados_pista", () =>
    {
      menu_dados_pista dados = Obj("dados").AddComponent<menu_dados_pista>();
      // The preview lies flat behind the buttons, seen from above.
      dados.objPista = Obj("pista", -4.5f, 3, 100);
      dados.objPista.transform.localRotation = Quaternion.Euler(-90, 0, 0);
      dados.objNomePista = Obj("nome", 0, 4);
      dados.objNomePista.AddComponent<TextMesh>();
      dados.objVoltas = Obj("voltas", 3, -4);
      dados.objVoltas.AddComponent<TextMesh>();
      Botao("anterior", 6, 1).AddComponent<menu_dados_pista_anterior>();
      Botao("proxima", 6, 0).AddComponent<menu_dados_pista_proxima>();
      Botao("menos", 2, -4).AddComponent<menu_dados_pista_voltas_menos>();
      Botao("mais", 4, -4).AddComponent<menu_dados_pista_voltas_mais>();
      // On the track screen Return starts the race and Escape goes back to the menu.
      Ir(Botao("corre", 6, -2), "corrida").triggerOnEnter = true;
      Ir(Botao("volta", -6, -2), "menu").triggerOnEscape = true;
    });
    Cenario("menu_dificuldade", () =>
    {
      // These menus load level when ok is pressed.
      MenuDificuldade menu = Obj("menu").AddComponent<MenuDificuldade>();
      menu.facil = Botao("facil", 0, 1);
      menu.medio = Botao("medio", 0, 0);
      menu.dificil = Botao("dificil", 0, -1);
      menu.botao_ok = Botao("ok", 0, -2);
      menu.level = "menu";
    });
    Cenario("menu_controles", () =>
    {
      MenuControles menu = Obj("menu").AddComponent<MenuControles>();
      menu.virar_teclado = Botao("virar_teclado", -1, 1);
      menu.virar_inclinacao = Botao("virar_inclinacao", -1, 0);
      menu.virar_botoes = Botao("virar_botoes", -1, -1);
      menu.acelerar_teclado = Botao("acelerar_teclado", 1, 1);
      menu.acelerar_botoes = Botao("acelerar_botoes", 1, 0);
      menu.acelerar_automatico = Botao("acelerar_automatico", 1, -1);
      menu.botao_ok = Botao("ok", 0, -2);
      menu.level = "menu";
    });
    Cenario("menu_opcoes_rotacao", () =>
    {
      MenuOpcoesRotacao menu = Obj("menu").AddComponent<MenuOpcoesRotacao>();
      menu.opcao_eixo_x = Botao("eixo_x", -2, 1);
      menu.opcao_eixo_y = Botao("eixo_y", -2, 0);
      menu.opcao_eixo_z = Botao("eixo_z", -2, -1);
      menu.opcao_inverter = Botao("inverter", -2, -2);
      menu.opcao_quadrado_x = Obj("quadrado_x", 0.9f, 1);
      menu.opcao_quadrado_y = Obj("quadrado_y", 0.9f, 0);
      menu.opcao_quadrado_z = Obj("quadrado_z", 0.9f, -1);
      menu.botao_ok = Botao("ok", 0, -3);
      menu.level = "menu";
    });
    Cenario("corrida", () =>
    {
      principal corrida = Obj("principal").AddComponent<principal>();
      // A named material for principal to colour; Mostra and the tests see it by this name.
      corrida.carro = new Material { name = "carro" };
      corrida.objRefPista = Obj("pista");
      // The six cars are children of the track object, so a move command's coordinates and a car's
      // localPosition are positions on the track. They start inactive, so they get no message
      // until something activates them.
      foreach (string nome in new[] { "carroBot1", "carroBot2", "carroBot3", "carroBot4", "carroBot5", "carroPrincipal" })
      {
        GameObject carro = Obj(nome, 0, 0, 0, corrida.objRefPista.transform);
        carro.tag = "carro";
        carro.SetActive(false);
        carro.AddComponent<MoveCar>();
        carro.AddComponent<contaVoltas>();
        // Collider plus Rigidbody: the stub's Fisica only tests non-trigger colliders that have a
        // Rigidbody against triggers, so this is what lets the start piece's triggers send
        // OnTriggerEnter and OnTriggerExit to the car's scripts.
        carro.AddComponent<Collider>().radius = 1;
        carro.AddComponent<Rigidbody>().mass = 1000;
      }
      // Finds the last car made by the loop above, by its name among the track's children.
      GameObject principal = corrida.objRefPista.transform.FindChild("carroPrincipal").gameObject;
      WheelCar rodas = principal.AddComponent<WheelCar>();
      // Wheels are children of the car at x ±1 (right positive) and z ±1.5 (front positive), so
      // they turn and move with it.
      rodas.frontWheel1 = Roda("rodaFR", 1, 1.5f, principal);
      rodas.frontWheel2 = Roda("rodaFL", -1, 1.5f, principal);
      rodas.rearWheel1 = Roda("rodaRR", 1, -1.5f, principal);
      rodas.rearWheel2 = Roda("rodaRL", -1, -1.5f, principal);
      rodas.wheelFR = rodas.frontWheel1.transform;
      rodas.wheelFL = rodas.frontWheel2.transform;
      rodas.wheelRR = rodas.rearWheel1.transform;
      rodas.wheelRL = rodas.rearWheel2.transform;
      // The map sits at x 0, y 300; CameraSmoothFollow keeps its own height, so it stays at y 300
      // while it follows the car.
      GameObject mapa = Obj("mapa", 0, 300);
      mapa.AddComponent<CameraSmoothFollow>().target = principal.transform;
      // Placed at y 1000, far from every other collider, so a click on it hits nothing else.
      Botao("changeMap", 0, 1000).AddComponent<changeMap>().cameraMapa = mapa.AddComponent<Camera>();
      // No renderer or collider: this object only answers Escape.
      Ir(Obj("volta"), "menu").triggerOnEscape = true;
    });
    // Created before Cena.Carrega, which clears Cena.objetos, so these placeholders and the
    // triggers below belong to no scene and live only in Resources.modelos; moving these lines
    // after Carrega would add them to abertura.
    foreach (string nome in new[] { "reta", "curva", "waypoint", "largada" })
      Resources.modelos[nome] = new GameObject(nome);
    // The start piece's triggers overlap across the start line at its centre.
    foreach (GameObject gatilho in new[] { Obj("antes", 0, 0, -10), Obj("depois", 0, 0, 10) })
    {
      // Children of the largada placeholder, so each copy made by Instantiate brings its own two
      // triggers along.
      gatilho.transform.parent = ((GameObject) Resources.modelos["largada"]).transform;
      gatilho.AddComponent<Collider>().radius = 15;
      gatilho.collider.isTrigger = true;
    }
    // Reset so that calling Inicia again after a quit starts a fresh run.
    Application.fechou = false;
    Cena.Carrega("abertura");
  }

  /// <summary>
  /// Each command runs a frame with its input, then one more (or SEGUNDOS of them) without; mostra
  /// shows the scene after them.
  /// </summary>
  public static void Executa(string comando)
  {
    // An empty line gives no parts, so FirstOrDefault is null and falls to the help text; p[0] is
    // only read after the switch, which is never reached in that case.
    string[] p = comando.Split(' ', StringSplitOptions.RemoveEmptyEntries);
    // Invariant culture, so "0.2" reads the same whatever the machine's locale.
    float N(int i) => float.Parse(p[i], CultureInfo.InvariantCulture);
    // Frames run after the frame that carries the input.
    int quadros = 1;
    switch (p.FirstOrDefault())
    {
      case "clica":
        // The stub's camera turns a screen point into the world x and y it looks along, so placing
        // the mouse at the object's world position sends the ray through its centre.
        Input.mousePosition = Acha(p[1]).transform.position;
        Input.botao = true;
        break;
      case "toca":
        Vector3 ponto = Acha(p[1]).transform.position;
        // Same as clica but as a touch; the object's z is dropped.
        Input.toques.Add(new Touch { position = new Vector2(ponto.x, ponto.y) });
        break;
      case "tecla":
        Input.teclas.Add(Enum.Parse<KeyCode>(p[1]));
        break;
      case "inclina":
        Input.acceleration = new Vector3(N(1), N(2), N(3));
        break;
      case "espera":
        // With 0.02 s per frame, espera 2.9 gives 145 frames, and with the input frame that makes
        // 146, or 2.92 s; espera 0 runs just the one frame.
        quadros = (int) Math.Round(N(1) / Time.deltaTime);
        break;
      case "move":
        // As the physics would move it: its Rigidbody gets the velocity of that step.
        Transform objeto = Acha(p[1]).transform;
        Vector3 antes = objeto.position;
        objeto.localPosition = new Vector3(N(2), N(3), N(4));
        Rigidbody corpo = objeto.GetComponent<Rigidbody>();
        if (corpo != null)
          corpo.velocity = (objeto.position - antes) * (1 / Time.deltaTime);
        break;
      case "roda":
        WheelCollider roda = Acha(p[1]).GetComponent<WheelCollider>();
        roda.rpm = N(2);
        // Only the exact text "1" counts as touching the ground.
        roda.chao = p[3] == "1";
        break;
      case "mostra":
        break;
      default:
        Console.WriteLine("comandos: clica OBJ, toca OBJ, tecla KEYCODE, inclina X Y Z, espera SEGUNDOS, move OBJ X Y Z, roda OBJ RPM CHAO, mostra");
        return;
    }
    // The input counts for a single frame: a click, touch or key is cleared before the extra
    // frames, so none of them sees it. The extra frames stop early if a script quits.
    Cena.Quadro();
    Input.botao = false;
    Input.toques.Clear();
    Input.teclas.Clear();
    for (int i = 0; i < quadros && !Application.fechou; ++i)
      Cena.Quadro();
    if (p[0] == "mostra")
      Mostra();
  }

  /// <summary>
  /// Prints one line per object of the scene in play: name, an inactive mark, world position, Euler
  /// angles, then what each component shows. Components matching no case, such as Transform,
  /// Collider and WheelCollider, add nothing; for scripts, each public instance field is listed,
  /// and a field holding an engine object shows that object's name.
  /// </summary>
  private static void Mostra()
  {
    foreach (GameObject o in Cena.objetos)
    {
      StringBuilder linha = new StringBuilder($"{o.name}{(o.activeInHierarchy ? "" : " (inativo)")} {o.transform.position} rot {o.transform.rotation.eulerAngles}");
      foreach (Component c in o.componentes)
        linha.Append(c switch
        {
          Renderer r => " renderer " + (r.enabled ? "on" : "off"),
          TextMesh t => $" texto \"{t.text}\"",
          Rigidbody r => " velocity " + r.velocity,
          Camera camera => " camera " + (camera.enabled ? "on" : "off"),
          MonoBehaviour m => $" {m.GetType().Name}{{" + string.Join(", ", m.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance)
            .Select(f => f.Name + "=" + (f.GetValue(m) is UnityEngine.Object u ? u.name : f.GetValue(m)))) + "}",
          _ => "",
        });
      Console.WriteLine(linha);
    }
    // The saved preferences come after the objects, once per key.
    foreach (var preferencia in PlayerPrefs.valores)
      Console.WriteLine($"PlayerPrefs {preferencia.Key}={preferencia.Value}");
  }

  /// <summary>
  /// Looks only in the scene in play, and with a repeated name it gets the object created first.
  /// </summary>
  private static GameObject Acha(string nome) =>
    Cena.objetos.FirstOrDefault(o => o.name == nome) ?? throw new ArgumentException("não há " + nome);

  /// <summary>
  /// The builder runs on every load, so a scene is rebuilt from scratch each time. The camera
  /// tagged MainCamera is made first, at z -10, so Camera.main and the click raycast work in every
  /// scene.
  /// </summary>
  private static void Cenario(string nome, Action montagem) => Cena.montagens[nome] = () =>
  {
    GameObject camera = Obj("camera", 0, 0, -10);
    camera.tag = "MainCamera";
    camera.AddComponent<Camera>();
    montagem();
  };

  /// <summary>
  /// The parent is set before the position, so x, y and z are taken in the parent's space.
  /// </summary>
  private static GameObject Obj(string nome, float x = 0, float y = 0, float z = 0, Transform pai = null)
  {
    GameObject objeto = new GameObject(nome);
    objeto.transform.parent = pai;
    objeto.transform.localPosition = new Vector3(x, y, z);
    return objeto;
  }

  // A clickable mark: shown by its renderer, hit through its collider.
  private static GameObject Botao(string nome, float x, float y)
  {
    // The default collider radius is 0.5 and the buttons are 1 unit apart, so a click at one
    // button's centre never reaches its neighbour.
    GameObject botao = Obj(nome, x, y);
    botao.AddComponent<Renderer>();
    botao.AddComponent<Collider>();
    return botao;
  }

  /// <summary>
  /// The component is returned so the caller can set triggerOnEnter or triggerOnEscape.
  /// </summary>
  private static menu_goto_cene Ir(GameObject botao, string level)
  {
    menu_goto_cene ir = botao.AddComponent<menu_goto_cene>();
    ir.level = level;
    return ir;
  }

  private static WheelCollider Roda(string nome, float x, float z, GameObject carro) =>
    Obj(nome, x, 0, z, carro.transform).AddComponent<WheelCollider>();
}
