/*
 * Career totals: the shared counters plus attempt count, best score and a list of run durations,
 * saved to PlayerPrefs with durations in a culture-independent format.
 */
using System.Globalization;
using System.Linq;
using System.Collections.Generic;
using UnityEngine;

public class TotalStatistics : Statistics {
	public TotalStatistics() {
		Durations = new List<float>();
	}
	
	public int Attempts { get; set; }
	
	public int HighScore { get; set; }
	
	public List<float> Durations { get; protected set; }
	
	public override void Add(Statistics operand) {
		base.Add(operand);
		
		int operandScore = operand.Score;
		
		// Tracks the best single operand score seen; e.g. merging runs scoring 800 then 500 leaves
		// 800.
		if(operandScore > HighScore)
			HighScore = operandScore;
	}
	
	public static void Store(string name, TotalStatistics statistics) {
		Statistics.Store(name, statistics);
		
		PlayerPrefs.SetInt(name+"_Attempts", statistics.Attempts);
		PlayerPrefs.SetInt(name+"_HighScore", statistics.HighScore);
		
		// Invariant culture keeps the decimal point a dot, e.g. [12.5, 3] gives "12.5,3", so a
		// comma decimal separator cannot split values.
		string durationsString = string.Join(
			",",
			statistics.Durations.Select(x => x.ToString(CultureInfo.InvariantCulture)).ToArray()
			);
		
		PlayerPrefs.SetString(name+"_Durations", durationsString);
		PlayerPrefs.Save();
	}
	 
	 public static TotalStatistics Load(string name) {
		TotalStatistics statistics = new TotalStatistics();
		
		Statistics basicStatistics = Statistics.Load(name);
		
		// Calls the override, so HighScore may take the loaded score before the stored value
		// replaces it.
		statistics.Add(basicStatistics);
		
		statistics.Attempts = PlayerPrefs.GetInt(name+"_Attempts", 0);
		statistics.HighScore = PlayerPrefs.GetInt(name+"_HighScore", 0);
		
		string durationsString = PlayerPrefs.GetString(name+"_Durations", string.Empty);
		
		statistics.Durations = (durationsString == string.Empty) ? 
			new List<float>() : durationsString
				.Split(',')
				.Select(x => float.Parse(x, CultureInfo.InvariantCulture))
				.ToList();
		
		return statistics;
	}
}
