/*
 * Sets the attached ParticleSystem's start colour by team: white for Opponent and black for every
 * other team.
 */
using UnityEngine;
using ZendaRa.StrategyGameKit;

public class DeathPartcileSelector : MonoBehaviour {

	public DeathPartcileSelector () {
	}

	public void SetTeamType (TeamType teamType) {
		var systemMain = gameObject.GetComponent<ParticleSystem> ().main;
		if (teamType == TeamType.Opponent) {
			systemMain.startColor = new ParticleSystem.MinMaxGradient(Color.white);
		}
		else {
			systemMain.startColor = new ParticleSystem.MinMaxGradient(Color.black);
		}
	}
}
