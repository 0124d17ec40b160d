/*
 * Decides whether a given character will eat this item: the item must be flagged eatable, and the
 * character must not appear in m_CharactersWontEat.
 */
using UnityEngine;
using System.Collections.Generic;

public class CanEatFood : MonoBehaviour
{
    public List<Character> m_CharacterLikeEat = new List<Character>();
    public List<Character> m_CharactersWontEat = new List<Character>();
    public bool m_Eatable = true;

    public bool CanEat(Character c)
    {
        return m_Eatable && CharacterEat(c);
    }

    private bool CharacterEat(Character c)
    {
        return !m_CharactersWontEat.Contains(c);
    }
}
