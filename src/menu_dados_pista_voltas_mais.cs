/*
 * Raises principal.voltas by one, capped at 8, on a click or while the right arrow is held. It
 * then reloads the track screen to show the new count.
 */
using System;
using Boo.Lang.Runtime;
using Boo.Lang;
using UnityEngine;
using UnityScript.Scripting.Pipeline;
using UnityScript.Scripting;

[Serializable]
public class menu_dados_pista_voltas_mais : MonoBehaviour
{
  public virtual void OnMouseDown()
  {
    ++principal.voltas;
    if (principal.voltas > 8)
      principal.voltas = 8;
    Application.LoadLevel("menu_dados_pista");
  }

  public virtual void Update()
  {
    if (!Input.GetKey(KeyCode.RightArrow))
      return;
    this.OnMouseDown();
  }

  public virtual void Main()
  {
  }
}
