/*
 * When the scene starts, sets the assigned object's TextMesh to the text of _versao.versao.
 */
using System;
using Boo.Lang.Runtime;
using Boo.Lang;
using UnityEngine;
using UnityScript.Scripting.Pipeline;
using UnityScript.Scripting;

[Serializable]
public class ExibeVersao : MonoBehaviour
{
  public GameObject versao;

  public virtual void Start() => this.versao.GetComponent<TextMesh>().text = _versao.versao;

  public virtual void Main()
  {
  }
}
