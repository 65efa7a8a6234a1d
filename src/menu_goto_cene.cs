/*
 * Scene-change button that sends the player to level. It fires on a click, on the first touch
 * hitting this collider, or on Escape or Return when enabled. The static go is the entry point
 * other menus call: it puts the target in menu_carregando.level and loads the "menu_carregando"
 * scene rather than the target itself.
 */
using System;
using Boo.Lang.Runtime;
using Boo.Lang;
using UnityEngine;
using UnityScript.Scripting.Pipeline;
using UnityScript.Scripting;

[Serializable]
public class menu_goto_cene : MonoBehaviour
{
  public string level;
  public bool triggerOnEscape;
  public bool triggerOnEnter;

  public virtual void OnMouseDown() => this.gotoScene();

  public virtual void Update()
  {
    // Both keys use GetKey, so they fire on every frame they are held.
    if (this.triggerOnEscape && Input.GetKey(KeyCode.Escape))
      this.gotoScene();
    if (!this.triggerOnEnter || !Input.GetKey(KeyCode.Return))
      return;
    this.gotoScene();
  }

  public virtual void FixedUpdate()
  {
    if (Input.touchCount <= 0)
      return;
    Ray ray = Camera.main.ScreenPointToRay(Input.GetTouch(0).position);
    RaycastHit hit = new RaycastHit();
    if (!Physics.Raycast(ray, out hit) || hit.collider != this.collider)
      return;
    this.gotoScene();
  }

  public virtual void gotoScene() => menu_goto_cene.go(this.level);

  public static void go(string level)
  {
    // The target must be stored before LoadLevel, because only "menu_carregando" is loaded here.
    menu_carregando.level = level;
    Application.LoadLevel("menu_carregando");
  }

  public virtual void Main()
  {
  }
}
