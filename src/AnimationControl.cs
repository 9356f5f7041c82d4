using UnityEngine;
//---------Script Purpose-------------------
//Drives the player's Animator and makes the calls of its clips' events:
//the slide's colliders and the spells' shots
//------------------------------------------
public class AnimationControl : MonoBehaviour
{
	public float mf_slideTime = 0.75f;//length of the slide clip
	public float mf_castTime = 0.5f;//length of a casting clip
	private Animator manim_player;
	private CharacterControl mscript_charControl;

	void Awake()
	{
		manim_player = GetComponent<Animator>();
		mscript_charControl = GetComponent<CharacterControl>();
	}

	public void StandIdle()
	{
		manim_player.SetTrigger("Idle");
	}

	public void Run()
	{
		manim_player.SetTrigger("Run");
	}

	public void Jump()
	{
		manim_player.SetTrigger("Jump");
	}

	public void Slide()
	{
		manim_player.SetTrigger("Slide");
		mscript_charControl.SlideCollider();
		Invoke("SlideEnd", mf_slideTime);
	}

	public void Dead()
	{
		manim_player.SetTrigger("Dead");
	}

	public void ElectricBall()
	{
		manim_player.SetTrigger("ElectricBall");
		MagicManager.staticscript_magicManager.ShootElectric();
		Invoke("CastEnd", mf_castTime);
	}

	public void FireBall()
	{
		manim_player.SetTrigger("FireBall");
		MagicManager.staticscript_magicManager.ShootFlames();
		Invoke("CastEnd", mf_castTime);
	}

	public void Shield()
	{
		manim_player.SetTrigger("Shield");
		MagicManager.staticscript_magicManager.ShieldGenereator();
		MagicManager.staticscript_magicManager.ShieldSpellCasted();
		Invoke("CastEnd", mf_castTime);
	}

	void SlideEnd()
	{
		mscript_charControl.StandCollider();
	}

	void CastEnd()
	{
		MagicManager.staticscript_magicManager.ChangeMagicState();
	}
}
