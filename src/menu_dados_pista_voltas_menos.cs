/*
 * Lowers principal.voltas by one, never below 1, on a click or while the left arrow is held. It
 * then reloads the track screen to show the new count.
 */
using System;
using Boo.Lang.Runtime;
using Boo.Lang;
using UnityEngine;
using UnityScript.Scripting.Pipeline;
using UnityScript.Scripting;

[Serializable]
public class menu_dados_pista_voltas_menos : MonoBehaviour
{
  public virtual void OnMouseDown()
  {
    --principal.voltas;
    if (principal.voltas < 1)
      principal.voltas = 1;
    Application.LoadLevel("menu_dados_pista");
  }

  public virtual void Update()
  {
    if (!Input.GetKey(KeyCode.LeftArrow))
      return;
    this.OnMouseDown();
  }

  public virtual void Main()
  {
  }
}
