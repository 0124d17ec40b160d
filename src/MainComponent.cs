/*
 * Base class whose virtual Init and LateInit do nothing unless overridden.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class MainComponent : MonoBehaviour
{
	public virtual void Init () {}
	public virtual void LateInit () {}
}
