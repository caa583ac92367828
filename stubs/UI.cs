// Stand-in for the Unity engine: UnityEngine.UI (graphics, buttons, sliders, fields; no layout or rendering).
using System;
using UnityEngine.Events;

namespace UnityEngine.UI;

public class CanvasScaler : Behaviour { }
public class GraphicRaycaster : Behaviour { }
public class Graphic : MonoBehaviour
{
    public Color color { get; set; } = Color.white;
    public bool raycastTarget { get; set; } = true;
}
public class MaskableGraphic : Graphic { }
public class Text : MaskableGraphic
{
    public string text { get; set; } = "";
    public int fontSize { get; set; } = 14;
    public TextAnchor alignment { get; set; }
    public Font font { get; set; }
}
public class Image : MaskableGraphic
{
    public enum Type { Simple, Sliced, Tiled, Filled }
    public Sprite sprite { get; set; }
    public float fillAmount { get; set; } = 1;
    public Type type { get; set; }
}
public class RawImage : MaskableGraphic { public Texture texture { get; set; } }

public class Selectable : MonoBehaviour
{
    public bool interactable { get; set; } = true;
    public Graphic targetGraphic { get; set; }
    public Image image { get => targetGraphic as Image ?? GetComponent<Image>(); set => targetGraphic = value; }
    public bool IsInteractable() => interactable;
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
    public bool wholeNumbers { get; set; }
    public float normalizedValue => maxValue == minValue ? 0 : (_value - minValue) / (maxValue - minValue);
    float Clamp(float v) { v = Mathf.Clamp(v, minValue, maxValue); return wholeNumbers ? Mathf.RoundToInt(v) : v; }
    public float value
    {
        get => _value;
        set { float v = Clamp(value); if (v == _value) return; _value = v; m_OnValueChanged.Invoke(v); }
    }
    public void SetValueWithoutNotify(float v) => _value = Clamp(v);
}

public class Toggle : Selectable
{
    [Serializable] public class ToggleEvent : UnityEvent<bool> { }
    [SerializeField] ToggleEvent m_OnValueChanged = new ToggleEvent();
    bool _isOn;
    public ToggleEvent onValueChanged { get => m_OnValueChanged; set => m_OnValueChanged = value; }
    public bool isOn { get => _isOn; set { if (_isOn == value) return; _isOn = value; m_OnValueChanged.Invoke(value); } }
    public void SetIsOnWithoutNotify(bool v) => _isOn = v;
}

public class InputField : Selectable
{
    [Serializable] public class SubmitEvent : UnityEvent<string> { }
    [Serializable] public class OnChangeEvent : UnityEvent<string> { }
    [SerializeField] SubmitEvent m_OnEndEdit = new SubmitEvent();
    [SerializeField] OnChangeEvent m_OnValueChanged = new OnChangeEvent();
    string _text = "";
    public SubmitEvent onEndEdit { get => m_OnEndEdit; set => m_OnEndEdit = value; }
    public OnChangeEvent onValueChanged { get => m_OnValueChanged; set => m_OnValueChanged = value; }
    public int characterLimit { get; set; }
    public string text { get => _text; set { value ??= ""; if (_text == value) return; _text = value; m_OnValueChanged.Invoke(value); } }
    public void SetTextWithoutNotify(string v) => _text = v ?? "";
    // A user's edit: sets the text, then ends the edit.
    public void EndEdit(string v) { text = v; m_OnEndEdit.Invoke(_text); }
}
