/*
 * Drives the pre-match loading screen. Awake fills the labels, emblems and power-up textures from
 * the shared Blackboard state, and picks the stadium sprite the next scene will read. Start begins
 * loading "Main Scene" in the background but holds back its activation. Update then advances the
 * progress bar each frame and lets the scene activate only once the bar is full and a three-second
 * timer has fired.
 */
using System.Linq;
using UnityEngine;

public class PreMatchLoaderManager : MonoBehaviour {

    public GameObject loadingScrollBar;
    public UILabel matchLabel, stadiumNameLabel;
    public UILabel leftTeamName, rightTeamName;
    public UITexture leftPowerupTexture, rightPowerupTexture;
    public UITexture leftEmblemTexture, rightEmblemTexture;
    public GameObject leftEmblemRating;

    UISprite scrollBar;
    float initialBarSize;
    AsyncOperation async;
    /// <summary>
    /// loadLevelCalled makes activation happen once; canLoadLevel is set only by the delayed
    /// AllowLoadLevel call.
    /// </summary>
    bool loadLevelCalled, canLoadLevel;

    void Awake(){
        // SetScrollBar runs first so scrollBar is set and reset to empty before Update starts
        // reading it.
        SetScrollBar();
        SetEmblems();
        SetPlayerTeamNames();
        SetStadium();
        SetMatchdayLabel();
        SetPowerUps();
    }

    void SetPlayerTeamNames(){
        // In Team Challenge with no player team (index -1), the left side shows a fixed name and
        // hides the rating widget instead of looking up a team.
        if(Blackboard.Instance.gameMode == Blackboard.GameMode.TeamChallenge && Blackboard.Instance.playerTeamIndex == -1){
            leftEmblemRating.SetActive(false);
            leftTeamName.text = "AlleRo";
        }else{
            // teamsDictionary is a sequence of dictionaries; this takes the first one holding the
            // selected team id as a key and reads the display name stored under that key, or null
            // if none matches.
            var playerTeam = Blackboard.Instance.teamsDictionary.Where(team => team.ContainsKey(Blackboard.Instance.userPlayerSelectedTeam)).Select(team => team[Blackboard.Instance.userPlayerSelectedTeam]).FirstOrDefault();
            leftTeamName.text = playerTeam;
        }
        var cpuTeam = Blackboard.Instance.teamsDictionary.Where(team => team.ContainsKey(Blackboard.Instance.cpuPlayerSelectedTeam)).Select(team => team[Blackboard.Instance.cpuPlayerSelectedTeam]).FirstOrDefault();
        rightTeamName.text = cpuTeam;
    }

    void SetScrollBar(){
        scrollBar = loadingScrollBar.transform.FindChild("Scroll Bar Foreground").GetComponent<UISprite>();
        scrollBar.fillAmount = 0;
    }

    void SetEmblems(){
        // Mirrors the Team Challenge check in SetPlayerTeamNames so the left emblem matches the
        // left name.
        if(Blackboard.Instance.gameMode == Blackboard.GameMode.TeamChallenge && Blackboard.Instance.playerTeamIndex == -1){
            string leftEmblemPath = "Teams/BRIBERIX_Emblem";
            Texture leftEmblemTex = Resources.Load<Texture>(leftEmblemPath);
            leftEmblemTexture.mainTexture = leftEmblemTex;
        }else{
            // Emblem textures are found by convention under Resources as "Teams/<teamId>_Emblem".
            string leftEmblemPath = "Teams/" + Blackboard.Instance.userPlayerSelectedTeam + "_Emblem";
            Texture leftEmblemTex = Resources.Load<Texture>(leftEmblemPath);
            leftEmblemTexture.mainTexture = leftEmblemTex;
        }
        string rightEmblemPath = "Teams/" + Blackboard.Instance.cpuPlayerSelectedTeam + "_Emblem";
        Texture rightEmblemTex =Resources.Load<Texture>(rightEmblemPath);
        rightEmblemTexture.mainTexture = rightEmblemTex;
    }

    void SetPowerUps(){
        // The user's power-up comes from its entry's "privateName" value and the CPU's from a
        // plain name; both get "_Stroked" added and load from "PowerUps_Menu/".
        string userPowerUpName = Blackboard.Instance.userPowerUpEntry["privateName"] + "_Stroked";
        string cpuPowerUpName = Blackboard.Instance.cpuPowerUpPrivateName + "_Stroked";
        Texture leftPowerUpTexture = (Texture)Resources.Load("PowerUps_Menu/" + userPowerUpName, typeof(Texture));
        Texture rightPowerUpTexture = (Texture)Resources.Load("PowerUps_Menu/" + cpuPowerUpName, typeof(Texture));
        leftPowerupTexture.mainTexture = leftPowerUpTexture;
        rightPowerupTexture.mainTexture = rightPowerUpTexture;
    }

    void Start () {
        async = Application.LoadLevelAsync("Main Scene");
        // Keeps the loaded scene from switching in until Update allows it.
        async.allowSceneActivation = false;
        // The three-second delay sets a minimum display time even when loading is faster.
        Invoke("AllowLoadLevel", 3f);
    }

    void Update () {
        // The bar fills by a fixed 0.01 each frame, not with real load progress, so it is full
        // after 100 frames (about 1.7 s at 60 fps).
        scrollBar.fillAmount += 0.01f;
        // Both conditions must hold: at 60 fps the bar is full near 1.7 s, but activation still
        // waits for the 3 s timer.
        if(scrollBar.fillAmount >= 1 && canLoadLevel && !loadLevelCalled) {
            loadLevelCalled = true;
            async.allowSceneActivation = true;
        }
    }

    void AllowLoadLevel(){
        canLoadLevel = true;

    }

    bool CurrentSurvivalExists(){
        return CompetitionManager.Instance != null && CompetitionManager.Instance.CurrentSurvival != null;
    }

    bool CurrentTournamentExists(){
        return CompetitionManager.Instance != null && CompetitionManager.Instance.CurrentTournament != null;
    }

    bool CurrentLeagueExists(){
        return CompetitionManager.Instance != null && CompetitionManager.Instance.CurrentLeague != null;
    }


    void SetMatchdayLabel(){
        if(Blackboard.Instance.gameMode == Blackboard.GameMode.Survival){
            if(CurrentSurvivalExists()){
                int round = CompetitionManager.Instance.CurrentSurvival.Round;
                matchLabel.text = Localization.Get("ROUND") + " " + round;
            }else{
                matchLabel.text = Localization.Get("Survival");
            }
        }else if(Blackboard.Instance.gameMode == Blackboard.GameMode.League){
            if(CurrentLeagueExists()){
                // CurrentStage is zero-based, so stage 0 of a 10-stage league reads "MATCHDAY 1 /
                // 10".
                int matchday = CompetitionManager.Instance.CurrentLeague.CurrentStage+1;
                matchLabel.text = Localization.Get("MATCHDAY") + " " + matchday + " / " + CompetitionManager.Instance.CurrentLeague.Stages.Count;
            }else{
                matchLabel.text = Localization.Get("League");
            }
        }else if(Blackboard.Instance.gameMode == Blackboard.GameMode.Tournament){
            if(CurrentTournamentExists()){
                // Any phase not listed falls back to the generic "CUP" text.
                switch(CompetitionManager.Instance.CurrentTournament.CurrentPhase){
                    case Phase.GroupStage:
                        matchLabel.text = Localization.Get("GROUPSTAGE");
                        break;
                    case Phase.RoundOf16:
                        matchLabel.text = Localization.Get("ROUNDOF16");
                        break;
                    case Phase.QuarterFinal:
                        matchLabel.text = Localization.Get("QUARTER");
                        break;
                    case Phase.SemiFinal:
                        matchLabel.text = Localization.Get("SEMIFINAL");
                        break;
                    case Phase.Final:
                        matchLabel.text = Localization.Get("FINAL");
                        break;
                    default:
                        matchLabel.text = Localization.Get("CUP");
                        break;
                }
            }else{
                matchLabel.text = Localization.Get("Cup");
            }
        }else if(Blackboard.Instance.gameMode == Blackboard.GameMode.TeamChallenge){
            matchLabel.text = Localization.Get("TEAM_CHALLENGE");
        }else{
            matchLabel.text = Localization.Get("Friendly");
        }
    }

    void SetStadium(){
        if(Blackboard.Instance.gameMode == Blackboard.GameMode.TeamChallenge){
            Singleton<Blackboard>.Instance.selectedStadiumSprite = new Sprite();
            // Team Challenge always uses the last path in the stadiums list, and the name label is
            // hidden.
            Singleton<Blackboard>.Instance.selectedStadiumSprite = (Sprite)Resources.Load(Singleton<Blackboard>.Instance.stadiums[Singleton<Blackboard>.Instance.stadiums.Count-1], typeof(Sprite));
            stadiumNameLabel.text = "Stadium_EDITOR";
            stadiumNameLabel.gameObject.SetActive(false);
        }else{
            // Select the stadium from team
            var playerTeamStadiumName = Blackboard.Instance.teamsDictionary.Where(team => team.ContainsKey(Blackboard.Instance.userPlayerSelectedTeam)).Select(team => team["stadium"]).FirstOrDefault();
            var cpuTeamStadiumName = Blackboard.Instance.teamsDictionary.Where(team => team.ContainsKey(Blackboard.Instance.cpuPlayerSelectedTeam)).Select(team => team["stadium"]).FirstOrDefault();
            // Reseeds Unity's global generator with a value in 0–100, then draws Random.value
            // scaled to 0–100.
            Random.seed = Random.Range(0, 101);
            int seed = (int)(Random.value * 100);
            // Roughly even choice: a draw of 0.37 gives 37, below 50, so the player's home stadium
            // is used; 0.62 gives 62 and the CPU's.
            if(seed < 50){
                Singleton<Blackboard>.Instance.selectedStadiumName = playerTeamStadiumName;
            }else{
                Singleton<Blackboard>.Instance.selectedStadiumName = cpuTeamStadiumName;
            }
            // Finds the first team whose values include the chosen stadium name and shows that
            // team's "stadiumNickname".
            stadiumNameLabel.text = Blackboard.Instance.teamsDictionary.Where(team => team.ContainsValue(Blackboard.Instance.selectedStadiumName)).Select(team => team["stadiumNickname"]).FirstOrDefault();
            // Binds the selected stadium
            string stadiumFile = Blackboard.Instance.stadiums.Where(path => path.Contains(Blackboard.Instance.selectedStadiumName)).FirstOrDefault();
            Singleton<Blackboard>.Instance.selectedStadiumSprite = (Sprite)Resources.Load(stadiumFile, typeof(Sprite));
        }
    }

}
