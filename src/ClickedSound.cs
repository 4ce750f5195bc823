/*
 * Plays sound effect 8 through SoundManager whenever this object is clicked.
 */
using UnityEngine;

public class ClickedSound : MonoBehaviour {
    void OnClick()
    {
        SoundManager.Instance.PlaySE(8);
    }
}
