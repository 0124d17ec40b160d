/*
 * Unlocks the character numbered in this object's name. The PlayVideo callback starts the unlock
 * animation, and a second later StopUnlockAni hides the lock, lets the parent Character be dragged
 * and writes 0 to its PlayerPrefs key.
 */
using System;
using UnityEngine;

public class UnlockCharacter : MonoBehaviour
{
    private Animator animator;
    private int characterIndex;

    private int playUnlockAniID = Animator.StringToHash("playUnlockAni");

    private void Start()
    {
        string[] pNameParts = gameObject.name.Split(new char[] { '_' });
        // A name like "Lock_3" gives index 3, and a name without an underscore or a numeric second
        // part makes Start throw.
        characterIndex = int.Parse(pNameParts[1]);
        animator = GetComponent<Animator>();
    }

    public void PlayUnlockAni()
    {
        CytarenSdk.PlayVideo(() =>
        {
            animator.SetBool(playUnlockAniID, true);
            Invoke("StopUnlockAni", 1f);
        });
    }

    public void StopUnlockAni()
    {
        animator.SetBool(playUnlockAniID, false);
        gameObject.SetActive(false);

        var character = transform.parent.GetComponent<Character>();
        character.m_CanDrag = true;

        PlayerPrefs.SetInt("LockCharacter_" + characterIndex, 0);

    }
}
