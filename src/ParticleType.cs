/*
 * Declares two particle kinds, ClothesWear and GiftOpen, valued zero and one.
 */
using UnityEngine;

public enum ParticleType
{
    ClothesWear,
    GiftOpen,
}
