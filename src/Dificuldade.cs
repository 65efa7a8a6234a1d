/*
 * Difficulty levels, stored as the int saved under the "nivel" preference.
 */
using System;

[Serializable]
public enum Dificuldade
{
  FACIL = 6,
  MEDIO = 8,
  DIFICIL = 10,
}
