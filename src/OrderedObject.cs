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
        OrderedObject[] _list = gameObject.GetComponents<OrderedObject>();
        for (int i = 0; i < _list.Length; i++)
        {
            _list[i].m_CanOrder = value;
        }
        m_CanOrder = value;
    }

    public Vector3 GetOrderedPosition(Vector3 v, ZLayer layer, int floor)
    {
        if (floor == -1)
            FindFloor(v);
        if (m_Floor == -1)
            return v;
        Vector3[] _c = GetCorners(v, m_Floor);
        v = LimitColliderBounds(v, _c);
        //remember our initial position and share it
        Vector3 _position = v;
        //Add offset
        v += m_Bottom.m_Center;
        Vector2 g = new Vector2((v.x - _c[0].x) / (_c[1].x - _c[0].x), (v.y - _c[0].y) / (_c[1].y - _c[0].y));
        //prevent object to drag behind. 
        g = new Vector2(1-g.x, 1-g.y);
        float _z = ( g.x * -4 + g.y * -10) - (int)layer * 5 ;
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
        Collider2D _c = GetComponent<Collider2D>();
        if (_c == null)
            return pos;
        pos.x = Mathf.Clamp(pos.x, vs[0].x + _c.bounds.extents.x, vs[1].x - _c.bounds.extents.x);
        //nicer, but wrong
        pos.y = Mathf.Clamp(pos.y, vs[0].y + _c.bounds.extents.y + (transform.position.y - _c.bounds.center.y),
            vs[1].y - _c.bounds.extents.y + (transform.position.y - _c.bounds.center.y));

        return pos;
    }

    public void FindFloor(Vector3 position)
    {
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
            OrderedObject[] _list = gameObject.GetComponents<OrderedObject>();
            for (int i = 0; i < _list.Length; i++)
            {
                _list[i].m_PFloor = value;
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
