/*
 * Virtual joystick on NGUI. A press records the touch id, and UpdateMe, which must be called from
 * outside each frame, moves the knob toward that touch, clamped to a circle around the joystick.
 * Pos exposes the clamped screen-space offset. Release puts the base and the knob back at the
 * position saved in Start and zeroes the offset. With flexPos, the whole joystick first jumps to
 * where the touch began.
 */
using UnityEngine;

public class UIJoystick : MonoBehaviour {
	public UISprite outline;
	public bool flexPos = false;

	private UISprite joystickImage, joyBGImage; //NGUI용 이미지
	private Transform joystickTransform;
	private Transform joyTransform;
	private Vector2 joyPos;
	private Vector3 originLocalPos;


	private UIRoot root;

	private float radius;

	private Vector3 centerPos;
	
	bool isPressed = false;
	//벡터값
	private int touchId;
	private Vector3 deltaPos;


	public bool IsPressed {
        get { return isPressed; }
    }
	public Vector2 Pos {
        get { return deltaPos; }
    }

	void Awake() {
        joystickImage = transform.FindChild("Joystick").GetComponent<UISprite>();
        joystickTransform = joystickImage.transform;
        
		joyBGImage = transform.FindChild("BG").GetComponent<UISprite>();
		// The knob's travel radius is half the width difference, e.g. a 200-wide background and an
		// 80-wide knob give 60.
		radius = Mathf.Abs(joyBGImage.width - joystickImage.width) / 2;
	}

	// Use this for initialization
	void Start () {
		joyTransform = transform;

		joyPos = (Vector2)transform.position;

		root = NGUITools.FindInParents<UIRoot>(gameObject);

        if (root == null)
        {
            Debug.Log("no parent");
        }


		centerPos = UICamera.mainCamera.WorldToScreenPoint (transform.position);

		originLocalPos = transform.localPosition;
	}

	void validateFlexPos(){
		if(!flexPos){
			return;
		}

		Vector3 pos = UICamera.GetTouch(touchId).pos;

		joyTransform.position =  UICamera.currentCamera.ScreenToWorldPoint(pos);

		centerPos = UICamera.mainCamera.WorldToScreenPoint (joyTransform.position);
	}
	
	void OnPress(bool press) {
		if (press) {
			isPressed = true;
			touchId = UICamera.currentTouchID;
			validateFlexPos();
		} else {
			isPressed = false;
			Reset();
		}
	}

	Vector3 GetWorldPosition(Vector3 pos)
	{
		Vector3 joystickScreenPos = UICamera.currentCamera.WorldToScreenPoint (joyTransform.position);

		deltaPos = pos - joystickScreenPos;
		
		// Example with radius 60: an offset of (90, 120) has length 150, so it is scaled down to
		// (36, 48).
		if(deltaPos.magnitude > radius){
			deltaPos = deltaPos.normalized * radius;
		}

		return UICamera.currentCamera.ScreenToWorldPoint (joystickScreenPos + deltaPos);
	}

    public void UpdateMe() {
        if (isPressed) {
            joystickTransform.position = GetWorldPosition(UICamera.GetTouch(touchId).pos);
        }
	}
	
	public void Reset() {
		joyTransform.position = joyPos;
		joystickTransform.position = joyPos;

		deltaPos = Vector2.zero; //조이스틱 제자리
		centerPos = UICamera.mainCamera.WorldToScreenPoint (transform.position);
	}
}
