/*
 * Swaps the mouth's SpriteRenderer sprite to an entry of the linked Character's m_MouthSprites
 * array.
 */
using UnityEngine;

public class CharacterMouth : MonoBehaviour
{
    private SpriteRenderer m_Renderer;
    public Character m_Character;
    void Start()
    {
        m_Renderer = GetComponent<SpriteRenderer>();
    }

    public void SetMouthSprite(int ID)
    {
        m_Renderer.sprite = m_Character.m_MouthSprites[ID];
    }
}
