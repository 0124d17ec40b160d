/*
 * Concrete remote-config component that adds nothing to InitRemoteConfigBase.
 */
using UnityEngine;

public class InitRemoteConfig : InitRemoteConfigBase
{
}
