using UnityEngine;

public class EmblemFather : MonoBehaviour
{
	/// <summary>
	/// All four tables are indexed by team index, so the same position across them refers to the
	/// same club. They must stay the same length (32: the 23 clubs, then the nine national teams)
	/// and in the same order.
	/// </summary>
	public static string[] stadiumNames = new string[]
	{
		"Vicente Calderon",
		"Camp Nou",
		"Santiago Bernabeu",
		"San Mames",
		"Ramon Sanchez Pizjuan",
		"El Madrigal",
		"Anoeta",
		"Mestalla",
		"Balaidos",
		"Ciutat de Valencia",

		"La Rosaleda",
		"Vallecas",
		"Coliseum Alfonso Perez",
		"Cornella - El Prat",
		"Nuevo Los Carmenes",
		"Manuel Martinez Valero",
		"Juegos Mediterraneos",
		"Municipal de Ipurua",
		"Riazor",
		"Nuevo Arcangel",
		"El Molinón",
		"Benito Villamarín",
		"Gran Canaria",

		"Estadio Nacional",
		"Maracana",
		"Monumental",
		"Olympiastadion",
		"Stade de France",
		"Stadio Olimpico",
		"Wembley",
		"Estadio da Luz",
		"Johan Cruijff ArenA"
	};

	public static string[] teamNames = new string[]
	{
		"ATLETICO MADRID",
		"FC BARCELONA",
		"REAL MADRID",
		"ATHLETIC CLUB",
		"SEVILLA FC",
		"VILLARREAL CF",
		"REAL SOCIEDAD",
		"VALENCIA CF",
		"RC CELTA",
		"LEVANTE UD",
		"MALAGA CF",
		"RAYO VALLECANO",
		"GETAFE CF",
		"RCD ESPANYOL",
		"GRANADA CF",
		"ELCHE CF",
		"UD ALMERIA",
		"SD EIBAR",
		"RC DEPORTIVO",
		"CORDOBA CF",
		"SPORTING GIJON",
		"REAL BETIS",
		"UD LAS PALMAS",

		"SPAIN",
		"BRAZIL",
		"ARGENTINA",
		"GERMANY",
		"FRANCE",
		"ITALY",
		"ENGLAND",
		"PORTUGAL",
		"NETHERLANDS"
	};

	public static string[] teamPowerups = new string[]
	{
		"Crossbar3",
		"ScissorKick",
		"MediumHeadElectric",
		"Crossbar",
		"MediumHeadTele",
		"MediumHeadFire",
		"ScissorKickIce",
		"Ease_MB",
		"MultiKick",
		"ScissorKickThunder",
		"Crossbar_Bubble",
		"MassiveThunder",
		"BackFoot",
		"Bubble",
		"BackFootLine",
		"Poison",
		"Multishot",
		"Multishot_Rock",
		"Ice",
		"MediumHeadPoison",
		"Multishot",
		"MediumHeadPoison",
		"PoisonYellow",

		"MediumHeadFire",
		"Multishot",
		"Ice",
		"BackFoot",
		"Bubble",
		"MassiveThunder",
		"ScissorKickThunder",
		"Crossbar_Bubble",
		"Poison"
	};

	/// <summary>
	/// Ratings fall in pairs from 1.0 down to 0.2, and the last five clubs share 0.2; the national
	/// teams are 0.5.
	/// </summary>
	public static float[] teamRatings = new float[]
	{
		1.0f, 
		1.0f, 
		1.0f, 
		0.9f, 
		0.9f, 
		0.9f, 
		0.8f,
		0.8f,
		0.7f,
		0.7f,
		0.6f,
		0.6f,
		0.5f,
		0.5f,
		0.4f,
		0.4f,
		0.3f,
		0.3f,
		0.2f,
		0.2f,
		0.2f,
		0.2f,
		0.2f,

		0.5f,
		0.5f,
		0.5f,
		0.5f,
		0.5f,
		0.5f,
		0.5f,
		0.5f,
		0.5f
	};

	public static event System.Action<string, int> OnEmblemSelected;

	/// <summary>
	/// The CPU team is recorded only when there is at least one subscriber. With no listeners, the
	/// call does nothing at all.
	/// </summary>
	public static void TriggerOnEmblemSelected(string emblemTag, int emblemIndex)
	{
		if (OnEmblemSelected != null)
		{
            Blackboard.Instance.cpuPlayerSelectedTeam = emblemTag;
			OnEmblemSelected(emblemTag, emblemIndex);
		}
	}
	
	public static bool createEmblems = false;
}
