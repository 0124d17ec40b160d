/*
 * On press, tweens the main camera over 0.6 seconds to the "TargetCamera" child's position, locks
 * camera movement, shows the side banners and disables the character-selection and elevator
 * buttons. SideBanner.HideBanners turns these back on.
 */
using UnityEngine;

public class ShowAdBanner : InteractableObject
{
    #region private members 	
    #endregion

    #region public members 	
    public SideBanner m_Banner;
    #endregion

    #region mono 	
    #endregion

    #region public methods 	
    public override void ActionDown(Vector3 mousePosition)
    {
        var go = Camera.main.gameObject;

        TweenPosition.Begin(go, 0.6f, transform.Find("TargetCamera").position, go.transform.position,
            null, UITweener.Method.EaseInOut);

        App._Instance.m_Camera.m_EnabledMovement = false;
        m_Banner.ShowBanners();

        App._Instance.m_CharSelectionR.EnableButton(false);
        App._Instance.EnableElevatorButton(false);

        base.ActionDown(mousePosition);
    }
    #endregion

    #region private methods 	
    #endregion
}
