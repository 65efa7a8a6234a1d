// Stands in for the Unity engine, which is not here: the plain objects, components and transforms
// that the game's scripts, the host example and the tests call. Not Unity's code.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
  public class Object
  {
    public virtual string name { get; set; }

    /// <summary>Copies a GameObject with its children and components into the scene.</summary>
    public static Object Instantiate(Object original) => ((GameObject) original).Copia(null);
  }

  public class GameObject : Object
  {
    public string tag = "Untagged";
    public bool activeSelf = true;
    public readonly List<Component> componentes = new List<Component>();
    public readonly Transform transform;

    public GameObject(string name = "GameObject")
    {
      this.name = name;
      transform = AddComponent<Transform>();
      Cena.objetos.Add(this);
    }

    public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
    public Renderer renderer => GetComponent<Renderer>();
    public Collider collider => GetComponent<Collider>();
    public void SetActive(bool value) => activeSelf = value;

    public T AddComponent<T>() where T : Component, new()
    {
      T componente = new T { gameObject = this };
      componentes.Add(componente);
      return componente;
    }

    public Component GetComponent(Type type) => componentes.FirstOrDefault(type.IsInstanceOfType);
    public T GetComponent<T>() where T : Component => (T) GetComponent(typeof(T));

    public static GameObject[] FindGameObjectsWithTag(string tag) =>
      Cena.objetos.Where(o => o.tag == tag && o.activeInHierarchy).ToArray();

    internal GameObject Copia(Transform pai)
    {
      // The copy keeps the original's name, whereas Unity's Instantiate appends "(Clone)".
      GameObject copia = new GameObject(name) { tag = tag, activeSelf = activeSelf };
      foreach (Component componente in componentes.Skip(1))
      {
        // MemberwiseClone is shallow: fields that point to other objects or components still point
        // to the originals. Unity's Instantiate redirects references inside the copied hierarchy
        // to the copies.
        Component novo = componente.Clona();
        novo.gameObject = copia;
        copia.componentes.Add(novo);
      }
      Transform t = copia.transform;
      t.localPosition = transform.localPosition;
      t.localRotation = transform.localRotation;
      t.localScale = transform.localScale;
      t.parent = pai;
      foreach (Transform filho in transform.filhos)
        filho.gameObject.Copia(t);
      return copia;
    }
  }

  public class Component : Object
  {
    public GameObject gameObject { get; internal set; }
    public override string name { get => gameObject.name; set => gameObject.name = value; }
    public Transform transform => gameObject.transform;
    public Collider collider => gameObject.collider;
    public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
    internal Component Clona() => (Component) MemberwiseClone();
  }

  public class MonoBehaviour : Component
  {
    internal bool iniciado;
  }

  public class Transform : Component
  {
    public Vector3 localPosition;
    public Quaternion localRotation = Quaternion.identity;
    public Vector3 localScale = new Vector3(1, 1, 1);
    public readonly List<Transform> filhos = new List<Transform>();
    private Transform pai;

    public Transform parent
    {
      get => pai;
      // Only the link changes: localPosition stays as it is, so the world position moves with the
      // new parent. Unity's parent setter keeps the world position instead and adjusts the local
      // values.
      set
      {
        pai?.filhos.Remove(this);
        pai = value;
        value?.filhos.Add(this);
      }
    }

    public Transform FindChild(string name) => filhos.FirstOrDefault(f => f.gameObject.name == name);
    public Quaternion rotation => pai == null ? localRotation : pai.rotation * localRotation;
    public Vector3 up => rotation * Vector3.up;
    public Vector3 forward => rotation * Vector3.forward;

    public Vector3 position
    {
      get => pai == null ? localPosition : pai.Mundo(localPosition);
      set => localPosition = pai == null ? value : pai.Local(value);
    }

    public void Rotate(float x, float y, float z) => localRotation = localRotation * Quaternion.Euler(x, y, z);

    // A point of this transform's space in the world, and a world point in this transform's space.
    private Vector3 Mundo(Vector3 p)
    {
      Vector3 q = localPosition + localRotation * Vector3.Scale(localScale, p);
      return pai == null ? q : pai.Mundo(q);
    }

    private Vector3 Local(Vector3 p)
    {
      Vector3 q = Quaternion.Inverse(localRotation) * ((pai == null ? p : pai.Local(p)) - localPosition);
      return new Vector3(q.x / localScale.x, q.y / localScale.y, q.z / localScale.z);
    }
  }

  public class Renderer : Component
  {
    public bool enabled = true;
  }

  public class TextMesh : Component
  {
    public string text = "";
  }

  /// <summary>A sphere of this radius around its object.</summary>
  public class Collider : Component
  {
    public float radius = 0.5f;
    public bool isTrigger;
  }

  public class Rigidbody : Component
  {
    public Vector3 velocity;
    public float mass = 1;
    internal Vector3 forca;

    public void AddForce(Vector3 force) => forca += force;
  }

  /// <summary>Its rpm and ground contact (chao) are set from outside, in place of the physics.</summary>
  public class WheelCollider : Component
  {
    public float rpm;
    public bool chao;

    public bool GetGroundHit(out WheelHit hit)
    {
      hit = new WheelHit();
      return chao;
    }
  }

  public struct WheelHit
  {
  }

  public class Collision
  {
  }

  /// <summary>Orthographic: a screen point is a world x, y, looking along +z.</summary>
  public class Camera : Component
  {
    public bool enabled = true;

    /// <summary>
    /// Does not check enabled, unlike Unity, whose Camera.main is the first enabled camera tagged
    /// MainCamera.
    /// </summary>
    public static Camera main => GameObject.FindGameObjectsWithTag("MainCamera").FirstOrDefault()?.GetComponent<Camera>();

    public Ray ScreenPointToRay(Vector3 position) =>
      new Ray(new Vector3(position.x, position.y, transform.position.z), Vector3.forward);
  }

  public class Material : Object
  {
    private readonly Dictionary<string, Color> cores = new Dictionary<string, Color>();

    public void SetColor(string name, Color color) => cores[name] = color;
    public Color GetColor(string name) => cores.TryGetValue(name, out Color cor) ? cor : default;
  }

  public class TextAsset : Object
  {
    public string text;
  }
}
