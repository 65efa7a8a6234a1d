using System;
using UnityEngine;

[Serializable]
public class menu_carregando : MonoBehaviour
{
  /// <summary>
  /// The scene to load, set by menu_goto_cene.go and menu_goto_cene_after_timeout before they load
  /// this one.
  /// </summary>
  [NonSerialized]
  public static string level;

  public virtual void Start() => Application.LoadLevel(menu_carregando.level);

  public virtual void Main()
  {
  }
}
