/*
 * Steps to the next track through menu_dados_pista.ProximaPista, either when this object is
 * clicked or on every frame the down arrow is held.
 */
using System;
using Boo.Lang.Runtime;
using Boo.Lang;
using UnityEngine;
using UnityScript.Scripting.Pipeline;
using UnityScript.Scripting;

[Serializable]
public class menu_dados_pista_proxima : MonoBehaviour
{
  public virtual void OnMouseDown() => menu_dados_pista.ProximaPista();

  public virtual void Update()
  {
    if (!Input.GetKey(KeyCode.DownArrow))
      return;
    menu_dados_pista.ProximaPista();
  }

  public virtual void Main()
  {
  }
}
