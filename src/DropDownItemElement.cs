/*
 * One selectable row of a drop-down, made of a label, an optional check image and an on/off state
 * whose changes can raise toggleEvent.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;


public class DropDownItemElement : MonoBehaviour {

    [SerializeField]
    private Image checkImage;
    [SerializeField]
    private Text  elementText;
    public UnityEvent toggleEvent = new UnityEvent();

    private RectTransform _elementRect;
    public RectTransform elementRect {
        get {
            if(_elementRect == null)
            {
                _elementRect = gameObject.GetComponent<RectTransform>();
            }
            return _elementRect;
        }
    }
    /// <summary>
    /// Writing the label also renames the GameObject to match.
    /// </summary>
    public string text {
        get { return elementText.text;}
        set { 
            elementText.text = value;
            gameObject.name = value;
        }
    }
    public Vector2 size
    {
        get {return elementRect.rect.size;}
    }
    /// <summary>
    /// Starts on; the check image follows this state through UpdateState.
    /// </summary>
    private bool _isOn = true;
	public bool isOn
    {
		get { 
            return _isOn; 
        }
		// toggleEvent fires only on an actual change, whether it comes through Toggle or direct
		// assignment.
		set{
			if(_isOn != value)
            {
				_isOn = value;
                ToggleEvent();
            }
		}

	}

    /// <summary>
    /// Changes the state and the check image without raising toggleEvent, for updates driven by the
    /// owning list.
    /// </summary>
    public void SetToggleWithoutEvent(bool targetFlag)
    {
        _isOn = targetFlag;
        UpdateState();
    }
    void ToggleEvent()
    {
        if (toggleEvent != null)
        {
            toggleEvent.Invoke();
        }
        UpdateState();
    }
    void UpdateState()
    {
        if (checkImage != null)
        {
            checkImage.enabled = isOn;
        }
    }
    [ContextMenu("Toggle")]
    public void Toggle()
    {
		isOn = !isOn;
    }
    public void Toggle(bool flag)
    {
		isOn = flag;
    }
    /// <summary>
    /// Both overloads compare label text with an ordinal, case-sensitive string comparison, not
    /// object identity.
    /// </summary>
    public bool Equals(DropDownItemElement value)
    {
        return Equals(value.text);
    }
    public bool Equals(string value)
    {
        return text.Equals(value);
    }



}
