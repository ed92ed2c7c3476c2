/*
 * Resizes and moves the pop-up background to follow the Label Vex label whenever the label's x
 * scale changes.
 */
using UnityEngine;

public class PopupResizeBG : MonoBehaviour
{
    private Transform _label;
    private Transform _background;
    private float _lastTextScaleX;

    private Vector3 _startTextSize;
    private Vector3 _textSize;

    private Vector3 _textScale;
    private Vector3 _bgScale;
    private Vector3 _bgPosition;

    public PopupResizeBG()
    {

    }

    void Start()
    {
        _label = GameObject.Find("Label Vex Holder/Label Offset/Panel/Label Vex").transform;
        _lastTextScaleX = _label.localScale.x;
        _startTextSize = _label.GetComponent<UILabel>().relativeSize;
        _background = GameObject.Find("Label Vex Holder/Label Offset/Panel/Background Panel").transform;
    }

    void Update()
    {
        // A change of text at the same scale does not resize the background.
        if (_label.localScale.x != _lastTextScaleX)
        {
            _lastTextScaleX = _label.localScale.x;

            _textScale = _label.localScale;
            _textSize = _label.GetComponent<UILabel>().relativeSize;


            // Width scales with both the label scale and the text width relative to the start. An
            // x scale of 30 with text twice its starting width gives 30 * 22 / 30 * 2 = 44; depth
            // is the y scale * 4 / 30.
            _bgScale.x = _textScale.x * 22 / 30 * _textSize.x / _startTextSize.x;
            _bgScale.y = 1.0f;
            _bgScale.z = _textScale.y * 4 / 30;
            _background.localScale = _bgScale;

            _bgPosition = _label.localPosition;
            _bgPosition.y -= 2;
            _background.localPosition = _bgPosition;
        }
    }
}
