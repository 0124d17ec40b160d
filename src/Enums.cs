/*
 * Collects shared enums, a parameterless delegate and a transform snapshot struct; enum values
 * follow declaration order from zero.
 */
using UnityEngine;

public enum ExpressionType { Neutral, Smile, Open, Eat, Laugh, Wow, Mad, Drink, None };
public enum MountType { Hat, Glasses, Beard, Shoes, Necklace, RightHand, LeftHand, BothHands, Instrument, Body };
public enum BodyPart { Upper, Lower, Full };
public enum ZLayer { Idle, Selected, ForeGround };
public enum ServerRequestState { Initial, Completed, Error };
public enum SubscribeState { NoInternet, BadEmail, Sending, Subscribed, Done };
public enum AllignType { All, X, Y };
/// <summary>
/// The attribute lets Unity serialize the three public vectors when the struct is a component
/// field.
/// </summary>
[System.Serializable]
public struct TransformStruct
{
    public Vector3 m_Position;
    /// <summary>
    /// Stored as a Vector3, so rotation is three values, not a quaternion.
    /// </summary>
    public Vector3 m_Rotation;
    public Vector3 m_Scale;
}
public delegate void CrossPromoteEvent();
