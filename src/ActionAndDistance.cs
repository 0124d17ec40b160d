using UnityEngine;

public delegate void ActionDelegate();//委托（句柄）

public struct ActionAndDistance
{
    /// <summary>
    /// 触发方法
    /// </summary>
    public ActionDelegate m_Action;
    /// <summary>
    /// 触发范围
    /// </summary>
    public float m_Distance;
}
