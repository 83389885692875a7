/*
 * Holds a scene-wide collection of audio clips and plays them on request. Other scripts reach it
 * through the static Instance. Each public Make… method hands one clip, or one clip picked at
 * random, to MakeSound, which fires it off at this object's position. The component must have
 * woken up before any caller uses Instance.
 */
using UnityEngine;

public class SoundEffectsHelper : MonoBehaviour {
    /// <summary>
    /// Set in Awake and read by other scripts, such as WarningBulle.actualisation_info. It stays
    /// null until a helper's Awake has run.
    /// </summary>
    public static SoundEffectsHelper Instance;

    /// <summary>
    /// Each clip is a serialized field set on the component. A method plays only the clip that its
    /// field holds.
    /// </summary>
    public AudioClip explosionSound;
    public AudioClip clicZoneSound;
    public AudioClip BuildingSound;
    public AudioClip BuildingSoundMarteau;
    public AudioClip BuildingSoundFini;
    public AudioClip playerShotSound;
    public AudioClip enemyShotSound;
    public AudioClip JumpSound;
    public AudioClip clic;
    public AudioClip fishSound;
    public AudioClip boisSound;
    public AudioClip ArbreDownSound;
    public AudioClip PierreSound;
    public AudioClip RockDownSound;
    public AudioClip poissonDownSound;
    public AudioClip WarningInfoSound;
    public AudioClip boostSound;
    public AudioClip newHommeSound;
    public AudioClip NewGirlSound;
    public AudioClip RezRessSound;
    public AudioClip QuestOKSound;
    public AudioClip PluieSound;
    public AudioClip fireSound;
    public AudioClip windSound;
    public AudioClip buysound;
    public AudioClip fouetsound;
    public AudioClip Babyrire;
    public AudioClip FSONS1;
    public AudioClip FSONS2;
    public AudioClip FSONS3;
    public AudioClip FSONS4;
    public AudioClip FSONS5;
    public AudioClip FSONS6;
    public AudioClip FSONS7;
    public AudioClip FSONS8;
    public AudioClip FSONS9;
    public AudioClip MSONS1;
    public AudioClip MSONS2;
    public AudioClip MSONS3;
    public AudioClip MSONS4;
    public AudioClip MSONS5;
    public AudioClip MSONS6;
    public AudioClip MSONS7;
    public AudioClip MSONS8;
    public AudioClip MSONS9;
    public AudioClip HITMEN;

    public AudioClip CLIC_ONLINE;
    public AudioClip CLIC_BAD;
    /// <summary>
    /// A second helper only logs an error and then replaces Instance, so the helper that woke last
    /// serves every later call.
    /// </summary>
    void Awake() {
        // Register the singleton
        if (Instance != null) {
            Debug.LogError("Multiple instances of SoundEffectsHelper!");
        }

        Instance = this;
    }

    /// <summary>
    /// Each one-line Make… method forwards its single field to MakeSound, so changing a sound means
    /// changing the field's assigned clip, not the code.
    /// </summary>
    public void BabyrireF() {
        MakeSound(Babyrire);
    }
    public void MakeFouetF() {
        MakeSound(fouetsound);
    }
    public void MakeHITMEN() {
        MakeSound(HITMEN);
    }
    public void MakeCLIC_BAD() {
        MakeSound(CLIC_BAD);
    }
    public void MakebuySound() {
        MakeSound(buysound);
    }
    public void MakeCLIC_ONLINE() {
        MakeSound(CLIC_ONLINE);
    }
    public void MakewindSound() {
        MakeSound(windSound);
    }
    public void MakefireSound() {
        MakeSound(fireSound);
    }
    public void MakePluieSound() {
        MakeSound(PluieSound);
    }
    

    /// <summary>
    /// Plays one of nine male voice clips. Random.Range with ints excludes the upper bound, so
    /// IdRandom falls in 1..9 and exactly one branch matches, each with about a one-in-nine chance.
    /// For example, a draw of 4 plays MSONS4.
    /// </summary>
    public void MakeSonHomme() {
        int IdRandom;
        IdRandom = Random.Range(1, 10);
        if (IdRandom == 1) {

        MakeSound(MSONS1);
        }
        if(IdRandom == 2) {
        MakeSound(MSONS2);
        }
        if (IdRandom == 3) {
        MakeSound(MSONS3);
        }
        if (IdRandom == 4) {
        MakeSound(MSONS4);
        }
        if (IdRandom == 5) {
        MakeSound(MSONS5);
        }
        if (IdRandom == 6) {
        MakeSound(MSONS6);
        }
        if (IdRandom == 7) {
        MakeSound(MSONS7);
        }
        if (IdRandom == 8) {
        MakeSound(MSONS8);
        }
        if (IdRandom == 9) {
        MakeSound(MSONS9);
        }
    }



	/// <summary>
	/// This is the female counterpart of MakeSonHomme, with the same 1..9 draw mapped onto
	/// FSONS1..FSONS9. It also logs the drawn value each time.
	/// </summary>
	public void MakeSonFemme() {
        int IdRandom;
        IdRandom = Random.Range(1, 10);
        Debug.Log("SONS IDRANDOM" + IdRandom);
		if (IdRandom == 1) {
			
			MakeSound (FSONS1);
		}
		if (IdRandom == 2) {
			MakeSound (FSONS2);
		}
		if (IdRandom == 3) {
			MakeSound (FSONS3);
		}
		if (IdRandom == 4) {
			MakeSound (FSONS4);
		}
		if (IdRandom == 5) {
			MakeSound (FSONS5);
		}
		if (IdRandom == 6) {
			MakeSound (FSONS6);
		}
		if (IdRandom == 7) {
			MakeSound (FSONS7);
		}
		if (IdRandom == 8) {
			MakeSound (FSONS8);
		}
		if (IdRandom == 9) {
			MakeSound (FSONS9);
		}
	}
    public void MakefishSound() {
        MakeSound(fishSound);
    }
    public void MakeQuestOKSound() {
        MakeSound(QuestOKSound);
    }
    public void MakeRezRessSound() {
        MakeSound(RezRessSound);
    }

    public void MakeBoostSound() {
        MakeSound(boostSound);
    }

    public void MakenewHommeSound() {
        MakeSound(newHommeSound);
    }
    public void MakeNewGirlSound() {
        MakeSound(NewGirlSound);
    }
    public void MakeclicZoneSound() {
        MakeSound(clicZoneSound);
    }

    public void MakeBuildingSoundfini() {
        MakeSound(BuildingSoundFini);
    }
    public void MakeBuildingSoundMarteau() {
        MakeSound(BuildingSoundMarteau);
    }
    public void MakeWarningInfo() {
        MakeSound(WarningInfoSound);
    }

    public void MakepoissonDownSound() {
        MakeSound(poissonDownSound);
    }
    public void MakeboisSound() {
        MakeSound(boisSound);
    }
    public void MakePierreSound() {
        MakeSound(PierreSound);
    }
    public void MakeArbreDownSound() {
        MakeSound(ArbreDownSound);
    }
  

    public void MakeRockDownSound() {
        MakeSound(RockDownSound);
    }
    public void MakeClicSound() {
        MakeSound(clic);
    }

    public void MakeBuildingSound() {
        MakeSound(BuildingSound);
    }
    public void MakeExplosionSound() {
        MakeSound(explosionSound);
    }

    public void MakeJumpSound() {
        MakeSound(JumpSound);
    }

    public void MakePlayerShotSound() {
        MakeSound(playerShotSound);
    }

    public void MakeEnemyShotSound() {
        MakeSound(enemyShotSound);
    }

    /// <summary>
    /// PlayClipAtPoint creates a temporary audio source at the helper's own position, not the
    /// caller's, and that source removes itself once the clip ends. Calls can overlap because each
    /// call gets its own source.
    /// </summary>
    void MakeSound(AudioClip originalClip) {

        AudioSource.PlayClipAtPoint(originalClip, transform.position);
    }
}
