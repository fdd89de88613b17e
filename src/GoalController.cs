/*
 * Turns contacts with a goal's 2D trigger into game state. While the opposing player stands inside
 * this goal it sets a flag on GameManager, and when a real ball enters it may credit a goal
 * through GameManager. Start decides which tagged object is leftPlayer or rightPlayer and caches
 * the ball's BallController, so it must run before any trigger fires. OnTriggerEnter2D filters the
 * ball by its fake flag, its scale and the receiver's power-up. ResetGame then calls ScoreGoal
 * unless a goal or foul is already being handled. Player checks use the object names "Goal Left"
 * and "Goal Right", while scoring uses goalSide, so the two must agree.
 */
using UnityEngine;
using System.Collections;

public class GoalController : MonoBehaviour
{
	/// <summary>
	/// Physics layer indexes that ScoreGoal and CheckNearGoalChallenge compare against leftPlayer
	/// and rightPlayer to tell the user from the CPU.
	/// </summary>
	private const int UserLayer = 10;
	private const int CpuLayer = 9;

	public GameObject leftPlayer;
	public GameObject rightPlayer;
    public GameObject ball;
	/// <summary>
	/// Set in Start only when ball is assigned; CheckNearGoalChallenge reads it after a user goal.
	/// </summary>
	private BallController ballController;

    public enum GoalSides { Left, Right, None };
    /// <summary>
    /// Chooses the branch in ScoreGoal; None matches neither case, so a goal on such an object
    /// credits nobody.
    /// </summary>
    public GoalSides goalSide = GoalSides.None;

    public bool rightPlayerInsideTheLeftGoal = false;
    public bool leftPlayerInsideTheRightGoal = false;



    void Start()
    {
		// A "Player"-tagged object with a PlayerController must exist when Start runs; its side
		// decides the mapping, and the "Enemy" object takes the other side.
		PlayerController firstPlayer = GameObject.FindGameObjectWithTag ("Player").GetComponent<PlayerController>();

		if(firstPlayer.playerPosition == GameManager.SidePositions.Left)
		{
			leftPlayer = GameObject.FindGameObjectWithTag ("Player");
			rightPlayer = GameObject.FindGameObjectWithTag ("Enemy");
		}
		else
		{
			leftPlayer = GameObject.FindGameObjectWithTag ("Enemy");
			rightPlayer = GameObject.FindGameObjectWithTag ("Player");
		}

		if(ball != null)
        {
			ballController = ball.GetComponent<BallController> ();
		}
		else
        {
		Debug.LogError("I'm the GoalController. I'm in the goals and I need a ball.");
        }
    }

    void OnTriggerEnter2D(Collider2D collision)
    {
        // Player OUT
        if (gameObject.name == "Goal Left" && collision.gameObject == rightPlayer)
        {
            // Set on entry and cleared in OnTriggerExit2D, so the flag is true only while the
            // right player overlaps this trigger.
            GameManager.Instance.rightPlayerInsideTheLeftGoal = true;
        }

        if (gameObject.name == "Goal Right" && collision.gameObject == leftPlayer)
        {
            GameManager.Instance.leftPlayerInsideTheRightGoal = true;
        }


		// check scored
		if(collision.tag == "Ball" && !collision.gameObject.GetComponent<BallController>().theBallIsFake)
        {
			// Only a ball with scale x from 0.75 up to, but not including, 1.75 counts: 1.0
			// scores, while 0.5 or 1.75 does not.
			if(collision.gameObject.transform.localScale.x >= 0.75f)
            {
				if(collision.gameObject.transform.localScale.x < 1.75f && !TheReceiverOfTheGoalIsStartingItsPowerUp())
                {
					// The coroutine calls ScoreGoal during its first step, before StartCoroutine
					// returns.
					StartCoroutine(ResetGame(collision));
				}
            }
        }
    }

    void OnTriggerExit2D(Collider2D collider)
    {

        //check player left goal
        if (gameObject.name == "Goal Left" && collider.gameObject == rightPlayer)
        {
            GameManager.Instance.rightPlayerInsideTheLeftGoal = false;
        }

        if (gameObject.name == "Goal Right" && collider.gameObject == leftPlayer)
        {
            GameManager.Instance.leftPlayerInsideTheRightGoal = false;
        }
    }



    /// <summary>
    /// Looks at the player on this goal's side and reports whether their power-up is Starting. If
    /// the user is on that side, only the user's state counts; the CPU is checked only when the
    /// user is not there.
    /// </summary>
    private bool TheReceiverOfTheGoalIsStartingItsPowerUp()
    {
        bool aux = false;

        if (gameObject.name == "Goal Left")
        {// Balls goal on the left side
            if (GameManager.Instance.playerUserController.playerPosition == GameManager.SidePositions.Left)
            {// User is the receiver of the goal
                if (GameManager.Instance.userPowerUpState == GameManager.PowerUpStates.Starting)
                {
                    aux = true;
                }
            }
            else if (GameManager.Instance.cpuPlayerAI.playerPosition == GameManager.SidePositions.Left && GameManager.Instance.cpuPowerUpState == GameManager.PowerUpStates.Starting)
            {// IA is the receiver of the goal
                aux = true;
            }
        }
        else if (gameObject.name == "Goal Right")
        {// Ball goal on the right side
            if (GameManager.Instance.playerUserController.playerPosition == GameManager.SidePositions.Right)
            {// User is the receiver of the goal
                if (GameManager.Instance.userPowerUpState == GameManager.PowerUpStates.Starting)
                {
                    aux = true;
                }
            }
            else if (GameManager.Instance.cpuPlayerAI.playerPosition == GameManager.SidePositions.Right && GameManager.Instance.cpuPowerUpState == GameManager.PowerUpStates.Starting)
            {// IA is the receiver of the goal
                aux = true;
            }
        }

        return aux;
    }




	void ScoreGoal()
    {
        // No goal counts once sudden death is set but not yet started, or while the injury video
        // popup is showing.
        if((GameManager.Instance.matchState == GameManager.Match.SuddenDeath && !GameManager.Instance.suddenDeathStarted) || GameManager.Instance.gameState == GameManager.Game.InjuryVideoPopup)
        {// Do not score goals the round is terminating
            return;
        }




        if (GameManager.Instance.gameState != GameManager.Game.Over)
        {
			// Goal Left Score right ball ---- Right Score left ball
			switch (goalSide)
			{
			case GoalSides.Left:
				// The player on the goal's own side is credited; for example, a left goal with the
				// CPU on the left scores for the CPU, unless the CPU's power-up is Starting.
				if (leftPlayer.layer == CpuLayer && rightPlayer.layer == UserLayer && GameManager.Instance.cpuPowerUpState != GameManager.PowerUpStates.Starting)
				{
					GameManager.Instance.ScoreGoal (GameManager.Players.CPU);
				}
				else if(leftPlayer.layer == UserLayer && rightPlayer.layer == CpuLayer && GameManager.Instance.userPowerUpState != GameManager.PowerUpStates.Starting)
				{
					GameManager.Instance.ScoreGoal (GameManager.Players.User);
					// The near-goal challenge check runs only after user goals.
					CheckNearGoalChallenge();
				}
				break;

			case GoalSides.Right:
				if (leftPlayer.layer == CpuLayer && rightPlayer.layer == UserLayer && GameManager.Instance.userPowerUpState != GameManager.PowerUpStates.Starting)
				{
					GameManager.Instance.ScoreGoal (GameManager.Players.User);
					CheckNearGoalChallenge();
				}
				else if(leftPlayer.layer == UserLayer && rightPlayer.layer == CpuLayer && GameManager.Instance.cpuPowerUpState != GameManager.PowerUpStates.Starting)
				{
					GameManager.Instance.ScoreGoal (GameManager.Players.CPU);
				}
				break;
			}

			// Sudden Death end match
			if (GameManager.Instance.matchState == GameManager.Match.SuddenDeath && GameManager.Instance.suddenDeathStarted) 
			{
				GameManager.Instance.matchState = GameManager.Match.Ended;
				GameManager.Instance.gameState = GameManager.Game.Over;
			}
		}
    }

	void CheckNearGoalChallenge()
	{
		if(!ChallengeManager.Instance.OnlyGoalsInRivalFieldInMatch)
		{
			// Goal Left Score right ball ------- Right Score left ball
			switch (goalSide)
			{
			case GoalSides.Left:
				// Right Ball Scores
				if(rightPlayer.layer == CpuLayer && !ballController.theBallWasKickedByTheUser)
				{
					GameManager.Instance.onlyGoalsByKicking = false;
				}
				break;
			case GoalSides.Right:
				// Left Ball Scores
				if(leftPlayer.layer == CpuLayer && !ballController.theBallWasKickedByTheUser)
				{
					GameManager.Instance.onlyGoalsByKicking = false;
				}
				break;
			}
		}
	}
	

    IEnumerator ResetGame(Collider2D collision)
    {
        // Matches already in Goal or Foul state are skipped, so a second ball contact during that
        // state does not score twice.
        if (GameManager.Instance.matchState != GameManager.Match.Goal &&
		    GameManager.Instance.matchState != GameManager.Match.Foul)
		{
			ScoreGoal();
			
			yield return new WaitForSeconds(0.5f);
		}
    }
}
