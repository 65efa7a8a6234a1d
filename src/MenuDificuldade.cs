/*
 * Works as a three-way radio group for difficulty, where an enabled renderer is the selection.
 * Start reads the int preference "nivel" and marks the matching Dificuldade value. Clicks move the
 * mark. Return or the OK object saves the marked value and loads the configured level through
 * menu_goto_cene.go.
 */
using System;
using Boo.Lang.Runtime;
using Boo.Lang;
using UnityEngine;
using UnityScript.Scripting.Pipeline;
using UnityScript.Scripting;

[Serializable]
public class MenuDificuldade : MonoBehaviour
{
  public GameObject facil;
  public GameObject medio;
  public GameObject dificil;
  public GameObject botao_ok;
  public string level;

  public virtual void Start() => this.lePreferencias();

  public virtual void lePreferencias()
  {
    this.desmarcaTodos();
    // An unset key gives 0 from GetInt, which matches neither FACIL (6) nor MEDIO (8), so a first
    // run shows dificil as marked.
    if (PlayerPrefs.GetInt("nivel") == (int) Dificuldade.FACIL)
      this.facil.renderer.enabled = true;
    else if (PlayerPrefs.GetInt("nivel") == (int) Dificuldade.MEDIO)
      this.medio.renderer.enabled = true;
    else
      this.dificil.renderer.enabled = true;
  }

  /// <summary>
  /// With no marker enabled, nothing is written and the previous "nivel" stays.
  /// </summary>
  public virtual void gravaPreferencias()
  {
    if (this.facil.renderer.enabled)
      PlayerPrefs.SetInt("nivel", (int) Dificuldade.FACIL);
    if (this.medio.renderer.enabled)
      PlayerPrefs.SetInt("nivel", (int) Dificuldade.MEDIO);
    if (!this.dificil.renderer.enabled)
      return;
    PlayerPrefs.SetInt("nivel", (int) Dificuldade.DIFICIL);
  }

  public virtual void Update()
  {
    if (Input.GetKey(KeyCode.Return))
      this.clickOk();
    if (!Input.GetMouseButtonDown(0))
      return;
    Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
    RaycastHit hit = new RaycastHit();
    if (!Physics.Raycast(ray, out hit))
      return;
    // Raycast reports only the nearest collider, so at most one of the checks below matches.
    if (hit.collider == this.botao_ok.collider)
      this.clickOk();
    if (hit.collider == this.facil.collider)
    {
      this.desmarcaTodos();
      this.facil.renderer.enabled = true;
    }
    if (hit.collider == this.medio.collider)
    {
      this.desmarcaTodos();
      this.medio.renderer.enabled = true;
    }
    if (hit.collider != this.dificil.collider)
      return;
    this.desmarcaTodos();
    this.dificil.renderer.enabled = true;
  }

  public virtual void clickOk()
  {
    this.gravaPreferencias();
    menu_goto_cene.go(this.level);
  }

  /// <summary>
  /// Clears all three markers so that the caller can enable just one.
  /// </summary>
  public virtual void desmarcaTodos()
  {
    this.facil.renderer.enabled = false;
    this.medio.renderer.enabled = false;
    this.dificil.renderer.enabled = false;
  }

  public virtual void OnMouseDown()
  {
  }

  public virtual void Main()
  {
  }
}
