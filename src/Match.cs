using UnityEngine;

public class Match{
	public Match(){
		ScoreLocal = -1;
		ScoreVisitor = -1;
	}

	/// <summary>
	/// Candidate 1 is checked last, so it decides the match when it faces candidate 2.
	/// </summary>
	private int TweakTheSimulationForTheLeagueInGroupStage(){
		int soggetto = -1;
		if (EncryptedPlayerPrefs.GetString("Candidate2ForTournament") != null) {
			if(Local.ID == EncryptedPlayerPrefs.GetString("Candidate2ForTournament")){
				soggetto = 0;//local win
			}
			else if(Visitor.ID == EncryptedPlayerPrefs.GetString("Candidate2ForTournament")){
				soggetto = 1;//visitor win
			}
		}
		if (EncryptedPlayerPrefs.GetString ("Candidate1ForTournament") != null) {
			if(Local.ID == EncryptedPlayerPrefs.GetString("Candidate1ForTournament")){
				soggetto = 0;//local win;
			}
			else if(Visitor.ID == EncryptedPlayerPrefs.GetString("Candidate1ForTournament")){
				soggetto = 1;//visitor win
			}
		}
		return soggetto;
	}

	/// <summary>
	/// Candidate 1 is checked after candidate 2, so when both candidates meet, candidate 1's
	/// outcome is the one kept. Returns 0 for a local win and 1 for a visitor win, and -1 when
	/// neither candidate plays.
	/// </summary>
	private int TweakTheSimulationForTheLeague(ref bool allowTie){
		int soggetto = -1;

		//por defecto el candidato 2 tiene que perder pero quizas el que simula el partido es el candidato 2 
		//cuando este es el caso hacemos una excepcion a las condiciones del candidato 2
		//y creamos condiciones para hacer que gane en lugar de perder, aunque quizas, la mayoria de veces deberia ganar por defecto
		if (EncryptedPlayerPrefs.GetString ("Candidate2ForLeague") != null) {
			if(Local.ID == EncryptedPlayerPrefs.GetString("Candidate2ForLeague")){
				if (Blackboard.Instance.gameMode == Blackboard.GameMode.Tournament) {
					soggetto = 0;//local win;
				} else {
					Debug.Log(" ------ TWEAKING MATCH OF CANDIDATE 2: " + Local.ID + " - " + Visitor.ID);
					// Range(0, 101) gives 0..100, so candidate 2 wins with a draw of 16..100,
					// about 84 in 101.
					soggetto = Random.Range(0, 101);
					if (soggetto > 15) {
						soggetto = 0;//local win;
					} else {
						soggetto = 1;
					}
					// Ties stay allowed whichever side was drawn, so candidate 2 can still draw
					// level.
					allowTie = true;
				}

			}else if(Visitor.ID == EncryptedPlayerPrefs.GetString("Candidate2ForLeague")){
				if (Blackboard.Instance.gameMode == Blackboard.GameMode.Tournament) {
					soggetto = 1;//visitor win
				} else {
					Debug.Log(" ------ TWEAKING MATCH OF CANDIDATE 2: " + Local.ID + " - " + Visitor.ID);
					soggetto = Random.Range(0, 101);
					if (soggetto > 15) {
						soggetto = 1;//visitor win
					} else {
						soggetto = 0;
					}
					allowTie = true;
				}
			}
		}


		if (EncryptedPlayerPrefs.GetString ("Candidate1ForLeague") != null) {
			if(Local.ID == EncryptedPlayerPrefs.GetString("Candidate1ForLeague")){
				if (Blackboard.Instance.gameMode == Blackboard.GameMode.Tournament) {
					soggetto = 0;//local win;
				} else {
					Debug.Log(" ------ TWEAKING MATCH OF CANDIDATE 1: " + Local.ID + " - " + Visitor.ID);
					// Reseeding here changes the global Random state that every later Random call
					// uses.
					Random.seed = Random.Range (0, 1001);
					soggetto = (int)(Random.value * 100);
					// Both branches below are identical, so being top of the table does not change
					// the odds here.
					if (EncryptedPlayerPrefs.GetString ("Candidate1ForLeague") == CompetitionManager.Instance.CurrentLeague.GetClasification () [0].ID) {
						// Values 6..99 give a candidate 1 win with no tie; 0..5 let the rival win
						// or draw.
						if (soggetto > 5) {
							soggetto = 0;//local win;
							allowTie = false;
						} else {
							soggetto = 1;//visitor win
							allowTie = true;
						}
					} else {
						if (soggetto > 5) {
							soggetto = 0;//local win;
							allowTie = false;
						} else {
							soggetto = 1;//visitor win
							allowTie = true;
						}
					}
				}
			}else if(Visitor.ID == EncryptedPlayerPrefs.GetString("Candidate1ForLeague")){
				if (Blackboard.Instance.gameMode == Blackboard.GameMode.Tournament) {
					soggetto = 1;//visitor win
				} else {
					Debug.Log(" ------ TWEAKING MATCH OF CANDIDATE 1: " + Local.ID + " - " + Visitor.ID);
					Random.seed = Random.Range (0, 1001);
					soggetto = (int)(Random.value * 100);
					if (EncryptedPlayerPrefs.GetString ("Candidate1ForLeague") == CompetitionManager.Instance.CurrentLeague.GetClasification () [0].ID) {
						if (soggetto > 5) {
							soggetto = 1;//visitor win
							allowTie = false;
						} else {
							soggetto = 0;//local win;
							allowTie = true;
						}
					} else {
						if (soggetto > 5) {
							soggetto = 1;//visitor win
							allowTie = false;
						} else {
							soggetto = 0;//local win;
							allowTie = true;
						}
					}
				}
			}
		}
		return soggetto;
	}

	private int TweakTheSimulationForTheTournament(){
		int soggetto = -1;
		if (EncryptedPlayerPrefs.GetString ("Candidate2ForTournament") != null) {
			if(Local.ID == EncryptedPlayerPrefs.GetString("Candidate2ForTournament")){
				soggetto = 0;//local win
			}else if(Visitor.ID == EncryptedPlayerPrefs.GetString("Candidate2ForTournament")){
				soggetto = 1;//visitor win
			}
		}
		if (EncryptedPlayerPrefs.GetString ("Candidate1ForTournament") != null) {
			if(Local.ID == EncryptedPlayerPrefs.GetString("Candidate1ForTournament")){
				soggetto = 0;//local win;
			}else if(Visitor.ID == EncryptedPlayerPrefs.GetString("Candidate1ForTournament")){
				soggetto = 1;//visitor win
			}
		}
		return soggetto;
	}

	/// <summary>
	/// Scores stay -1 until this runs. In league mode and in tournament group and knockout phases
	/// the raffle result is replaced when a candidate plays, so there strength only matters when
	/// neither candidate plays.
	/// </summary>
	public void Simulate(bool allowTie){
		int score = raffle ();
		//soggetto is local win is equal 0
		//soggetto is visitor win is equal 1
		if (Blackboard.Instance.gameMode == Blackboard.GameMode.League) {
			int leagueScore = TweakTheSimulationForTheLeague (ref allowTie);
			if (leagueScore != -1) {
				score = leagueScore;
			}
		} else if (Blackboard.Instance.gameMode == Blackboard.GameMode.Tournament) {
			if (CompetitionManager.Instance.CurrentTournament.CurrentPhase == Phase.GroupStage) {
				int groupScore = TweakTheSimulationForTheLeagueInGroupStage ();
				if (groupScore != -1) {
					score = groupScore;
				}
				allowTie = false;
			} else if (CompetitionManager.Instance.CurrentTournament.CurrentPhase == Phase.RoundOf16 || 
							CompetitionManager.Instance.CurrentTournament.CurrentPhase == Phase.QuarterFinal ||
							CompetitionManager.Instance.CurrentTournament.CurrentPhase == Phase.SemiFinal) {
				int knockoutScore = TweakTheSimulationForTheTournament ();
				if (knockoutScore != -1) {
					score = knockoutScore;
				}
				allowTie = false;
			}
		}


		// 0 means the local side is drawn as winner and 1 the visitor. Without a tie, a drawn 0 is
		// lifted to 1 so the loser can still score strictly less; the winner can therefore reach 8
		// at most.
		if (score == 0) {
			ScoreLocal = calculateScore();
			if (allowTie) {
				ScoreVisitor = calculateScoreUnderOrEqual (ScoreLocal);
			} else {
				if (ScoreLocal == 0) {
					ScoreLocal = ScoreLocal + 1;
				}
				ScoreVisitor = calculateScoreUnderNotEqual (ScoreLocal);
			}
		}else{
			ScoreVisitor = calculateScore();
			if (allowTie) {
				ScoreLocal = calculateScoreUnderOrEqual (ScoreVisitor);
			} else {
				if (ScoreVisitor == 0) {
					ScoreVisitor = ScoreVisitor + 1;
				}
				ScoreLocal = calculateScoreUnderNotEqual (ScoreVisitor);
			}
		}
	}

	public bool ContainsTeam(Team team){
		return team != null && (team.ID == Local.ID || team.ID == Visitor.ID);
	}

	public Team Local{
		get; set;
	}

	public Team Visitor{
		get; set;
	}

	public int ScoreLocal{
		get; set;
	}

	public int ScoreVisitor{
		get; set;
	}

	public string Winner{
		get{
			if (ScoreVisitor > ScoreLocal) {
				return Visitor.ID;
			}else if(ScoreVisitor < ScoreLocal){
				return Local.ID;
			}else{
				return string.Empty;
			}
		}
	}

	private int calculateScore(){
		return Random.Range(0,9);
	}

	/// <summary>
	/// Retries until the draw is at most score. With score 0 this takes about nine tries on
	/// average.
	/// </summary>
	private int calculateScoreUnderOrEqual(int score){
		int count = Random.Range(0,9);
		if(count > score){
			return calculateScoreUnderOrEqual(score);
		}else{
			return count;
		}
	}
	/// <summary>
	/// Returns a value strictly below score, so score must be at least 1. Score 1 returns 0 at
	/// once.
	/// </summary>
	private int calculateScoreUnderNotEqual(int score){
		int count = Random.Range(0,9);
		if (score == 1) {
			return 0;
		} else {
			if(count >= score){
				return calculateScoreUnderNotEqual(score);
			}else{
				return count;
			}
		}
	}

	/// <summary>
	/// Picks a winner with odds proportional to Quality. With 0.8 against 0.2, local is chosen 80%
	/// of the time. If both qualities are 0, the visitor is always chosen.
	/// </summary>
	private int raffle(){
		int randomResult = -1;
		float[] qualities=new float[]{Local.Quality,Visitor.Quality};
		float total = 0;
		for (int i = 0; i < qualities.Length; i++) {
			total+= qualities[i];
		}
		float num = Random.Range(0,total);
		float parts = 0f;
		// The loop stops before the last entry; anything not under the local share falls through
		// to the visitor below.
		for(int i = 0;i < qualities.Length-1; i++){
				parts+= qualities[i];
				if (num <parts) {
					randomResult = i;
				}
		}
		if (randomResult == -1) {
			randomResult = qualities.Length-1;
		}
		return randomResult;
	}
}
