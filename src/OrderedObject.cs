/*
 * Gives 2D objects a z depth from where their bottom point lies on a floor rectangle, so lower and
 * further-left objects get smaller z. It also clamps objects inside that floor. Floors come from
 * the camera controller's m_FloorRects. The floor index is found from the position and shared by
 * every OrderedObject on the GameObject.
 */
using UnityEngine;

public class OrderedObject : MonoBehaviour
{
    public int m_PFloor = -1;
    protected Vector3[] m_Corners = new Vector3[2];
    private CameraControll m_PrivateCameraControll;
    public bool m_CanOrder = true;
    public bool m_DontUseGravityOnStart = true;

    private ObjectBottom m_PrivateBottom;

    protected virtual void Start()
    {
        m_CameraControll = App._Instance.m_Camera;
        m_Bottom = this.GetComponent<ObjectBottom>();

        if(m_CanOrder && m_DontUseGravityOnStart)
            OrderObject(ZLayer.Idle);
    }

    public void OrderObject(ZLayer layer)
    {
        transform.position = GetOrderedPosition(transform.position, layer, m_Floor);
    }

    public void EnableOrder(bool value)
    {
        OrderedObject[] _orderedObjects = gameObject.GetComponents<OrderedObject>();
        for (int i = 0; i < _orderedObjects.Length; i++)
        {
            _orderedObjects[i].m_CanOrder = value;
        }
        m_CanOrder = value;
    }

    public Vector3 GetOrderedPosition(Vector3 v, ZLayer layer, int floor)
    {
        // A floor of -1 means unknown. FindFloor may set m_Floor; if it stays -1, the position is
        // returned unchanged.
        if (floor == -1)
            FindFloor(v);
        if (m_Floor == -1)
            return v;
        Vector3[] _corners = GetCorners(v, m_Floor);
        v = LimitColliderBounds(v, _corners);
        //remember our initial position and share it
        Vector3 _position = v;
        //Add offset
        v += m_Bottom.m_Center;
        // Example: rect (0,0) to (10,4) and bottom point (5,1) give fraction (0.5,0.25), inverted
        // to (0.5,0.75). Then z = -2 - 7.5 = -9.5, minus 5 per ZLayer step.
        Vector2 _fraction = new Vector2((v.x - _corners[0].x) / (_corners[1].x - _corners[0].x), (v.y - _corners[0].y) / (_corners[1].y - _corners[0].y));
        //prevent object to drag behind. 
        _fraction = new Vector2(1-_fraction.x, 1-_fraction.y);
        float _z = ( _fraction.x * -4 + _fraction.y * -10) - (int)layer * 5 ;
        // Only z uses the bottom offset; x and y are the clamped input.
        return new Vector3(_position.x, _position.y, _z);
    }

    public Vector3 LimitCameraBounds(Vector3 pos, Vector3[] vs)
    {
        pos.x = Mathf.Clamp(pos.x, vs[0].x, vs[1].x);
        pos.y = Mathf.Clamp(pos.y, vs[0].y, vs[1].y);
        return pos;
    }

    public Vector3 LimitColliderBounds(Vector3 pos, Vector3[] vs)
    {
        Collider2D _collider = GetComponent<Collider2D>();
        if (_collider == null)
            return pos;
        // Keeps the collider's half width inside the rect: x from 0 to 10 with extent 1 clamps to
        // 1..9.
        pos.x = Mathf.Clamp(pos.x, vs[0].x + _collider.bounds.extents.x, vs[1].x - _collider.bounds.extents.x);
        //nicer, but wrong
        pos.y = Mathf.Clamp(pos.y, vs[0].y + _collider.bounds.extents.y + (transform.position.y - _collider.bounds.center.y),
            vs[1].y - _collider.bounds.extents.y + (transform.position.y - _collider.bounds.center.y));

        return pos;
    }

    public void FindFloor(Vector3 position)
    {
        // The first rect containing the position wins. If none does, m_Floor keeps its previous
        // value.
        for (int i = 0; i < m_CameraControll.m_FloorRects.Count; i++)
        {
            if (m_CameraControll.m_FloorRects[i].Contains(position))
            {
                m_Floor = i;
                return;
            }
        }
       
    }

    public Vector3[] GetCorners(Vector3 position, int floor)
    {
        // Corner 0 is the rect minimum and corner 1 the maximum; position is not read.
        return new Vector3[] { new Vector3(m_CameraControll.m_FloorRects[floor].x, m_CameraControll.m_FloorRects[floor].y, 0),
            new Vector3(m_CameraControll.m_FloorRects[floor].x + m_CameraControll.m_FloorRects[floor].width, m_CameraControll.m_FloorRects[floor].y + m_CameraControll.m_FloorRects[floor].height, 0)};
    }

    public int m_Floor
    {
        get
        {
            return m_PFloor;
        }
        set
        {
            // Writes m_PFloor on all OrderedObject components of the GameObject, this one
            // included.
            OrderedObject[] _orderedObjects = gameObject.GetComponents<OrderedObject>();
            for (int i = 0; i < _orderedObjects.Length; i++)
            {
                _orderedObjects[i].m_PFloor = value;
            }
            m_PFloor = value;
        }
    }

    public CameraControll m_CameraControll
    {
        get
        {
            if (m_PrivateCameraControll == null)
            {
                m_PrivateCameraControll = App._Instance.m_Camera;
            }
            return m_PrivateCameraControll;
        }
        set
        {
            m_PrivateCameraControll = value;
        }
    }

    public ObjectBottom m_Bottom
    {
        get
        {
            if (m_PrivateBottom == null)
            {
                m_PrivateBottom = this.GetComponent<ObjectBottom>();
            }
            return m_PrivateBottom;
        }
        set
        {
            m_PrivateBottom = value;
        }
    }
}
