using System;
using UnityEngine;

public class cBoss18 : cBoss
{
	public GameObject[] BossBullets;
	
	protected override void ShootClassic()
	{
		// Picks one of the assigned prefabs before the base routine runs, so each call of ShootClassic can
		// fire a different bullet type; an empty array makes Range(0, 0) return 0 and the index
		// throw.
		BossBullet = BossBullets[UnityEngine.Random.Range(0, BossBullets.Length)];
		base.ShootClassic();
	}

}
