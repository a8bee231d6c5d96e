/*
 * At Start, begins a looping iTween punch-scale on the object, by vector over time_anim after
 * time_delay.
 */
using UnityEngine;

public class AnimationPulseIcon : MonoBehaviour {

	public Vector3 vector;
	public float time_anim;
	public float time_delay;

	void Start()
	{
		Anim_Start();
	}

	void Update()
	{

	}

	private void Anim_Start()
	{
		iTween.PunchScale(gameObject, iTween.Hash("amount",vector,"time", time_anim, "delay", time_delay, "looptype", iTween.LoopType.loop));
	}

	private void Anim_Stop()
	{

	}
}
