/*
 * Adds an attempt id, a duration and a high-score flag to the run counters, saved to PlayerPrefs
 * under keys prefixed by the given name.
 */
using UnityEngine;

public class AttemptStatistics : Statistics {
	public AttemptStatistics() {
		
	}
	
	public int AttemptId { get; set; }
	
	public float Duration { get; set; }
	
	public bool HighScoreRun { get; set; }
	
	public void Add(AttemptStatistics operand) {
		base.Add(operand);
		
		Duration += operand.Duration;
	}
	
	public static void Store(string name, AttemptStatistics statistics) {
		Statistics.Store(name, statistics);
		
		PlayerPrefs.SetInt(name+"_AttemptId", statistics.AttemptId);
		PlayerPrefs.SetFloat(name+"_Duration", statistics.Duration);
		
		// Stored as 1 or 0; Load reads only 1 as true.
		PlayerPrefs.SetInt(name+"_HighScoreRun", statistics.HighScoreRun ? 1 : 0);
		PlayerPrefs.Save();
	}
	 
	 public static AttemptStatistics Load(string name) {
		AttemptStatistics statistics = new AttemptStatistics();
		
		Statistics basicStatistics = Statistics.Load(name);
		
		// Resolves to the base Add, copying goals and counters; Duration, AttemptId and
		// HighScoreRun are read next.
		statistics.Add(basicStatistics);
		
		statistics.AttemptId = PlayerPrefs.GetInt(name+"_AttemptId", 0);
		statistics.Duration = PlayerPrefs.GetFloat(name+"_Duration", 0);
		
		statistics.HighScoreRun = PlayerPrefs.GetInt(name+"_HighScoreRun", 0) == 1;
		
		return statistics;
	}
}
