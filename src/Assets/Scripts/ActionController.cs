using UnityEngine;

// 플레이어가 트리거 안에 있는 오브젝트 하나를 기억하고, 액션 버튼(interactionButton)을 누르면 그 동작을 실행
public class ActionController : MonoBehaviour
{
	private GameObject target;

	public void Register(GameObject target)
	{
		this.target = target;
	}

	public void Unregister()
	{
		target = null;
	}

	// interactionButton OnClick
	public void RunAction()
	{
		if (target == null)
		{
			return;
		}

		IActionControl actionControl = target.GetComponent<IActionControl>();
		if (actionControl != null)
		{
			actionControl.Action();
		}
	}
}
