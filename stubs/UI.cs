// Stand-in for the Unity engine: UnityEngine.UI (graphics, buttons, sliders, fields; no layout or rendering).
using System;
using UnityEngine.Events;

namespace UnityEngine.UI;

public class Graphic : MonoBehaviour
{
    public Color color { get; set; } = Color.white;
}
public class Text : Graphic
{
    public string text { get; set; } = "";
}
public class Image : Graphic
{
    public Sprite sprite { get; set; }
    public float fillAmount { get; set; } = 1;
}

public class Selectable : MonoBehaviour
{
    public bool interactable { get; set; } = true;
    public Graphic targetGraphic { get; set; }
    /// <summary>
    /// Falls back to an Image on the same object when targetGraphic is not an Image; Unity's
    /// Selectable.image returns only targetGraphic as an Image, or null otherwise.
    /// </summary>
    public Image image { get => targetGraphic as Image ?? GetComponent<Image>(); set => targetGraphic = value; }
}

public class Button : Selectable
{
    [Serializable] public class ButtonClickedEvent : UnityEvent { }
    [SerializeField] ButtonClickedEvent m_OnClick = new ButtonClickedEvent();
    public ButtonClickedEvent onClick { get => m_OnClick; set => m_OnClick = value; }
    // A user's tap: only fires when the button is active, enabled and interactable.
    public bool Press()
    {
        if (!isActiveAndEnabled || !interactable) return false;
        m_OnClick.Invoke();
        return true;
    }
}

public class Slider : Selectable
{
    [Serializable] public class SliderEvent : UnityEvent<float> { }
    [SerializeField] SliderEvent m_OnValueChanged = new SliderEvent();
    float _value;
    public SliderEvent onValueChanged { get => m_OnValueChanged; set => m_OnValueChanged = value; }
    public float minValue { get; set; } = 0;
    public float maxValue { get; set; } = 1;
    float Clamp(float v) => Mathf.Clamp(v, minValue, maxValue);
    public float value
    {
        get => _value;
        set { float v = Clamp(value); if (v == _value) return; _value = v; m_OnValueChanged.Invoke(v); }
    }
}

public class InputField : Selectable
{
    [Serializable] public class SubmitEvent : UnityEvent<string> { }
    [SerializeField] SubmitEvent m_OnEndEdit = new SubmitEvent();
    string _text = "";
    public SubmitEvent onEndEdit { get => m_OnEndEdit; set => m_OnEndEdit = value; }
    public string text { get => _text; set => _text = value ?? ""; }
    // A user's edit: sets the text, then ends the edit.
    public void EndEdit(string v) { text = v; m_OnEndEdit.Invoke(_text); }
}
