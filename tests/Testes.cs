// Drives the scenes of exemplo/ through the stand-in's frames, mostly with the example's own commands.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Every test class derives from this. xUnit builds a new instance for each test, so this
/// constructor runs before every test. The assembly attribute keeps tests serial because Cena,
/// Input, PlayerPrefs and the game's statics are shared by all of them.
/// </summary>
public class Jogada
{
  // Every test starts the example afresh, with nothing saved and the statics at their first values.
  public Jogada()
  {
    PlayerPrefs.DeleteAll();
    principal.nPista = 0;
    principal.voltas = 2;
    principal.corPrincipal = new Color(0, 0, 0);
    changeMap.ordinal = 0;
    // Comes last so the first scene is built with the values reset above.
    Jogo.Inicia();
  }

  /// <summary>
  /// Goes through the same path as standard input, but without the host loop's try, so an error
  /// fails the test.
  /// </summary>
  protected static void Faz(params string[] comandos)
  {
    foreach (string comando in comandos)
      Jogo.Executa(comando);
  }

  /// <summary>
  /// Skips menu_carregando and runs one frame, so every script's Start has run before the test
  /// looks.
  /// </summary>
  protected static void Abre(string cena)
  {
    Cena.Carrega(cena);
    Cena.Quadro();
  }

  protected static GameObject Obj(string nome) => Cena.objetos.First(o => o.name == nome);
  protected static T Script<T>(string nome) where T : Component => Obj(nome).GetComponent<T>();
  protected static string Texto(string nome) => Script<TextMesh>(nome).text;
  /// <summary>
  /// The renderer's enabled state is what marks the chosen option.
  /// </summary>
  protected static bool[] Marcas(params string[] nomes) => nomes.Select(n => Obj(n).renderer.enabled).ToArray();
  protected static bool Perto(Vector3 a, Vector3 b) => (a - b).magnitude < 0.01f;
}

public class Menus : Jogada
{
  [Fact]
  public void AberturaMostraAVersao()
  {
    // One frame, so ExibeVersao's Start has filled the text.
    Faz("espera 0");
    Assert.Equal("1.8.6", Texto("versao"));
  }

  [Fact]
  public void AberturaPassaAoMenuDepoisDoTempoOuComUmClique()
  {
    // 146 frames (2.92 s) is short of the timeout; espera 0.2 adds 11 frames, for 3.14 s in all.
    Faz("espera 2.9");
    Assert.Equal("abertura", Cena.atual);
    Faz("espera 0.2");
    Assert.Equal("menu", Cena.atual);
    Jogo.Inicia();
    // A click takes two frames: the first loads menu_carregando and the second loads menu, so the
    // scene has changed by the end of the command.
    Faz("clica tela");
    Assert.Equal("menu", Cena.atual);
  }

  [Fact]
  public void AberturaIgnoraCliqueSemAcceptClick()
  {
    Faz("espera 0");
    // Cleared after the first frame, so the click that follows must be ignored.
    Script<menu_goto_cene_after_timeout>("tela").acceptClick = false;
    Faz("clica tela");
    Assert.Equal("abertura", Cena.atual);
  }

  [Fact]
  public void BotaoToqueEnterEEscapeVaoPelaTelaDeCarregamento()
  {
    Abre("menu");
    Faz("clica dificuldade");
    // After the same two frames, menu_carregando.level still holds the target.
    Assert.Equal(("menu_dificuldade", "menu_dificuldade"), (Cena.atual, menu_carregando.level));
    Abre("menu");
    Faz("toca controles");
    Assert.Equal("menu_controles", Cena.atual);
    Abre("menu");
    Faz("tecla Return");
    Assert.Equal("menu_dados_pista", Cena.atual);
    Faz("tecla Escape");
    Assert.Equal("menu", Cena.atual);
  }

  [Fact]
  public void CarregamentoAbreACenaDada()
  {
    menu_carregando.level = "menu_controles";
    Abre("menu_carregando");
    Assert.Equal("menu_controles", Cena.atual);
  }

  [Fact]
  public void SaiComCliqueOuToque()
  {
    Abre("menu");
    Faz("clica sair");
    Assert.True(Application.fechou);
    // Inicia resets fechou, so the touch is checked on its own.
    Jogo.Inicia();
    Abre("menu");
    Faz("toca sair");
    Assert.True(Application.fechou);
  }

  [Fact]
  public void DificuldadeMostraMarcaEGrava()
  {
    // As these assertions expect, levels 6, 8 and 10 stand for facil, medio and dificil, and
    // Return acts as ok.
    PlayerPrefs.SetInt("nivel", 8);
    Abre("menu_dificuldade");
    Assert.Equal(new[] { false, true, false }, Marcas("facil", "medio", "dificil"));
    Faz("clica facil", "clica ok");
    Assert.Equal((6, "menu"), (PlayerPrefs.GetInt("nivel"), Cena.atual));
    Abre("menu_dificuldade");
    Assert.Equal(new[] { true, false, false }, Marcas("facil", "medio", "dificil"));
    Faz("clica dificil", "tecla Return");
    Assert.Equal(10, PlayerPrefs.GetInt("nivel"));
  }

  [Fact]
  public void DificuldadeSemNivelMarcaDificil()
  {
    // Nothing saved: GetInt gives 0, and dificil is marked.
    Abre("menu_dificuldade");
    Assert.Equal(new[] { false, false, true }, Marcas("facil", "medio", "dificil"));
  }

  [Fact]
  public void ControlesGravamEVoltamMarcados()
  {
    string[] marcas = { "virar_teclado", "virar_inclinacao", "virar_botoes", "acelerar_teclado", "acelerar_botoes", "acelerar_automatico" };
    Abre("menu_controles");
    // With nothing saved, inclinacao and botoes are marked; the choices are then saved as "T" and
    // "A".
    Assert.Equal(new[] { false, true, false, false, true, false }, Marcas(marcas));
    Faz("clica virar_teclado", "clica acelerar_automatico", "clica ok");
    Assert.Equal(("T", "A"), (PlayerPrefs.GetString("virar"), PlayerPrefs.GetString("acelerar")));
    Abre("menu_controles");
    Assert.Equal(new[] { true, false, false, false, false, true }, Marcas(marcas));
  }

  [Fact]
  public void RotacaoSegueAInclinacaoGravaEVoltaMarcada()
  {
    double[] Xs() => new[] { "quadrado_x", "quadrado_y", "quadrado_z" }.Select(n => Math.Round(Obj(n).transform.position.x, 3)).ToArray();
    Abre("menu_opcoes_rotacao");
    // Tilt (1, 0, -1) puts the squares at x 1.8, 0.9 and 0, that is 0.9 per unit of each component
    // from their start at 0.9; inverter mirrors them.
    Faz("inclina 1 0 -1");
    Assert.Equal(new[] { 1.8, 0.9, 0 }, Xs());
    Faz("clica inverter");
    Assert.Equal(new[] { 0, 0.9, 1.8 }, Xs());
    Faz("clica eixo_z", "clica ok");
    Assert.Equal(("z", 1), (PlayerPrefs.GetString("rotacao_eixo"), PlayerPrefs.GetInt("rotacao_inverter")));
    Abre("menu_opcoes_rotacao");
    Assert.Equal(new[] { false, false, true, true }, Marcas("eixo_x", "eixo_y", "eixo_z", "inverter"));
    // A second click on inverter clears its mark.
    Faz("clica inverter");
    Assert.False(Obj("inverter").renderer.enabled);
  }

  [Fact]
  public void VoltasVaoDe1A8()
  {
    principal.voltas = 7;
    Abre("menu_dados_pista");
    // From 7, two steps up stop at 8; from 1, a step down stays at 1.
    Faz("clica mais", "tecla RightArrow");
    Assert.Equal("8", Texto("voltas"));
    principal.voltas = 1;
    Faz("tecla LeftArrow");
    Assert.Equal("1", Texto("voltas"));
  }
}

public class Pistas : Jogada
{
  [Fact]
  public void TelaDaPistaMostraCadaPistaEDaAVolta()
  {
    Abre("menu_dados_pista");
    // pista0 has 8 path points, with one piece and one waypoint each, which makes 16 children; the
    // preview is drawn at scale 0.02.
    Assert.Equal((0.02f, 16), (Obj("pista").transform.localScale.x, Obj("pista").transform.filhos.Count));
    List<string> nomes = new List<string>();
    // Clicking proxima once per name visits every track and ends back on the first; UpArrow and
    // DownArrow step away and back.
    foreach (string nome in pista.getNomesPistas())
    {
      nomes.Add(Texto("nome"));
      Assert.False(pista.PistaInvalida);
      Faz("clica proxima");
    }
    Assert.Equal(pista.getNomesPistas(), nomes);
    Assert.Equal("pista0", Texto("nome"));
    Faz("tecla UpArrow");
    Assert.Equal("natal", Texto("nome"));
    Faz("tecla DownArrow");
    Assert.Equal("pista0", Texto("nome"));
  }

  [Fact]
  public void CarregaGradePecasCaminhoEGrelha()
  {
    GameObject objPista = new GameObject("pista");
    pista.carregaPista(objPista, "pista0");
    // pista0 is a 3 by 3 grid with '>' at row 0, column 1, starting at 90 degrees.
    Assert.Equal((3, 3, '>', false, 90), (pista.rows, pista.cols, (char) pista.PQuads[0, 1], pista.PistaInvalida, pista.iniDir));
    pistaCaminhoPista curva = pista.CaminhoPista[1];
    // Eight points, 0 to 7. Point 1 is the curve at left 200 and Top 0, facing 180, and slower
    // than the first. Grid slots 1 and 4 sit at (60, 0, 15) and (40, 0, -15).
    Assert.Equal((7, 200, 0, 180), (pista.uboundCaminhoPista, curva.left, curva.Top, curva.Angulo));
    Assert.True(curva.Velocidade < pista.CaminhoPista[0].Velocidade);
    Assert.True(Perto(new Vector3(60, 0, 15), pista.Posicao[1]) && Perto(new Vector3(40, 0, -15), pista.Posicao[4]));
    // A piece and a waypoint for each quad of the path; the curve at row 0, column 2 joins west and south.
    Transform[] pecas = objPista.transform.filhos.ToArray();
    // Index 2 is the piece at the curve point, CaminhoPista[1], whose x is 200.
    Assert.Equal((16, "largada", "curva"), (pecas.Length, pecas[0].gameObject.name, pecas[2].gameObject.name));
    Assert.Equal((90d, 200f, 180d), (Math.Round(pecas[0].localRotation.eulerAngles.y), pecas[2].localPosition.x, Math.Round(pecas[2].localRotation.eulerAngles.y)));
    // On pista1 the path turns left: the curve at row 0, column 0 joins east and south.
    pista.carregaPista(objPista = new GameObject("pista"), "pista1");
    Assert.Equal(90d, Math.Round(objPista.transform.filhos[4].localRotation.eulerAngles.y));
  }

  [Theory]
  [InlineData("-<")]
  [InlineData(">|")]
  [InlineData(null)]
  public void CaminhoQueNaoFechaMarcaPistaInvalida(string linha)
  {
    // Written where Resources.Load looks, in Resources under the build output. It is deleted first
    // so a file left by another case cannot remain; the null case leaves no file, so Load finds
    // nothing.
    string arquivo = Path.Combine(AppContext.BaseDirectory, "Resources", "pistas", "quebrada.txt");
    File.Delete(arquivo);
    if (linha != null)
      File.WriteAllText(arquivo, linha);
    // Loading a good track first makes PistaInvalida false, so the assertion shows that the broken
    // track sets it.
    pista.carregaPista(new GameObject("pista"), "pista0");
    pista.carregaPista(new GameObject("pista"), "quebrada");
    Assert.True(pista.PistaInvalida);
  }
}

public class Corridas : Jogada
{
  /// <summary>
  /// Same names and order as the host creates; car i takes grid slot i + 1.
  /// </summary>
  private static readonly string[] carros = { "carroBot1", "carroBot2", "carroBot3", "carroBot4", "carroBot5", "carroPrincipal" };

  private static int[] Posicoes(params string[] nomes) => nomes.Select(n => Script<MoveCar>(n).posicao).ToArray();

  // Moves a car along the x axis of pista0, whose start line is at x 100, or to a point on it.
  private static void Move(string carro, params int[] xs)
  {
    // Each step sets a velocity through the host, as the physics would.
    foreach (int x in xs)
      Faz($"move {carro} {x} 0 0");
  }

  [Fact]
  public void LargadaComACorAPistaEOsCarrosNaGrelha()
  {
    PlayerPrefs.SetString("cor_carro_principal_R", "0.5");
    PlayerPrefs.SetString("cor_carro_principal_G", "0.25");
    PlayerPrefs.SetString("cor_carro_principal_B", "1");
    Abre("menu_dados_pista");
    // Return takes two frames to reach corrida through menu_carregando; espera 0 runs one frame
    // there, so the cars' Start has run.
    Faz("tecla Return", "espera 0");
    Assert.Equal(new Color(0.5f, 0.25f, 1), Script<principal>("principal").carro.GetColor("_Color"));
    for (int i = 0; i < carros.Length; ++i)
    {
      Transform carro = Obj(carros[i]).transform;
      Assert.True(carro.gameObject.activeSelf && Perto(pista.Posicao[i + 1], carro.localPosition));
      Assert.Equal(90, Math.Round(carro.localRotation.eulerAngles.y));
    }
    // Leaving the static colour set and opening the race again saves it as strings.
    principal.corPrincipal = new Color(0.75f, 0, 0);
    Abre("corrida");
    Assert.Equal("0.75", PlayerPrefs.GetString("cor_carro_principal_R"));
  }

  [Fact]
  public void PosicoesPorVoltasPontoEDistancia()
  {
    Abre("corrida");
    // Before moving, the last point reached is the last point of the path.
    Assert.Equal(pista.uboundCaminhoPista, Script<MoveCar>("carroPrincipal").getPonto());
    // Crossing x 100 puts the only moving car first; carroBot5 then gets further, to x 160.
    Move("carroPrincipal", 80, 100, 120);
    Assert.Equal(1, Script<MoveCar>("carroPrincipal").posicao);
    Move("carroBot5", 80, 100, 120, 160);
    Assert.Equal(new[] { 1, 2 }, Posicoes("carroBot5", "carroPrincipal"));
    Move("carroPrincipal", 160);
    // At x 160 both cars are within 50 of point 1, at (200, 0, 0), so both have reached it. From
    // that point the player is 40 away and carroBot5 only 20, so the player now ranks ahead.
    Faz("move carroPrincipal 200 0 -40", "move carroBot5 200 0 -20");
    Assert.Equal(new[] { 2, 1 }, Posicoes("carroBot5", "carroPrincipal"));
  }

  [Fact]
  public void TresCarrosFicamNaOrdemDasVoltas()
  {
    Abre("corrida");
    foreach (string nome in carros.Skip(3))
      Obj(nome).SetActive(false);
    // With three active cars, 2 laps beats 1 beats 0.
    Script<contaVoltas>("carroBot1").voltas = 1;
    Script<contaVoltas>("carroBot3").voltas = 2;
    principal.CalculaPosicoes();
    Assert.Equal(new[] { 2, 3, 1 }, Posicoes("carroBot1", "carroBot2", "carroBot3"));
  }

  [Fact]
  public void FimDaCorridaCongelaAsPosicoes()
  {
    principal.voltas = 1;
    Abre("corrida");
    // Going back to x 40 leaves the start line, so crossing again makes it 2 laps, more than the 1
    // chosen, which ends the race.
    Move("carroPrincipal", 80, 100, 120, 40, 80, 100, 120);
    Assert.True(principal.CorridaTerminou);
    int[] antes = Posicoes(carros);
    Move("carroBot5", 80, 100, 120, 40, 80, 100, 120, 40, 80, 100);
    // Positions no longer change after the end, even though carroBot5 keeps racing.
    Assert.Equal(antes, Posicoes(carros));
  }

  [Fact]
  public void VoltaContaAoCruzarALinhaESaiDeRe()
  {
    Abre("corrida");
    contaVoltas voltas = Script<contaVoltas>("carroPrincipal");
    Move("carroPrincipal", 80, 100);
    Assert.Equal(1, voltas.voltas);
    Assert.NotEqual(default, voltas.tempos[0]);
    // Backing over the line undoes the lap.
    Move("carroPrincipal", 120, 140, 120, 100, 80, 60);
    Assert.Equal(0, voltas.voltas);
  }

  [Fact]
  public void RodasGiramEOCarroNoChaoEEmpurradoParaBaixo()
  {
    Abre("corrida");
    Move("carroPrincipal", 40);
    Rigidbody corpo = Script<Rigidbody>("carroPrincipal");
    Vector3 antes = corpo.velocity;
    Faz("roda rodaFR 100 0");
    // 100 rpm is 600 degrees a second, so 12 degrees in each of the command's two frames, 24 in
    // all; off the ground, the body's velocity is unchanged.
    Assert.Equal((antes, 24d), (corpo.velocity, Math.Round(Obj("rodaFR").transform.localRotation.eulerAngles.x)));
    Faz("roda rodaRL 100 1");
    // A rear wheel on the ground pushes only downward: the horizontal velocity is unchanged within
    // 0.01.
    Assert.True(corpo.velocity.y < 0 && Perto(antes, corpo.velocity - new Vector3(0, corpo.velocity.y, 0)));
  }

  [Fact]
  public void MapaTrocaDeModoACadaCliqueESegueOCarro()
  {
    Abre("corrida");
    Camera mapa = Script<Camera>("mapa");
    CameraSmoothFollow segue = Script<CameraSmoothFollow>("mapa");
    float longe = (mapa.transform.position - Obj("carroPrincipal").transform.position).magnitude;
    // Three clicks cycle through distance 1, then the map off, then back to the first mode.
    Assert.Equal((true, 0f), (mapa.enabled, segue.distance));
    Faz("clica changeMap");
    Assert.Equal((true, 1f), (mapa.enabled, segue.distance));
    Faz("clica changeMap");
    Assert.False(mapa.enabled);
    Faz("clica changeMap");
    Assert.Equal((true, 0f), (mapa.enabled, segue.distance));
    // Each frame closes 6% of the gap (3 × 0.02) at constant height, so after these frames the map
    // is nearer the car and still at y 300.
    Assert.True((mapa.transform.position - Obj("carroPrincipal").transform.position).magnitude < longe);
    Assert.Equal(300, mapa.transform.position.y);
  }
}
