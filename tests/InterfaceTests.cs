/*
 * Checks interface behaviour that depends on time and input: energy coming back from a saved
 * timestamp, saving on pause and opening the daily gift on resume, a village reload when the game
 * resumes in another minute, the top buttons that lock the camera, and several animations. Times
 * are forced through PlayerPrefs, and real sleeps let the clock move before a frame runs.
 */
using System;
using System.Threading;
using UnityEngine;
using Xunit;

public class InterfaceTests {

	[Fact]
	public void LEnergieRevientAvecLeTempsEtLeMinuteurSAfficheAZero() {
		Partie.Nouvelle();
		Nombre_endurances.quantity = 50;
		// sysString holds the last refill time from DateTime.ToBinary; nine minutes back makes the
		// next frame add 2 energy, 50 to 52.
		PlayerPrefs.SetString("sysString", DateTime.Now.AddMinutes(-9).ToBinary().ToString());
		// The sleep lets more than a second of clock time pass before the frame that checks the
		// refill.
		Thread.Sleep(1100);
		Partie.Jouer("wait 0.1");
		Assert.Equal(52, Nombre_endurances.quantity);

		Nombre_endurances.quantity = 0;
		Thread.Sleep(1100);
		Partie.Jouer("wait 0.1");
		// With energy at 0 the label shows a countdown in minutes and two-digit seconds.
		Assert.Matches("^[0-9]+:[0-9]{2}$", Partie.Texte("TextEnergie"));

		// With energy at 0, subtracting nothing still turns on the Sleep_effect particles; the
		// refill below turns them off again.
		Nombre_endurances.SubPoint(0);
		Assert.True(GameObject.Find("Sleep_effect").particleEmitter.emit);
		PlayerPrefs.SetString("sysString", DateTime.Now.AddMinutes(-9).ToBinary().ToString());
		Thread.Sleep(1100);
		Partie.Jouer("wait 0.1");
		Assert.Equal(2, Nombre_endurances.quantity);
		Assert.False(GameObject.Find("Sleep_effect").particleEmitter.emit);
	}

	[Fact]
	public void LaPauseEnregistreEtLeRetourOuvreLeCadeauDuJour() {
		Partie.Nouvelle();
		Nombre_endurances.quantity = 10;
		Partie.Jouer("pause");
		// PauseTime stores only the UTC minute as two digits.
		Assert.Equal(DateTime.UtcNow.ToString("mm"), PlayerPrefs.GetString("PauseTime"));
		Partie.Jouer("resume");
		Assert.Equal(1.8f, GameObject.Find("Info_Cadeau").transform.position.x);
		Assert.Equal(TextManager.GetText("GiftNina").Replace('#', '\n'), Partie.Texte("textcadeau"));
	}

	[Fact]
	public void UnRetourUneAutreMinuteRechargeParfoisLeVillage() {
		Partie.Nouvelle();
		Partie.Jouer("wait 0.1", "tap Kristy");
		GameObject kristy = GameObject.Find("Kristy");
		for (int i = 0; i < 50 && GameObject.Find("Kristy") == kristy; i++) {
			// "99" never matches a real minute, so every resume counts as a return in another
			// minute; the reload only happens some of the time, so this loops up to 50 times until
			// Kristy's object is replaced.
			PlayerPrefs.SetString("PauseTime", "99");
			Partie.Jouer("resume");
		}
		Partie.Jouer("wait 0.1");

		Assert.False(kristy);
		Assert.NotNull(GameObject.Find("Kristy"));
		Assert.Equal(3, Nombre_Habitants.quantity);
		Assert.Equal(81, Nombre_bois.quantity);
		Assert.Equal(10, Nombre_gold.coins);
	}

	[Fact]
	public void UnBoutonDuHautOuvreSaFenetreQuUnBatimentReferme() {
		Partie.Nouvelle();
		Partie.Jouer("tap IconRechercheDroite");
		GameObject camera = GameObject.Find("Camera");
		GameObject fenetre = GameObject.Find("Menu_Recherche2017");
		Assert.Equal(camera.transform.position.x, fenetre.transform.position.x);
		Assert.Equal(camera.transform.position.y, fenetre.transform.position.y);
		Assert.True(MoveCam.lockmove);
		// A drag while the window holds the camera lock leaves the camera at x 0.
		Partie.Jouer("drag 200 0");
		Assert.Equal(0f, camera.transform.position.x);

		// Tapping a building sends the window to y -10 and releases the lock, so the next drag
		// moves the camera.
		Partie.Jouer("tap Temple");
		Assert.Equal(-10f, fenetre.transform.position.y);
		Assert.False(MoveCam.lockmove);
		Partie.Jouer("drag 200 0");
		Assert.True(camera.transform.position.x < -1.5f);
	}

	[Fact]
	public void BandeauPersonnagesBoutonsEtCameraSAniment() {
		Partie.Nouvelle();
		GameObject bulle = GameObject.Find("WarningBulle");
		GameObject mouton = GameObject.Find("Mouton");
		Vector3 depart = mouton.transform.position;
		WarningBulle.actualisation_info("Attention", Color.red);
		Partie.Jouer("wait 5");
		Assert.True(bulle.transform.localPosition.x > -6f);
		Assert.Equal("Attention", GameObject.Find("TextWarning").GetComponent<UnityEngine.UI.Text>().text);
		Assert.NotEqual(depart, mouton.transform.position);
		Assert.Equal("Mouton2", mouton.GetComponentInChildren<perso3>().persoRessourcesName);

		Partie.Jouer("tap DemonGirl");
		Assert.Equal(Color.white, GameObject.Find("DemonGirl").renderer.material.color);
		Partie.Jouer("wait 0.2");
		Assert.NotEqual(new Vector3(0, 0, -10), GameObject.Find("Camera").transform.localPosition);
		Partie.Jouer("wait 1");
		Assert.Equal(new Vector3(0, 0, -10), GameObject.Find("Camera").transform.localPosition);

		Partie.Jouer("tap Christmas");
		Assert.NotNull(GameObject.Find("FeuArtifice(Clone)"));
		Assert.Equal(TextManager.GetText("Makebaby").Replace('#', '\n'), Partie.Texte("AddNewVillagois"));
		// Making a baby at Christmas spawns fireworks and shrinks the viewport camera away from
		// the full screen.
		Assert.NotEqual(new Rect(0, 0, 1, 1), GameObject.Find("CameraViewport").GetComponent<Camera>().rect);
	}
}
