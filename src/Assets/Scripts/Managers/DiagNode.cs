using UnityEngine;

// 엔딩 대사 한 단계 : Type & 1 -> IncTime 동안 나타남, Interval 대기, Type & 2 -> DecTime 동안 사라짐
public class DiagNode {
	public UIWidget Diag { get; private set; }
	public float IncTime { get; private set; }
	public float Interval { get; private set; }
	public float DecTime { get; private set; }
	public int Type { get; private set; }

	public DiagNode(UIWidget diag, float incTime, float interval, float decTime, int type) {
		Diag = diag;
		IncTime = incTime;
		Interval = interval;
		DecTime = decTime;
		Type = type;
	}
}
