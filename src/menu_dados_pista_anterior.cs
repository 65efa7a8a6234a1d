/*
 * Steps to the previous track through menu_dados_pista.PistaAnterior, either when this object is
 * clicked or on every frame the up arrow is held.
 */
using System;
using Boo.Lang.Runtime;
using Boo.Lang;
using UnityEngine;
using UnityScript.Scripting.Pipeline;
using UnityScript.Scripting;

[Serializable]
public class menu_dados_pista_anterior : MonoBehaviour
{
  public virtual void OnMouseDown() => menu_dados_pista.PistaAnterior();

  public virtual void Update()
  {
    if (!Input.GetKey(KeyCode.UpArrow))
      return;
    menu_dados_pista.PistaAnterior();
  }

  public virtual void Main()
  {
  }
}
