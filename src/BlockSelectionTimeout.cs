/*
 * Shows RunGameBoardObjects.Timer on an NGUI slider as a fraction of MaximumPauseTime, clamped to
 * the range 0 to 1.
 */
using UnityEngine;

public class BlockSelectionTimeout : MonoBehaviour
{
    private UISlider _progressSlider;

    void Start()
    {
        _progressSlider = transform.GetComponent<UISlider>();
    }

    void Update()
    {
        if (RunGameBoardUserFunctions.MaximumPauseTime <= RunGameBoardObjects.Timer)
        {
            _progressSlider.sliderValue = 1.0f;
        }
        else if (RunGameBoardObjects.Timer > 0)
        {
            // A Timer of 1.5 with a maximum of 3 fills half the slider.
            _progressSlider.sliderValue = (RunGameBoardObjects.Timer / RunGameBoardUserFunctions.MaximumPauseTime);
        }
        else
        {
            _progressSlider.sliderValue = 0.0f;
        }

        // Applied last, so in Draw selection mode releasing the mouse button empties the slider
        // whatever the timer says.
        if (GameState.ModeForSelection == GameState.SelectionAbility.Draw && Input.GetMouseButton(0) == false)
        {
            _progressSlider.sliderValue = 0.0f;
        }

    }

}
