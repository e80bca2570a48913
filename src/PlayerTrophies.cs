/*
 * Tracks which of twenty fixed trophies the player has won and awards any that are newly earned.
 * Each trophy is a shared static instance. The Trophies property builds a fresh list of them on
 * every access, and enumeration, Count and the name indexer all go through that list. Awake must
 * run first because it fetches the statistics and power-up components from the same GameObject,
 * and the win checks read them. CheckForNewlyWonTrophies scans for trophies whose condition now
 * holds, awards and records each one, and then raises OnTrophiesWon with the whole batch.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class PlayerTrophies : MonoBehaviour, IEnumerable<Trophy> {
    /// <summary>
    /// Receives every trophy won in one check as a single list, including trophies won on rescans.
    /// </summary>
    public delegate void TrophiesWonDelegate(IList<Trophy> trophies);
    public event TrophiesWonDelegate OnTrophiesWon;

    /// <summary>
    /// These instances are shared by every PlayerTrophies component; won state is not kept on them
    /// but read from PlayerPrefs through HasWon.
    /// </summary>
    public static readonly Trophy BatteringRam = new BatteringRam();
    public static readonly Trophy Blitz = new Blitz();
    public static readonly Trophy BountyHunter = new BountyHunter();
    public static readonly Trophy Centurion = new Centurion();
    public static readonly Trophy ChocolateTeapot = new ChocolateTeapot();
    public static readonly Trophy CottonWool = new CottonWool();
    public static readonly Trophy GameOn = new GameOn();
    public static readonly Trophy Juggernaut = new Juggernaut();
    public static readonly Trophy MakeItRain = new MakeItRain();
    public static readonly Trophy MasterBlaster = new MasterBlaster();
    public static readonly Trophy Measly = new Measly();
    public static readonly Trophy Megaton = new Megaton();
    public static readonly Trophy NeverSayDie = new NeverSayDie();
    public static readonly Trophy PointDexter = new PointDexter();
    public static readonly Trophy QuickFire = new QuickFire();
    public static readonly Trophy Scavenger = new Scavenger();
    public static readonly Trophy Stockpile = new Stockpile();
    public static readonly Trophy Survivor = new Survivor();
    public static readonly Trophy Untouchable = new Untouchable();
    public static readonly Trophy Veteran = new Veteran();

    /// <summary>
    /// These stay null until Awake runs, so a trophy check made before Awake has no statistics to
    /// read.
    /// </summary>
    private PlayerStatistics PlayerStatistics;
    private PlayerPowerUps PlayerPowerUps;

    /// <summary>
    /// LINQ calls on this class, such as Count below, use this generic enumerator.
    /// </summary>
    IEnumerator<Trophy> IEnumerable<Trophy>.GetEnumerator() {
        return Trophies.GetEnumerator();
    }

    void Awake() {
        PlayerStatistics = gameObject.GetComponent<PlayerStatistics>();
        PlayerPowerUps = gameObject.GetComponent<PlayerPowerUps>();
    }

    /// <summary>
    /// Enumerates the whole list on each read, which gives 20 for the list built below.
    /// </summary>
    public int Count {
        get {
            return Enumerable.Count<Trophy>(this);
        }
    }

    /// <summary>
    /// A new list is built on each get, so changes a caller makes to it never reach later reads.
    /// </summary>
    static List<Trophy> Trophies {
        get {
            var list = new List<Trophy>(20);
            list.Add(PlayerTrophies.BatteringRam);
            list.Add(PlayerTrophies.Blitz);
            list.Add(PlayerTrophies.BountyHunter);
            list.Add(PlayerTrophies.Centurion);
            list.Add(PlayerTrophies.ChocolateTeapot);
            list.Add(PlayerTrophies.CottonWool);
            list.Add(PlayerTrophies.GameOn);
            list.Add(PlayerTrophies.Juggernaut);
            list.Add(PlayerTrophies.MakeItRain);
            list.Add(PlayerTrophies.MasterBlaster);
            list.Add(PlayerTrophies.Measly);
            list.Add(PlayerTrophies.Megaton);
            list.Add(PlayerTrophies.NeverSayDie);
            list.Add(PlayerTrophies.PointDexter);
            list.Add(PlayerTrophies.QuickFire);
            list.Add(PlayerTrophies.Scavenger);
            list.Add(PlayerTrophies.Stockpile);
            list.Add(PlayerTrophies.Survivor);
            list.Add(PlayerTrophies.Untouchable);
            list.Add(PlayerTrophies.Veteran);
            return list;
        }
    }

    /// <summary>
    /// Matches on the display Name, e.g. "Cotton Wool" rather than the class name, and returns null
    /// when nothing matches; SingleOrDefault would throw if two trophies shared a name.
    /// </summary>
    public Trophy this[string name] {
        get {
            return Trophies.Where(x => x.Name == name).SingleOrDefault();
        }
    }

    public IList<Trophy> CheckForNewlyWonTrophies() {
        var newlyWonTrophies = NewlyWonTrophies();
        // Listeners are called only for a non-empty batch, but the list is returned either way and
        // may be empty.
        if (newlyWonTrophies.Count > 0 && OnTrophiesWon != null)
            OnTrophiesWon(newlyWonTrophies);
        return newlyWonTrophies;
    }

    IList<Trophy> NewlyWonTrophies() {
        var newlyWon = new List<Trophy>();
        // foreach over this class binds to the public non-generic GetEnumerator, and each element
        // is cast to Trophy.
        foreach (Trophy trophy in this) {
            // HasWon is checked first, so a trophy already recorded in PlayerPrefs is never
            // awarded twice, even if its condition still holds.
            if (trophy.HasWon() == false && trophy.SatisfiesWinCondition(PlayerStatistics, PlayerPowerUps)) {
                trophy.Award(PlayerStatistics, PlayerPowerUps);
                // Reads Current.AttemptId, so a current run must exist whenever any trophy is won.
                trophy.MarkAsWon(PlayerStatistics.Current.AttemptId);
                newlyWon.Add(trophy);
            }
        }
        // Persists this pass's MarkAsWon writes before any rescan.
        PlayerPrefs.Save();

        // An award can make another condition true; for example, GameOn's +5 shields and bombs can
        // lift stocks from 45 each to 50 and satisfy Stockpile. So the scan repeats, and because
        // won trophies are skipped, it stops once a pass wins nothing.
        if(newlyWon.Count > 0) {
            newlyWon.AddRange(NewlyWonTrophies());
        }

        return newlyWon;
    }

    public IEnumerator GetEnumerator() {
        return Trophies.GetEnumerator();
    }
}
