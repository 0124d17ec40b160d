/*
 * Moves a car along x in fixed steps between its start position and the destination object's
 * position, turning back at either end. Each click on its box collider builds a one-second
 * TweenPosition step and spins the child RotatingElement wheels until the tween finishes.
 * moveDistance holds both step size and direction.
 */
using UnityEngine;
using System.Collections;

public class MoveCar : InteractableObject
{
    public GameObject destinationObj;
    public GameObject lightingObj;
    public GameObject doorObj;
    public GameObject coliderObj;
    private Vector3 startPoint;
    private Vector3 endPoint;
    private float moveDistance;
    private float speed;

    private bool moveState;
    protected override void Start()
    {
        base.Start();
        startPoint = transform.position;
        endPoint = destinationObj.transform.position;
        // Positive, so the first steps go toward larger x.
        moveDistance = 5;
        speed = 0;
        SetCarSpeed();
        moveState = false;
    }
    public override void ActionDown(Vector3 mousePosition)
    {
        base.ActionDown(mousePosition);
        Vector3 mWorldPos = Camera.main.ScreenToWorldPoint(mousePosition);
        if (GetComponent<BoxCollider2D>().OverlapPoint(mWorldPos) == true)
        {
            TweenPosition tweenPosition = gameObject.GetComponent<TweenPosition>();
            CtrlCarMove(tweenPosition);
        }
    }
    private void CtrlCarMove(TweenPosition tweenPosition)
    {
        if (moveState == true)
        {
            // After the first click, the car turns to face the current direction only when it sits
            // exactly on an end point: positive faces (0,0,0), negative (0,180,0).
            if (transform.position.x == startPoint.x || transform.position.x == endPoint.x)
            {
                transform.localEulerAngles = moveDistance > 0 ? new Vector3(0, 0, 0) : new Vector3(0, 180, 0);
            }
        }
        // Wheels spin at -800 while moving; the onFinished callback sets them back to 0.
        speed = -800;
        SetCarSpeed();
        tweenPosition.from = transform.position;
        tweenPosition.to = new Vector3(transform.position.x + moveDistance, transform.position.y, transform.position.z);
        tweenPosition.duration = 1;
        tweenPosition.onFinished = delegate
        {
            speed = 0;
            SetCarSpeed();
        };
        tweenPosition.Reset();
        tweenPosition.enabled = true;
        // 判断是否超过边界 是 折返
        if (moveDistance < 0)
        {
            // Example with start x 0 and end x 12: clicks reach 5 and 10, the next would reach 15,
            // so the target becomes 12 and the step -5; then 7, 2, and a clamp to 0 with the step
            // positive again.
            if (transform.position.x + moveDistance <= startPoint.x)
            {
                tweenPosition.to = startPoint;
                moveDistance = Mathf.Abs(moveDistance);
            }
        }
        else
        {
            if (transform.position.x + moveDistance >= endPoint.x)
            {
                tweenPosition.to = endPoint;
                moveDistance = Mathf.Abs(moveDistance) * -1;
            }
        }
        moveState = true;
    }
    /// <summary>
    /// 操纵车门
    /// </summary>
    private void OperateCarDoor()
    {
        if (doorObj != null)
        {
            doorObj.SetActive(!doorObj.activeSelf);
        }
    }
    /// <summary>
    /// 前灯闪烁
    /// </summary>
    IEnumerator TwinkleLighting()
    {
        while (true)
        {
            yield return new WaitForSeconds(0.5f);
            lightingObj.SetActive(!lightingObj.activeSelf);
        }

    }
    public void SetCarSpeed()
    {
        // Applies the current speed field, so callers set speed before calling.
        RotatingElement[] rotes = GetComponentsInChildren<RotatingElement>();
        foreach (RotatingElement r in rotes)
        {
            r.m_Speed = speed;
        }
    }
}
