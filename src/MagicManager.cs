/*
 * Manages the player's spell charges and effects. MagicPower adds charges and sets the spell type
 * in StaticVariables. CasteMagic spends a charge and starts the matching animation on
 * AnimationControl, while ShootFlames, ShootElectric and ShieldGenereator spawn the effect prefab
 * at mt_magicSource. ShieldSpellCasted turns on ignoring collisions between layers 10 and 11, and
 * Update times the shield out, destroying it and restoring those collisions.
 */
using UnityEngine;

public class MagicManager : MonoBehaviour 
{
    public static MagicManager staticscript_magicManager;
    public Transform mt_magicSource;
    public GameObject mg_prefabElectric;
    public GameObject mg_prefabFire;
    public GameObject mg_prefabShield;
    public CharacterControl mscript_Charcontrol;
    public AnimationControl mscript_AnimControl;
    /// <summary>
    /// Holds only the most recently spawned effect. Each spawn overwrites it, so earlier effects
    /// are no longer tracked here.
    /// </summary>
    private GameObject mg_Effect;
    public float mf_setShieldTime;
    /// <summary>
    /// Counts down from mf_setShieldTime while a shield exists, and is reset to it after each
    /// expiry.
    /// </summary>
    public float mf_shieldTimer;

    void OnEnable()
    {
        if (staticscript_magicManager == null)
        {
            staticscript_magicManager = this;
        }
    }

    void OnDisable()
    {
        if (staticscript_magicManager != null)
        {
            staticscript_magicManager = null;
        }
    }

    void Start () 
	{
        // The ignore setting is global to the physics engine, so it is cleared at start in case a
        // shield left it on.
        Physics.IgnoreLayerCollision(10, 11, false);   
        mf_shieldTimer = mf_setShieldTime;     
	}

    void Update()
    {
        // Only the shield is parented to this object, so the parent check tells a live shield
        // apart from a fireball held in mg_Effect.
        if ((mg_Effect != null)&&(StaticVariables.enum_magicType == eMagicType.Shield)&&(mg_Effect.transform.parent == transform)) 
		{
			// The timer drops 10 units per second, so a mf_setShieldTime of 50 lasts 5 seconds.
			mf_shieldTimer -= Time.deltaTime * 10;
			if (mf_shieldTimer <= 0) 
			{
				Destroy(mg_Effect);
				Physics.IgnoreLayerCollision(10, 11, false);
				mf_shieldTimer = mf_setShieldTime;
			}
		}   
    }

    public void CasteMagic()
    {
        // Casting needs a charge and a character state other than Run. PowerNumberDisplay is
        // called whenever charges remain, even if no branch cast.
        if (StaticVariables.sv_ispellNumber > 0)
        {
            if (StaticVariables.enum_magicType == eMagicType.Electric && mscript_Charcontrol.s_characterState != "Run")
            {
                StaticVariables.sv_ispellNumber--;
                StaticVariables.enum_actionState = eMobileActionState.Magic;
                mscript_AnimControl.ElectricBall();
            }
            else if (StaticVariables.enum_magicType == eMagicType.Fire && mscript_Charcontrol.s_characterState != "Run")
            {
                StaticVariables.sv_ispellNumber--;
                StaticVariables.enum_actionState = eMobileActionState.Magic;
                mscript_AnimControl.FireBall();
            }
            else if (StaticVariables.enum_magicType == eMagicType.Shield && mscript_Charcontrol.s_characterState != "Run" && (mg_Effect == null || mg_Effect.transform.parent != transform))
            {
                StaticVariables.sv_ispellNumber--;
                StaticVariables.enum_actionState = eMobileActionState.Magic;
                mscript_AnimControl.Shield();
            }
            GameManager.staticscript_gameManager.PowerNumberDisplay();
        }

    }
    
    public void ShootFlames()
    {
        mg_Effect = Instantiate(mg_prefabFire, mt_magicSource.position, Quaternion.identity) as GameObject;
        AchievementHandler.staticscript_AchHandler.MagicUsed();
    }
    
    public void ShootElectric()
    {
        mg_Effect = Instantiate(mg_prefabElectric, mt_magicSource.position, Quaternion.identity) as GameObject;
        AchievementHandler.staticscript_AchHandler.MagicUsed();
    }

    public void ShieldGenereator()
    {
        mg_Effect =  Instantiate(mg_prefabShield, mt_magicSource.position, Quaternion.identity) as GameObject;
        mg_Effect.transform.parent = gameObject.transform;
        AchievementHandler.staticscript_AchHandler.MagicUsed();
    }

    public void ShieldSpellCasted()
    {
        Physics.IgnoreLayerCollision(10, 11, true);     
    }

    public void ChangeMagicState() 
    {
		if (StaticVariables.sv_bstartRun) 
        {
			StaticVariables.enum_actionState = eMobileActionState.Run;
        }
		else 
        {
			StaticVariables.enum_actionState = eMobileActionState.Stop;
        }
    }
    
    /// <summary>
    /// Charges form one shared pool: MagicPower(2, 3) with 1 charge left gives 4 charges, all now
    /// fire. Any i_spell other than 1 to 3 clears the charges and the type without updating the
    /// type display.
    /// </summary>
    public void MagicPower(int i_spell, int spellNumber)
    {
        if (i_spell == 1)
        {
            StaticVariables.sv_ispellNumber = StaticVariables.sv_ispellNumber + spellNumber;
            StaticVariables.enum_magicType = eMagicType.Electric;
            GameManager.staticscript_gameManager.DisplayMagicType();
        }
        else if (i_spell == 2)
        {
            StaticVariables.sv_ispellNumber = StaticVariables.sv_ispellNumber + spellNumber;
            StaticVariables.enum_magicType = eMagicType.Fire;
            GameManager.staticscript_gameManager.DisplayMagicType();
        }
        else if (i_spell == 3)
        {
            StaticVariables.sv_ispellNumber = StaticVariables.sv_ispellNumber + spellNumber;
            StaticVariables.enum_magicType = eMagicType.Shield;
            GameManager.staticscript_gameManager.DisplayMagicType();
        }
        else
        {
            StaticVariables.sv_ispellNumber = 0;
            StaticVariables.enum_magicType = eMagicType.none;
        }
    }

    public void DestroyAfterWin()
    {
        // Only the latest effect can be removed, since mg_Effect tracks just one.
        if (mg_Effect != null)
        {
            Destroy(mg_Effect);
        }
    }
}
