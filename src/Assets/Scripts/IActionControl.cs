using UnityEngine;

// ActionController 에 등록된 오브젝트가 액션 버튼으로 실행하는 동작
public interface IActionControl
{
	void Action();
}
