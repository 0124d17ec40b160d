/*
 * Scrolls the renderer's main texture offset every frame at m_XSpeed and m_YSpeed units per
 * second.
 */
using UnityEngine;

public class MaterialOffsetAnimation : MonoBehaviour {
	private Vector2 offset;
	public float m_XSpeed;
	public float m_YSpeed;
    Material m_Material;
    // Use this for initialization
    void Start () {
        m_Material = GetComponent<Renderer>().material;
        offset = m_Material.GetTextureOffset("_MainTex");
    }

    // Update is called once per frame
    void Update () {
        offset += new Vector2(m_XSpeed * Time.deltaTime, m_YSpeed * Time.deltaTime);
        // The applied offset wraps with %1, so 2.3 becomes 0.3, while the accumulated offset keeps
        // growing.
        m_Material.mainTextureOffset = new Vector2(offset.x %1, offset.y %1);
	}
}
