/*
 * Derives a depth value from where a position sits on a floor rectangle held by the camera
 * controller. Init must run first to fetch that controller, since GetCorners reads its floor rects
 * by index.
 */
using UnityEngine;

public class Zorder:MainComponent
{

    public CameraControll m_CameraControll;

    public override void Init()
    {
        m_CameraControll = App._Instance.m_Camera;
    }

    public Vector3 GetOrderedPosition(Vector3 v, ZLayer layer, int floor = 0)
    {
        Vector3[] corners = GetCorners(v, floor);

        v.x = Mathf.Clamp(v.x, corners[0].x, corners[1].x);
        v.y = Mathf.Clamp(v.y, corners[0].y, corners[1].y);

        Vector2 p = new Vector2((v.x - corners[0].x) / (corners[1].x - corners[0].x),
                                (v.y - corners[0].y) / (corners[1].y - corners[0].y));

        p = new Vector2(1 - p.x, 1 - p.y); //flip the corners over so the origin of the camera is at 0,0
        // Example: the floor's bottom-left corner gives p=(1,1) and z=-14, and its top-right gives
        // z=0, so y weighs 2.5 times x; each layer step subtracts a further 5.
        float z = p.x * -4 + p.y * -10 - ((int)layer * 5);
        return new Vector3(v.x, v.y, z);
    }

    public Vector3[] GetCorners(Vector3 position,int floor = 0)
    {
        return new Vector3[] {
        new Vector3(m_CameraControll.m_FloorRects[floor].x,
        m_CameraControll.m_FloorRects[floor].y, 0f),
        new Vector3(m_CameraControll.m_FloorRects[floor].x + m_CameraControll.m_FloorRects[floor].width,
        m_CameraControll.m_FloorRects[floor].y + m_CameraControll.m_FloorRects[floor].height, 0f)};
    }
    
}
