/*
 * Lets the player pick one steering option and one acceleration option. Each choice is shown by
 * whether its marker object's renderer is enabled. Start reads the saved PlayerPrefs strings
 * "virar" and "acelerar" and enables one marker per group. Mouse clicks, found by a raycast, move
 * the mark within a group. Return or the OK object writes the marked options back and goes to the
 * configured level through menu_goto_cene.go, so the renderers are the only state kept between
 * reading and saving.
 */
using System;
using System.Text;
using Boo.Lang.Runtime;
using Boo.Lang;
using UnityEngine;
using UnityScript.Scripting.Pipeline;
using UnityScript.Scripting;

[Serializable]
public class MenuControles : MonoBehaviour
{
  public GameObject virar_teclado;
  public GameObject virar_inclinacao;
  public GameObject virar_botoes;
  public GameObject acelerar_teclado;
  public GameObject acelerar_botoes;
  public GameObject acelerar_automatico;
  public GameObject botao_ok;
  public string level;

  public virtual void Start() => this.lePreferencias();

  public virtual void lePreferencias()
  {
    this.desmarcaTodosVirar();
    // Any stored value other than "T" or "B", including a missing key, selects virar_inclinacao.
    if (PlayerPrefs.GetString("virar") == "T")
      this.virar_teclado.renderer.enabled = true;
    else if (PlayerPrefs.GetString("virar") == "B")
      this.virar_botoes.renderer.enabled = true;
    else
      this.virar_inclinacao.renderer.enabled = true;
    this.desmarcaTodosAcelerar();
    // Here the fallback for any other value is acelerar_botoes, not the keyboard marker.
    if (PlayerPrefs.GetString("acelerar") == "T")
      this.acelerar_teclado.renderer.enabled = true;
    else if (PlayerPrefs.GetString("acelerar") == "A")
      this.acelerar_automatico.renderer.enabled = true;
    else
      this.acelerar_botoes.renderer.enabled = true;
  }

  /// <summary>
  /// Each enabled marker writes its own code. If several in a group were enabled, the later check
  /// would overwrite the earlier one. With none enabled, the stored value is left as it was.
  /// </summary>
  public virtual void gravaPreferencias()
  {
    if (this.virar_teclado.renderer.enabled)
      PlayerPrefs.SetString("virar", "T");
    if (this.virar_inclinacao.renderer.enabled)
      PlayerPrefs.SetString("virar", "I");
    if (this.virar_botoes.renderer.enabled)
      PlayerPrefs.SetString("virar", "B");
    if (this.acelerar_teclado.renderer.enabled)
      PlayerPrefs.SetString("acelerar", "T");
    if (this.acelerar_botoes.renderer.enabled)
      PlayerPrefs.SetString("acelerar", "B");
    if (!this.acelerar_automatico.renderer.enabled)
      return;
    PlayerPrefs.SetString("acelerar", "A");
  }

  /// <summary>
  /// GetKey is true on every frame the key is held, so clickOk runs again each frame until the
  /// scene changes.
  /// </summary>
  public virtual void Update()
  {
    if (Input.GetKey(KeyCode.Return))
      this.clickOk();
    if (!Input.GetMouseButtonDown(0))
      return;
    // Only the nearest collider on the ray is reported, so one click changes at most one option.
    Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
    RaycastHit hit = new RaycastHit();
    if (!Physics.Raycast(ray, out hit))
      return;
    if (hit.collider == this.botao_ok.collider)
      this.clickOk();
    // Each option clears its whole group before enabling itself, which keeps exactly one mark per
    // group.
    if (hit.collider == this.virar_teclado.collider)
    {
      this.desmarcaTodosVirar();
      this.virar_teclado.renderer.enabled = true;
    }
    if (hit.collider == this.virar_inclinacao.collider)
    {
      this.desmarcaTodosVirar();
      this.virar_inclinacao.renderer.enabled = true;
    }
    if (hit.collider == this.virar_botoes.collider)
    {
      this.desmarcaTodosVirar();
      this.virar_botoes.renderer.enabled = true;
    }
    if (hit.collider == this.acelerar_teclado.collider)
    {
      this.desmarcaTodosAcelerar();
      this.acelerar_teclado.renderer.enabled = true;
    }
    if (hit.collider == this.acelerar_botoes.collider)
    {
      this.desmarcaTodosAcelerar();
      this.acelerar_botoes.renderer.enabled = true;
    }
    if (hit.collider != this.acelerar_automatico.collider)
      return;
    this.desmarcaTodosAcelerar();
    this.acelerar_automatico.renderer.enabled = true;
  }

  public virtual void clickOk()
  {
    this.gravaPreferencias();
    menu_goto_cene.go(this.level);
  }

  /// <summary>
  /// Hides every steering marker. Callers enable the chosen one right after.
  /// </summary>
  public virtual void desmarcaTodosVirar()
  {
    this.virar_teclado.renderer.enabled = false;
    this.virar_inclinacao.renderer.enabled = false;
    this.virar_botoes.renderer.enabled = false;
  }

  /// <summary>
  /// Same as desmarcaTodosVirar for the acceleration group, which is independent of steering.
  /// </summary>
  public virtual void desmarcaTodosAcelerar()
  {
    this.acelerar_teclado.renderer.enabled = false;
    this.acelerar_botoes.renderer.enabled = false;
    this.acelerar_automatico.renderer.enabled = false;
  }

  public virtual void OnMouseDown()
  {
  }

  public virtual void Main()
  {
  }
}
