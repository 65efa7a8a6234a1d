// Stands in for the Unity engine, which is not here: input, time, preferences, scene loading,
// resources, the plain physics and the frame that sends the scripts their messages. Not Unity's code.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
  public enum KeyCode
  {
    Return,
    Escape,
    UpArrow,
    DownArrow,
    LeftArrow,
    RightArrow,
  }

  public struct Touch
  {
    public Vector2 position;
  }

  /// <summary>The host sets what is held or pressed in this frame: teclas, botao (mouse button 0 went down), toques.</summary>
  public static class Input
  {
    public static readonly HashSet<KeyCode> teclas = new HashSet<KeyCode>();
    public static bool botao;
    public static readonly List<Touch> toques = new List<Touch>();
    public static Vector3 mousePosition;
    public static Vector3 acceleration;

    public static bool GetKey(KeyCode key) => teclas.Contains(key);
    public static bool GetMouseButtonDown(int button) => button == 0 && botao;
    public static int touchCount => toques.Count;
    public static Touch GetTouch(int index) => toques[index];
  }

  public static class Time
  {
    public const float deltaTime = 0.02f;
    public static float time;
  }

  /// <summary>In memory, for the run.</summary>
  public static class PlayerPrefs
  {
    public static readonly Dictionary<string, object> valores = new Dictionary<string, object>();

    public static string GetString(string key) => valores.GetValueOrDefault(key) as string ?? "";
    public static int GetInt(string key) => valores.GetValueOrDefault(key) is int valor ? valor : 0;
    public static void SetString(string key, string value) => valores[key] = value;
    public static void SetInt(string key, int value) => valores[key] = value;
    public static void DeleteAll() => valores.Clear();
  }

  public static class Application
  {
    public static bool fechou;

    /// <summary>The scene is swapped after the frame.</summary>
    public static void LoadLevel(string name) => Cena.proxima = name;
    public static void Quit() => fechou = true;
  }

  public static class Debug
  {
    public static void Log(object message) => Console.WriteLine(message);
  }

  public static class Resources
  {
    /// <summary>The prefab placeholders that the host puts here.</summary>
    public static readonly Dictionary<string, Object> modelos = new Dictionary<string, Object>();

    /// <summary>A prefab, or a TextAsset read from Resources/path.txt in the build output; null when neither is there.</summary>
    public static Object Load(string path)
    {
      if (modelos.TryGetValue(path, out Object modelo))
        return modelo;
      string arquivo = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".txt");
      return File.Exists(arquivo) ? new TextAsset { text = File.ReadAllText(arquivo) } : null;
    }
  }

  public record struct Ray(Vector3 origin, Vector3 direction);

  public struct RaycastHit
  {
    public Collider collider;
  }

  public static class Physics
  {
    /// <summary>The nearest collider sphere that the ray meets ahead of its origin.</summary>
    public static bool Raycast(Ray ray, out RaycastHit hitInfo)
    {
      hitInfo = new RaycastHit();
      float menor = float.MaxValue;
      foreach (Collider colisor in Cena.Ativos<Collider>())
      {
        Vector3 centro = colisor.transform.position - ray.origin;
        float t = Vector3.Dot(centro, ray.direction);
        if (t < 0 || t >= menor || centro.sqrMagnitude - t * t > colisor.radius * colisor.radius)
          continue;
        menor = t;
        hitInfo.collider = colisor;
      }
      return hitInfo.collider != null;
    }
  }

  /// <summary>
  /// The scene in play and its frame (not Unity's API): the host puts a builder for each scene in
  /// montagens, loads the first and runs frames.
  /// </summary>
  public static class Cena
  {
    public static readonly List<GameObject> objetos = new List<GameObject>();
    public static readonly Dictionary<string, Action> montagens = new Dictionary<string, Action>();
    public static string atual;
    public static string proxima;
    private static readonly HashSet<(Collider, Collider)> toques = new HashSet<(Collider, Collider)>();

    public static void Carrega(string nome)
    {
      objetos.Clear();
      toques.Clear();
      proxima = null;
      atual = nome;
      Console.WriteLine("cena " + nome);
      montagens[nome]();
    }

    public static List<T> Ativos<T>() where T : Component =>
      objetos.Where(o => o.activeInHierarchy).SelectMany(o => o.componentes.OfType<T>()).ToList();

    /// <summary>One frame of 0.02 s; the scene loaded in it is swapped in at its end.</summary>
    public static void Quadro()
    {
      Time.time += Time.deltaTime;
      Todos("Start");
      if (Input.botao || Input.touchCount > 0)
      {
        Vector3 ponto = Input.touchCount > 0 ? Input.GetTouch(0).position : Input.mousePosition;
        if (Camera.main != null && Physics.Raycast(Camera.main.ScreenPointToRay(ponto), out RaycastHit hit))
          Envia(hit.collider.gameObject, "OnMouseDown");
      }
      Todos("Update");
      Todos("FixedUpdate");
      Fisica();
      Todos("LateUpdate");
      if (proxima != null)
        Carrega(proxima);
    }

    private static void Fisica()
    {
      foreach (Rigidbody corpo in Ativos<Rigidbody>())
      {
        corpo.velocity += corpo.forca * (Time.deltaTime / corpo.mass);
        corpo.forca = Vector3.zero;
      }
      List<Collider> colisores = Ativos<Collider>();
      foreach (Collider corpo in colisores.Where(c => !c.isTrigger && c.GetComponent<Rigidbody>() != null))
        foreach (Collider gatilho in colisores.Where(c => c.isTrigger))
        {
          bool toca = (corpo.transform.position - gatilho.transform.position).magnitude < corpo.radius + gatilho.radius;
          if (toca == toques.Contains((corpo, gatilho)))
            continue;
          if (toca)
            toques.Add((corpo, gatilho));
          else
            toques.Remove((corpo, gatilho));
          Envia(corpo.gameObject, toca ? "OnTriggerEnter" : "OnTriggerExit", gatilho);
        }
    }

    // Start comes once, before any other message, to each script of an active object.
    private static void Todos(string mensagem)
    {
      foreach (MonoBehaviour script in Ativos<MonoBehaviour>())
      {
        if (!script.iniciado)
        {
          script.iniciado = true;
          Chama(script, "Start");
        }
        if (mensagem != "Start")
          Chama(script, mensagem);
      }
    }

    public static void Envia(GameObject objeto, string mensagem, params object[] args)
    {
      foreach (MonoBehaviour script in objeto.componentes.OfType<MonoBehaviour>().ToList())
        Chama(script, mensagem, args);
    }

    private static void Chama(MonoBehaviour script, string mensagem, params object[] args) =>
      script.GetType().GetMethod(mensagem, args.Select(a => a.GetType()).ToArray())
        ?.Invoke(script, BindingFlags.DoNotWrapExceptions, null, args, null);
  }
}

namespace UnityScript.Lang
{
  public static class UnityBuiltins
  {
    /// <summary>An empty or unreadable string gives 0.</summary>
    public static double parseFloat(string value) => double.TryParse(value, out double numero) ? numero : 0;
  }
}

namespace Boo.Lang
{
  internal static class Vazio
  {
  }
}

namespace Boo.Lang.Runtime
{
  internal static class Vazio
  {
  }
}

namespace UnityScript.Scripting
{
  internal static class Vazio
  {
  }
}

namespace UnityScript.Scripting.Pipeline
{
  internal static class Vazio
  {
  }
}
