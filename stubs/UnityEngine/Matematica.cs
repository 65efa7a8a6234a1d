// Stands in for the Unity engine, which is not here: the vectors, rotations and colours that the
// game's scripts call. Not Unity's code.
using System;

namespace UnityEngine
{
  public record struct Vector2(float x, float y)
  {
    public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
  }

  /// <summary>
  /// Equality here is exact member-by-member equality, as for any record struct. Unity's Vector3 ==
  /// instead counts vectors closer than about 1e-5 as equal.
  /// </summary>
  public record struct Vector3(float x, float y, float z)
  {
    public static Vector3 zero => default;
    public static Vector3 up => new Vector3(0, 1, 0);
    public static Vector3 forward => new Vector3(0, 0, 1);
    public float sqrMagnitude => x * x + y * y + z * z;
    public float magnitude => MathF.Sqrt(sqrMagnitude);

    public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
    public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
    public static Vector3 operator -(Vector3 a) => new Vector3(-a.x, -a.y, -a.z);
    public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
    public static float Dot(Vector3 a, Vector3 b) => a.x * b.x + a.y * b.y + a.z * b.z;
    public static Vector3 Scale(Vector3 a, Vector3 b) => new Vector3(a.x * b.x, a.y * b.y, a.z * b.z);
    public override string ToString() => $"({x:0.##}, {y:0.##}, {z:0.##})";
  }

  /// <summary>Euler angles in Unity's order: z, then x, then y.</summary>
  public record struct Quaternion(float x, float y, float z, float w)
  {
    public static Quaternion identity => new Quaternion(0, 0, 0, 1);

    public static Quaternion Euler(float x, float y, float z) => Eixo(0, 1, 0, y) * Eixo(1, 0, 0, x) * Eixo(0, 0, 1, z);

    private static Quaternion Eixo(float x, float y, float z, float graus)
    {
      float meio = graus * MathF.PI / 360;
      return new Quaternion(x * MathF.Sin(meio), y * MathF.Sin(meio), z * MathF.Sin(meio), MathF.Cos(meio));
    }

    public Vector3 eulerAngles
    {
      get
      {
        float senoX = 2 * (w * x - y * z);
        float senoYcosX = 2 * (x * z + w * y);
        float cosYcosX = 1 - 2 * (x * x + y * y);
        return new Vector3(
          Graus(MathF.Atan2(senoX, MathF.Sqrt(senoYcosX * senoYcosX + cosYcosX * cosYcosX))),
          Graus(MathF.Atan2(senoYcosX, cosYcosX)),
          Graus(MathF.Atan2(2 * (x * y + w * z), 1 - 2 * (x * x + z * z))));
      }
      set => this = Euler(value.x, value.y, value.z);
    }

    private static float Graus(float radianos) => (radianos * 180 / MathF.PI + 360) % 360;

    public static Quaternion Inverse(Quaternion q) => new Quaternion(-q.x, -q.y, -q.z, q.w);

    public static Quaternion operator *(Quaternion a, Quaternion b) => new Quaternion(
      a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
      a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
      a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
      a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);

    public static Vector3 operator *(Quaternion q, Vector3 v)
    {
      Quaternion r = q * new Quaternion(v.x, v.y, v.z, 0) * Inverse(q);
      return new Vector3(r.x, r.y, r.z);
    }
  }

  public record struct Color(float r, float g, float b, float a)
  {
    public Color(float r, float g, float b) : this(r, g, b, 1)
    {
    }
  }
}
