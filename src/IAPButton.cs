/*
 * Component exposing a public, parameterless BuyFloors method whose body does nothing.
 */
using UnityEngine;

public class IAPButton : MonoBehaviour
{
    public void BuyFloors() {
    }

    }
