/*
 * Holds per-run counters and a list of goal scores, combines them by summing, and saves or
 * restores them in PlayerPrefs under keys prefixed by a name. Store writes each counter and the
 * goals as a comma-separated string; Load reads them back with zero or empty defaults. Subclasses
 * extend Store and Load with their own keys and reuse the base calls.
 */
using System.Linq;
using System.Collections.Generic;
using UnityEngine;

public class Statistics {

	public Statistics() {
		Goals = new List<int>();
	}
	
	public int Score {
		get {
			// Computed on each read, not stored: goals [1200, 300] with 500 bonus give 2000.
			return Goals.Sum(x => x) + Bonuses;
		}
	}
	public List<int> Goals { get; protected set; }
		
	public int Bonuses { get; set; }
	
	public int AsteroidTaps { get; set; }
	
	public int AsteroidsKilledByTap { get; set; }
	
	public int AsteroidsKilledByBomb { get; set; }
	
	public int AsteroidsKilledByShield { get; set; }
	
	public int BombsUsed { get; set; }
	
	public int ShieldsUsed { get; set; }
	
	public int PowerUpsClaimed { get; set; }
	
	public virtual void Add(Statistics operand) {
		// Goals are appended, not summed, so per-goal checks still see each one after merging.
		Goals.AddRange(operand.Goals);
		
		Bonuses += operand.Bonuses;
		AsteroidTaps += operand.AsteroidTaps;
		AsteroidsKilledByTap += operand.AsteroidsKilledByTap;
		AsteroidsKilledByBomb += operand.AsteroidsKilledByBomb;
		AsteroidsKilledByShield += operand.AsteroidsKilledByShield;
		BombsUsed += operand.BombsUsed;
		ShieldsUsed += operand.ShieldsUsed;
		PowerUpsClaimed += operand.PowerUpsClaimed;
	}
	
	public static void Store(string name, Statistics statistics) {
		PlayerPrefs.SetInt(name+"_AsteroidTaps", statistics.AsteroidTaps);
		PlayerPrefs.SetInt(name+"_AsteroidsKilledByTap", statistics.AsteroidsKilledByTap);
		PlayerPrefs.SetInt(name+"_AsteroidsKilledByBomb", statistics.AsteroidsKilledByBomb);
		PlayerPrefs.SetInt(name+"_AsteroidsKilledByShield", statistics.AsteroidsKilledByShield);
		PlayerPrefs.SetInt(name+"_BombsUsed", statistics.BombsUsed);
		PlayerPrefs.SetInt(name+"_ShieldsUsed", statistics.ShieldsUsed);
		PlayerPrefs.SetInt(name+"_PowerUpsClaimed", statistics.PowerUpsClaimed);
		PlayerPrefs.SetInt(name+"_Bonuses", statistics.Bonuses);		
		
		// Goals [1200, 300] become "1200,300"; an empty list becomes an empty string, which Load
		// maps back to an empty list.
		string goalsString = string.Join(
			",",
			statistics.Goals.Select(x => x + string.Empty).ToArray()
			);
		
		PlayerPrefs.SetString(name+"_Goals", goalsString);
		PlayerPrefs.Save();
	}
	 
	 public static Statistics Load(string name) {
		Statistics statistics = new Statistics();
		
		statistics.AsteroidTaps = PlayerPrefs.GetInt(name+"_AsteroidTaps", 0);
		statistics.AsteroidsKilledByTap = PlayerPrefs.GetInt(name+"_AsteroidsKilledByTap", 0);
		statistics.AsteroidsKilledByBomb = PlayerPrefs.GetInt(name+"_AsteroidsKilledByBomb", 0);
		statistics.AsteroidsKilledByShield = PlayerPrefs.GetInt(name+"_AsteroidsKilledByShield", 0);
		statistics.BombsUsed = PlayerPrefs.GetInt(name+"_BombsUsed", 0);
		statistics.ShieldsUsed = PlayerPrefs.GetInt(name+"_ShieldsUsed", 0);
		statistics.PowerUpsClaimed = PlayerPrefs.GetInt(name+"_PowerUpsClaimed", 0);
		
		string goalsString = PlayerPrefs.GetString(name+"_Goals", string.Empty);
		statistics.Bonuses = PlayerPrefs.GetInt(name+"_Bonuses", 0);
		
		
		// The empty check is needed because splitting an empty string yields one empty entry,
		// which int.Parse would reject; any other non-integer entry throws.
		statistics.Goals = (goalsString == string.Empty) ? 
			new List<int>() : goalsString
				.Split(',')
				.Select(x => int.Parse(x))
				.ToList();
		
		return statistics;
	}
}
