/*
 * Quits the application when this object is clicked with the mouse, or when a ray from the first
 * touch point hits its collider during a physics step.
 */
using System;
using Boo.Lang.Runtime;
using Boo.Lang;
using UnityEngine;
using UnityScript.Scripting.Pipeline;
using UnityScript.Scripting;

[Serializable]
public class menu_finalizar : MonoBehaviour
{
  public virtual void OnMouseDown() => Application.Quit();

  public virtual void FixedUpdate()
  {
    if (Input.touchCount <= 0)
      return;
    Ray ray = Camera.main.ScreenPointToRay(Input.GetTouch(0).position);
    RaycastHit hit = new RaycastHit();
    // Only the nearest collider counts, so another object in front blocks the touch.
    if (!Physics.Raycast(ray, out hit) || hit.collider != this.collider)
      return;
    Application.Quit();
  }

  public virtual void Main()
  {
  }
}
