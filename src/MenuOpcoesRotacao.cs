/*
 * Sets the saved rotation axis and invert flag, and shows live accelerometer readings as three
 * sliding indicators. Start marks the stored "rotacao_eixo" ("x", "y" or "z") and the
 * "rotacao_inverter" flag. Each frame the indicators move in proportion to the acceleration
 * components, mirrored while invert is on. Clicks pick one axis or toggle invert, and Return or OK
 * saves both and loads the configured level through menu_goto_cene.go.
 */
using System;
using System.Text;
using Boo.Lang.Runtime;
using Boo.Lang;
using UnityEngine;
using UnityScript.Scripting.Pipeline;
using UnityScript.Scripting;

[Serializable]
public class MenuOpcoesRotacao : MonoBehaviour
{
  public GameObject opcao_eixo_x;
  public GameObject opcao_eixo_y;
  public GameObject opcao_eixo_z;
  public GameObject opcao_inverter;
  public GameObject opcao_quadrado_x;
  public GameObject opcao_quadrado_y;
  public GameObject opcao_quadrado_z;
  public GameObject botao_ok;
  public string level;

  public virtual void Start() => this.lePreferencias();

  public virtual void lePreferencias()
  {
    this.desmarcaTodos();
    // Any value other than "y" or "z", including a missing key, selects the x axis.
    if (PlayerPrefs.GetString("rotacao_eixo") == "y")
      this.opcao_eixo_y.renderer.enabled = true;
    else if (PlayerPrefs.GetString("rotacao_eixo") == "z")
      this.opcao_eixo_z.renderer.enabled = true;
    else
      this.opcao_eixo_x.renderer.enabled = true;
    // The flag is stored as an int, and any positive value counts as on.
    if (PlayerPrefs.GetInt("rotacao_inverter") > 0)
      this.opcao_inverter.renderer.enabled = true;
    else
      this.opcao_inverter.renderer.enabled = false;
  }

  /// <summary>
  /// The x axis is checked last, so if several axis markers were enabled, "x" would be the one
  /// saved.
  /// </summary>
  public virtual void gravaPreferencias()
  {
    if (this.opcao_eixo_y.renderer.enabled)
      PlayerPrefs.SetString("rotacao_eixo", "y");
    if (this.opcao_eixo_z.renderer.enabled)
      PlayerPrefs.SetString("rotacao_eixo", "z");
    if (this.opcao_eixo_x.renderer.enabled)
      PlayerPrefs.SetString("rotacao_eixo", "x");
    if (this.opcao_inverter.renderer.enabled)
      PlayerPrefs.SetInt("rotacao_inverter", 1);
    else
      PlayerPrefs.SetInt("rotacao_inverter", 0);
  }

  public virtual void Update()
  {
    // The invert marker's visibility doubles as its value, and -1 mirrors the indicators.
    int sentido = !this.opcao_inverter.renderer.enabled ? 1 : -1;
    Vector3 posicaoX = this.opcao_quadrado_x.transform.position;
    // Maps acceleration.x around 0.9. With sentido 1, a reading of -1 gives 0, 0 gives 0.9 and 1
    // gives 1.8. Only the x coordinate changes.
    posicaoX.x = 0.9f + 0.9f * Input.acceleration.x * sentido;
    this.opcao_quadrado_x.transform.position = posicaoX;
    Vector3 posicaoY = this.opcao_quadrado_y.transform.position;
    // The y and z components drive their own indicators the same way, still along world x.
    posicaoY.x = 0.9f + 0.9f * Input.acceleration.y * sentido;
    this.opcao_quadrado_y.transform.position = posicaoY;
    Vector3 posicaoZ = this.opcao_quadrado_z.transform.position;
    posicaoZ.x = 0.9f + 0.9f * Input.acceleration.z * sentido;
    this.opcao_quadrado_z.transform.position = posicaoZ;
    if (Input.GetKey(KeyCode.Return))
      this.clickOk();
    if (!Input.GetMouseButtonDown(0))
      return;
    Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
    RaycastHit hit = new RaycastHit();
    if (!Physics.Raycast(ray, out hit))
      return;
    if (hit.collider == this.opcao_eixo_x.collider)
    {
      this.desmarcaTodos();
      this.opcao_eixo_x.renderer.enabled = true;
    }
    if (hit.collider == this.opcao_eixo_y.collider)
    {
      this.desmarcaTodos();
      this.opcao_eixo_y.renderer.enabled = true;
    }
    if (hit.collider == this.opcao_eixo_z.collider)
    {
      this.desmarcaTodos();
      this.opcao_eixo_z.renderer.enabled = true;
    }
    // Unlike the axis options, invert toggles on each click and leaves the axis group untouched.
    if (hit.collider == this.opcao_inverter.collider)
      this.opcao_inverter.renderer.enabled = !this.opcao_inverter.renderer.enabled;
    if (hit.collider != this.botao_ok.collider)
      return;
    this.clickOk();
  }

  public virtual void clickOk()
  {
    this.gravaPreferencias();
    menu_goto_cene.go(this.level);
  }

  /// <summary>
  /// Clears only the axis markers. The invert marker is a separate on/off option.
  /// </summary>
  public virtual void desmarcaTodos()
  {
    this.opcao_eixo_x.renderer.enabled = false;
    this.opcao_eixo_y.renderer.enabled = false;
    this.opcao_eixo_z.renderer.enabled = false;
  }

  public virtual void OnMouseDown()
  {
  }

  public virtual void Main()
  {
  }
}
