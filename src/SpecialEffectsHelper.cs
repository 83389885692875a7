/*
 * Spawns visual effects, particle systems, animated prefabs and floating text bubbles, at world
 * positions chosen by other scripts. Callers reach it through the static Instance. Most methods
 * instantiate one prefab at identity rotation and may attach it under a caller-supplied transform
 * so that it follows that object. Each Transform-based spawn is kept in the shared shotTransform
 * field, which the next spawn overwrites. Animation_Enerv and Animation_GainRessource use a string
 * key (bulle) to pick the sprite, scale, text and animator state of the spawned bubble.
 */
using UnityEngine;

public class SpecialEffectsHelper : MonoBehaviour {
	
	// Singleton instance.
	public static SpecialEffectsHelper Instance;
	
	/// <summary>
	/// Prefab roots spawned by the methods below. The Animation_Enerv prefab must carry an Animator
	/// on its root and a TextMesh among its children.
	/// </summary>
	public Transform PrefabEclair;
    
	public Transform PrefabEnerv;
	public Transform PrefabFaim;
	public ParticleSystem LightEffect;
	public ParticleSystem smokeEffect;
    public ParticleSystem fireEffect;
	public ParticleSystem Dead_ame;
    public ParticleSystem Sad_Object;
    public ParticleSystem Building_effect;
    public ParticleSystem Star_effect;
    public ParticleSystem Hit_Pierre;
    public ParticleSystem Spawn_hab;
    public ParticleSystem Firework;
    public ParticleSystem JobDivins;
    public ParticleSystem QUESTOK;
    public ParticleSystem MAGIC;
    
    public Transform SpellForceSpeed;
    public Transform EFFECT_PERSORARE;
    /// <summary>
    /// These are legacy ParticleEmitter prefabs. emit and emit2 hold the most recent instances
    /// created by Animation_VillageoisRARE.
    /// </summary>
    public ParticleEmitter EFFECT_PERSORARE2;
    public ParticleEmitter EFFECT_PERSORARE3;
    public ParticleEmitter emit;
    public ParticleEmitter emit2;
   
    public ParticleSystem HIT_MONSTER;
   
	public Transform PrefabGainRess;
    public Transform FouetEffect;
    public Transform Babylove;
    public Transform FaireBEBE;
    public Transform ManaPower;
    public Transform Boom;
    /// <summary>
    /// These sprites are swapped into the gain-resource bubble by Animation_GainRessource, one for
    /// each resource key.
    /// </summary>
    public Sprite nourritures;
    public Sprite bois;
    public Sprite pierres;
    public Sprite divins;
    public Sprite CrystalNoir;
    /// <summary>
    /// Holds the instance from the latest Transform-based spawn. It is only a working reference,
    /// because the next call replaces it.
    /// </summary>
    private Transform shotTransform;
	// Use this for initialization
	void Awake () {
		// Register the singleton
		if (Instance != null) {
			// The duplicate is reported but not stopped. The assignment below still makes the
			// newest helper the one that Instance points to.
			Debug.LogError("Multiple instances of SpecialEffectsHelper!");
		}
		
		Instance = this;
	}

    /// <summary>
    /// When objperso is null, the effect's parent is set to null, so it stays at the scene root at
    /// the given position. Otherwise it moves with objperso.
    /// </summary>
    public void SpellForceSpeedF(Vector3 positionX, Transform objperso = null) {
        shotTransform = Instantiate(SpellForceSpeed, positionX, Quaternion.identity) as Transform;       
        shotTransform.parent = objperso;
    }
    public void ManaPowerF(Vector3 positionX, Transform objperso = null) {
        shotTransform = Instantiate(ManaPower, positionX, Quaternion.identity) as Transform;
        shotTransform.parent = objperso;
    }
    
    public void BoomF(Vector3 positionX, Transform objperso = null) {
        shotTransform = Instantiate(Boom, positionX, Quaternion.identity) as Transform;
        shotTransform.parent = objperso;
    }
	
    /// <summary>
    /// The wrapper's return value is discarded. The caller gets nothing back and cannot stop the
    /// particle system.
    /// </summary>
    public void HIT_MONSTERF(Vector3 position) {
        instantiate(HIT_MONSTER, position);
    }
	/// <summary>
	/// Unlike the other spawners, this one reparents only when objperso is given. It also uses a
	/// local variable, so shotTransform is left as it was.
	/// </summary>
	public void Animation_eclair(Vector3 position, Transform objperso = null) {
        Transform eclair = Instantiate (PrefabEclair, position, Quaternion.identity) as Transform;
        if (objperso != null) {
            eclair.transform.parent = objperso;
           
        }
    }

    /// <summary>
    /// bulle picks both the bubble's sprite and its scale. "Crystal" gets 1.5 and the four resource
    /// keys get 0.4. Any other key, null included, leaves the prefab's own sprite and scale. The
    /// bubble is never parented, so it stays where it was spawned.
    /// </summary>
    public void Animation_GainRessource(Vector3 position, Transform objperso = null, string bulle = null, int quantity=0) {
        shotTransform = Instantiate(PrefabGainRess, position, Quaternion.identity) as Transform;
        if (bulle == "Crystal") {
            // The z scale is copied from this helper's own transform, not from the spawned
            // bubble's.
            shotTransform.transform.localScale = new Vector3(1.5f, 1.5f, transform.localScale.z);
            // GetComponentInChildren returns the first SpriteRenderer found, the root included, so
            // the prefab must have its bubble sprite on that first renderer.
            shotTransform.GetComponentInChildren<SpriteRenderer>().sprite = CrystalNoir;
        }
        if (bulle == "bois") {
            shotTransform.transform.localScale = new Vector3(0.4f, 0.4f, transform.localScale.z);
            shotTransform.GetComponentInChildren<SpriteRenderer>().sprite = bois;
        }
        if (bulle == "pierres") {
            shotTransform.transform.localScale = new Vector3(0.4f, 0.4f, transform.localScale.z);
            shotTransform.GetComponentInChildren<SpriteRenderer>().sprite = pierres;
        }
        if (bulle == "divins") {
            shotTransform.transform.localScale = new Vector3(0.4f, 0.4f, transform.localScale.z);
            shotTransform.GetComponentInChildren<SpriteRenderer>().sprite = divins;
        }
        if (bulle == "nourritures") {
            shotTransform.transform.localScale = new Vector3(0.4f, 0.4f, transform.localScale.z);
            shotTransform.GetComponentInChildren<SpriteRenderer>().sprite = nourritures;
        }   
    }



	/// <summary>
	/// Spawns two particle emitters on the same spot and attaches both under objperso, so they
	/// follow the villager.
	/// </summary>
	public void Animation_VillageoisRARE(Vector3 position, Transform objperso = null) {
        emit = Instantiate (EFFECT_PERSORARE2, position, Quaternion.identity) as ParticleEmitter;
        emit2 = Instantiate (EFFECT_PERSORARE3, position, Quaternion.identity) as ParticleEmitter;
        emit.transform.parent = objperso;
        emit2.transform.parent = objperso;
    }
	
	/// <summary>
	/// Spawns a floating bubble and sets its text and animation from bulle. With quantity 5,
	/// "PlusBois" shows "+5" and "MoinsBois" shows "-5". An unknown key leaves the bubble blank
	/// with the animator's default state.
	/// </summary>
	public void Animation_Enerv(Vector3 position, Transform objperso = null,string bulle = null,int quantity = 1) {
        shotTransform = Instantiate(PrefabEnerv, position, Quaternion.identity) as Transform;
        // Speed is set to 1 first, so only the two monster keys below end up faster.
        shotTransform.GetComponent<Animator>().speed = 1f;
        // These three keys stay unparented, so their bubble floats at the spawn point instead of
        // following objperso.
        if(bulle != "PlusXp" && bulle != "MoinsDivinMonster" && bulle != "GoldMonster") {
        shotTransform.parent = objperso;
        }
        // The text is cleared first, so keys that set no text, such as "ZZZ", show no leftover
        // prefab text.
        shotTransform.GetComponentInChildren<TextMesh>().text = string.Empty;
        if (bulle == "ZZZ") {
            shotTransform.GetComponent<Animator>().Play("BulleZZZ");
        }
        if (bulle == "CoutEnd") {
            // The quantity goes on the first line and the food cost on a second line with a minus
            // sign. For example, quantity 3 with ConsommationNourriture 2 shows "3", then "-2".
            shotTransform.GetComponentInChildren<TextMesh>().text = string.Empty + quantity + "\n-" + Nombre_Habitants.ConsommationNourriture;
            shotTransform.GetComponent<Animator>().Play("coutEndurance");
        }
        
        if (bulle == "PlusEnd") {
            shotTransform.GetComponentInChildren<TextMesh>().text = "+" + quantity;
            shotTransform.GetComponent<Animator>().Play("PlusEndurance");
        }

        if (bulle == "PlusBois") {
            shotTransform.GetComponentInChildren<TextMesh>().text = "+" + quantity;
            shotTransform.GetComponent<Animator>().Play("PlusBois");
        }
        // The Moins keys reuse their Plus animation state and change only the sign of the text.
        if (bulle == "MoinsBois") {
            shotTransform.GetComponentInChildren<TextMesh>().text = "-" + quantity;
            shotTransform.GetComponent<Animator>().Play("PlusBois");
        }

        if (bulle == "PlusPierre") {
            shotTransform.GetComponentInChildren<TextMesh>().text = "+" + quantity;
            shotTransform.GetComponent<Animator>().Play("PlusPierre");
        }
        if (bulle == "MoinsPierre") {
            shotTransform.GetComponentInChildren<TextMesh>().text = "-" + quantity;
            shotTransform.GetComponent<Animator>().Play("PlusPierre");
        }

        if (bulle == "PlusNourriture") {
            shotTransform.GetComponentInChildren<TextMesh>().text = "+" + quantity;
            shotTransform.GetComponent<Animator>().Play("PlusNourriture");
        }
        if (bulle == "MoinsNourriture") {
            shotTransform.GetComponentInChildren<TextMesh>().text = "-" + quantity;
            shotTransform.GetComponent<Animator>().Play("PlusNourriture");
        }

        if (bulle == "PlusDivin") {
            shotTransform.GetComponentInChildren<TextMesh>().text = "+" + quantity;
            shotTransform.GetComponent<Animator>().Play("PlusDivin");
        }
        if (bulle == "MoinsDivin") {
            shotTransform.GetComponentInChildren<TextMesh>().text = "-" + quantity;
            shotTransform.GetComponent<Animator>().Play("PlusDivin");
        }

        if (bulle == "MoinsDivinMonster") {
            shotTransform.GetComponentInChildren<TextMesh>().text = "-" + quantity;
            shotTransform.GetComponent<Animator>().Play("PlusDivin");
            // Triples playback speed after the reset to 1 above, so this bubble plays out three
            // times as fast. GoldMonster below uses 2.
            shotTransform.GetComponent<Animator>().speed = 3;
        }

        if (bulle == "GoldMonster") {
            shotTransform.GetComponentInChildren<TextMesh>().text = "+" + quantity;
            shotTransform.GetComponent<Animator>().Play("PlusOr");
            shotTransform.GetComponent<Animator>().speed = 2;
        }
        if (bulle == "coeurdead") {
            shotTransform.GetComponentInChildren<TextMesh>().text = "-" + quantity;
            shotTransform.GetComponent<Animator>().Play("coeurdead");
        }
        
        if (bulle == "PlusXp") {
            shotTransform.GetComponentInChildren<TextMesh>().text = "+" + quantity;
            shotTransform.GetComponent<Animator>().Play("PlusExp");

        }
        

        if (bulle == "PlusOr") {
            shotTransform.GetComponentInChildren<TextMesh>().text = "+" + quantity;
            shotTransform.GetComponent<Animator>().Play("PlusOr");
        }
        if (bulle == "MoinsOr") {
            shotTransform.GetComponentInChildren<TextMesh>().text = "-" + quantity;
            shotTransform.GetComponent<Animator>().Play("PlusOr");
        }

        // Loads the "RougeAv" sprite from a Resources folder for both the first child renderer and
        // the child named "AllStuff2_28". That child must exist, because FindChild returns null
        // and the GetComponent call would then throw.
        if(bulle == "GainRess") {
            shotTransform.GetComponentInChildren<SpriteRenderer>().sprite = Resources.Load<Sprite>("RougeAv");
            shotTransform.transform.FindChild("AllStuff2_28").GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("RougeAv");
            shotTransform.GetComponentInChildren<TextMesh>().text = "444";        
            // Plays state RessGain2 on layer 0, starting 10 percent into the clip instead of at
            // its start.
            shotTransform.GetComponent<Animator>().Play("RessGain2", 0, 0.1f);
            Debug.Log(shotTransform.GetComponentInChildren<Renderer>().name);
        }
    }

    
	public void Animation_faim(Vector3 positionX, Transform objperso = null) {
        shotTransform = Instantiate(PrefabFaim, positionX, Quaternion.identity) as Transform;
        shotTransform.parent = objperso;
    }

    public void Animation_FouetF(Vector3 positionX, Transform objperso = null) {
        shotTransform = Instantiate(FouetEffect, positionX, Quaternion.identity) as Transform;
        shotTransform.parent = objperso;
    }

	public void Spawn_hab_Fon(Vector3 position) {
        instantiate(Spawn_hab, position);
    }

	public void FireworkF(Vector3 position) {
        instantiate(Firework, position);
    }
    public void babyloveF(Vector3 positionX, Transform objperso = null) {
        shotTransform = Instantiate(Babylove, positionX, Quaternion.identity) as Transform;
        shotTransform.parent = objperso;

    }
    public void faireBEBEF(Vector3 positionX, Transform objperso = null) {
        shotTransform = Instantiate(FaireBEBE, positionX, Quaternion.identity) as Transform;
        shotTransform.parent = objperso;

    }


    public void MAGICF(Vector3 position) {
        instantiate(MAGIC, position);
    }

    public void HitStone(Vector3 position) {
        instantiate(Hit_Pierre, position);
    }

	public void JobDivinsF(Vector3 position) {
        instantiate(JobDivins, position);
    }

    public void Sad(Vector3 position) {
        instantiate(Sad_Object, position);
    }
    public void Star(Vector3 position) {
        instantiate(Star_effect, position);
    }

    public void Building(Vector3 position) {
        instantiate(Building_effect, position);
    }

    /// <summary>
    /// Smoke and fire are two separate particle prefabs spawned at the same point, so together they
    /// make one explosion.
    /// </summary>
    public void Explosion(Vector3 position) {
       instantiate(smokeEffect, position);
       instantiate(fireEffect, position);
    }

    public void F_Dead_ame(Vector3 position) {
        instantiate(Dead_ame, position);
    }

    public void F_LightEffect(Vector3 position,Transform objperso = null) {
         // The ParticleSystem instance is converted to its transform so that it can be parented
         // like the Transform-based effects.
         shotTransform = (Instantiate(LightEffect, position, Quaternion.identity) as ParticleSystem).transform;
         shotTransform.parent = objperso;
    }
	 public void F_QUESTOK(Vector3 position) {
        instantiate(QUESTOK, position);
    }

    /// <summary>
    /// Shared spawner for the particle-system effects. It instantiates at identity rotation without
    /// a parent and returns the new instance.
    /// </summary>
    private ParticleSystem instantiate(ParticleSystem prefab, Vector3 position) {

		ParticleSystem newObject = Instantiate(
			prefab, 
			position, 
			Quaternion.identity
		) as ParticleSystem;

		return newObject;
	}
}
