/*
 * Leaves the scene for level once timeOutSecconds have passed since Start, or earlier on a click
 * when acceptClick is set. With showWaiting, the target goes into menu_carregando.level and that
 * scene loads first. Otherwise, level is loaded directly.
 */
using System;
using Boo.Lang.Runtime;
using Boo.Lang;
using UnityEngine;
using UnityScript.Scripting.Pipeline;
using UnityScript.Scripting;

[Serializable]
public class menu_goto_cene_after_timeout : MonoBehaviour
{
  public string level;
  public bool showWaiting;
  public bool acceptClick;
  public float timeOutSecconds;
  private float nextDoit;

  /// <summary>
  /// The deadline is absolute game time, fixed once at Start.
  /// </summary>
  public virtual void Start() => this.nextDoit = Time.time + this.timeOutSecconds;

  public virtual void doit()
  {
    if (this.showWaiting)
    {
      menu_carregando.level = this.level;
      Application.LoadLevel("menu_carregando");
    }
    else
    {
      Application.LoadLevel(this.level);
    }
  }

  public virtual void OnMouseDown()
  {
    if (!this.acceptClick || !Input.GetMouseButtonDown(0))
      return;
    this.doit();
  }

  public virtual void FixedUpdate()
  {
    // Uses a strict comparison, so the load starts on the first physics step after the deadline.
    if (Time.time <= this.nextDoit)
      return;
    this.doit();
  }

  public virtual void Main()
  {
  }
}
