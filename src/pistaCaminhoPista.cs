/*
 * One path entry: grid offset in units of 100 (left and Top), heading in degrees (Angulo) and the
 * Velocidade value carregaPista sets per piece.
 */
using System;
using Boo.Lang.Runtime;
using Boo.Lang;
using UnityEngine;
using UnityScript.Scripting.Pipeline;
using UnityScript.Scripting;

[Serializable]
public class pistaCaminhoPista : MonoBehaviour
{
  public int Angulo;
  public int Velocidade;
  public int Top;
  public int left;

  public virtual void Main()
  {
  }
}
