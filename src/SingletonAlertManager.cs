using UnityEngine;
using ElmeNex.HeadSoccer.Social.Gaming;

public class SingletonAlertManager : Singleton<SingletonAlertManager> {
	public static string AlertsBought= "AlertsBought";
	public string[] alertsMessagesDailyReward;
    public string[] alertsMessages;
	public string alertsMessagesWonCup;
	public string alertsMessagesLevelUp;
	public string[] alertsMessagesVictory;
	public string alertsMessagesDraw;
	public string[] alertsMessagesLost;

	public string alertNotEnoughMoney;
	string currentLang=string.Empty;
	protected SingletonAlertManager () {}

	private void Awake () 
	{
		alertsMessages=new string[]{"Play a match and make the fans happy!","Your rivals are nervous to start playing","Matches are won and lost by players! Good Luck!","Your opponents are waiting for you! Keep your concentration throughout the match"};
		alertsMessagesDailyReward= new string[]{"Champion! Collect your daily reward","Get back on the field! Collect your daily reward","Collect your daily reward. Glory awaits you!","Cheer on your team! Collect your daily reward"};
		alertsMessagesWonCup="I've won the XX Cup!";
		alertsMessagesLevelUp="Complete a new challenge";
		alertsMessagesVictory=new string[]{"Victory in a great match!","A new worldwide soccer star","A big win by a legendary team","A historic scoring streak!"};
		alertsMessagesDraw="A fair outcome against a strong rival";
		alertsMessagesLost=new string[]{"Boos and jeers at the end of the match!","An unexpected loss for the fans","A match to forget","The fans don't deserve this team","The fans lash out against the players"};


		alertNotEnoughMoney="Don't have enough coins to become a global star? Play today and get free coins";
		currentLang="English";
		if(Application.systemLanguage.ToString()=="Spanish")
		{
			alertsMessages=new string[]{"¡Juega un partido y dale una alegría a la afición!","Tus rivales están nerviosos por empezar a jugar","¡Los partidos los ganan y pierden los jugadores! ¡Mucha suerte!","¡Tus rivales te están esperando! Mantén la concentración durante todo el partido"};

			alertsMessagesDailyReward= new string[]{"¡Campeón! Recoge tu recompensa diaria","Recoge tu recompensa diaria. ¡Dale una alegría a tu afición!","¡Vuelve al terreno de juego! Recoge tu recompensa diaria","Recoge tu recompensa diaria. ¡La gloria te espera!"};
			alertNotEnoughMoney="¿No tienes monedas para llegar a ser una estrella mundial? Entra hoy y consigue monedas gratis";
			currentLang="Spanish";
			alertsMessagesLevelUp="Supera un nuevo reto";
			alertsMessagesWonCup="Se alza con la Copa XX!";
			alertsMessagesVictory=new string[]{"¡Victoria en un gran partido!","Nueva estrella del fútbol mundial","Gran victoria de un equipo de leyenda","¡Una goleada histórica!"};
			alertsMessagesDraw="Justo resultado contra un gran rival";
			alertsMessagesLost=new string[]{"Derrota inesperada ante la afición","¡Pitos y pañuelos al final del partido!","Un partido para olvidar","La afición no se merece este equipo","Estalla la afición contra los jugadores"};
		}
		else if(Application.systemLanguage.ToString()=="Italian")
		{
			alertsMessages=new string[]{"Gioca una partita e divertiti con la tua passione!","I tuoi avversari non vedono l’ora di giocare","Le partite le vincono e le perdono i giocatori! Buona fortuna!","I tuoi avversari ti aspettano! Mantieni la concentrazione durante tutta la partita"};
			alertsMessagesDailyReward= new string[]{"Campione! Ritira il tuo premio giornaliero","Ritira il tuo premio giornaliero. Divertiti con la tua passione!","Torna sul terreno di gioco! Ritira il tuo premio giornaliero","Ritira il tuo premio giornaliero. La gloria ti aspetta!"};
			alertNotEnoughMoney="Non hai abbastanza monete per diventare una star mondiale? Gioca subito e ottieni monete gratuitamente!";
			currentLang="Italian";
		}
		
		else if(Application.systemLanguage.ToString()=="French")
		{
			alertsMessages=new string[]{"Joue un match et fais la joie de tes supporters !","Tes adversaires ont hâte de se mesurer à toi","Ce sont les joueurs qui gagnent et qui perdent les matchs ! Bonne chance !","Tes adversaires t'attendent ! Reste concentré durant tout le match"};
			alertsMessagesDailyReward= new string[]{"Champion ! Reçois ta récompense du jour","Reçois ta récompense du jour. Fais la joie de tes supporters !","Reçois ta récompense du jour. La gloire t'attend !","Reviens sur le terrain de jeu ! Reçois ta récompense du jour"};
			alertNotEnoughMoney="Vous n'avez pas assez de pièces pour devenir une star mondiale? Jouez aujourd'hui et obtenez des pièces gratuites";
			currentLang="French";
		}
		else if(Application.systemLanguage.ToString()=="German")
		{
			alertsMessages=new string[]{"Mach´ Die Fans mit Deinem Spiel glücklich!","Dein Gegner kann es kaum abwarten, das Spiel zu beginnen","Die Spiele werden von den einzelnen Spielern gewonnen oder verloren. Viel Glück!","Deine Gegner warten auf Dich! Verliere während dem Spiel Deine Konzentration nicht"};
			alertsMessagesDailyReward= new string[]{"Champion! Hol´ Deinen täglichen Gewinn ab","Gehe zurück aufs Spiel! Hol´ Deinen täglichen Gewinn ab","Hol´ Deinen täglichen Gewinn ab. Der Erfolg wartet auf Dich!","Hol´ Deinen täglichen Gewinn ab. Animiere Dein Team!"};
			alertNotEnoughMoney="Du hast nicht genug Münzen, um ein internationaler Star zu werden? Spiele noch heute und Du bekommst Münzen gratis";
			currentLang="German";
		}
		else if(Application.systemLanguage.ToString()=="Portuguese")
		{
			alertsMessages=new string[]{"Jogue um jogo e deixe os fãs felizes!","Os seus adversários estão nervosos por começar a jogar","Quem ganha e perde os jogos são os jogadores! Boa sorte!","Os seus rivais estão à sua espera! Mantenha-se concentrado durante todo o jogo"};
			alertsMessagesDailyReward= new string[]{"Campeão! Recolha a sua recompensa diária","Recolha a sua recompensa diária. A glória espera-o!","Volte ao relvado!  Recolha a sua recompensa diária","Recolha a sua recompensa diária. Apoie a sua equipa!"};
			alertNotEnoughMoney="Não tens moedas para chegares a ser uma estrela mundial? Joga hoje e consegue moedas grátis";
			currentLang="Portuguese";
		}
		
		Debug.Log("Alerts language: " + Application.systemLanguage.ToString());
	}
	
	public void enableAlerts()
	{
	}
	
	
	
	public void DestroyAlerts ()
	{
		#if UNITY_ANDROID
		DestroyAndroidAlerts();
		#endif
	}
	
	#if UNITY_ANDROID
	void DestroyAndroidAlerts()
	{
		int localNotificationID =EncryptedPlayerPrefs.GetInt("firstNotification",-1);
		
		if(localNotificationID!=-1)
			EtceteraAndroid.cancelNotification(localNotificationID);

		
		
		localNotificationID =EncryptedPlayerPrefs.GetInt("secondNotification",-1);
		
		if(localNotificationID!=-1)
			EtceteraAndroid.cancelNotification(localNotificationID);

		
		
		localNotificationID =EncryptedPlayerPrefs.GetInt("thirdNotification",-1);
		
		if(localNotificationID!=-1)
			EtceteraAndroid.cancelNotification(localNotificationID);
		
		localNotificationID =EncryptedPlayerPrefs.GetInt("fourthNotification",-1);
		
		if(localNotificationID!=-1)
			EtceteraAndroid.cancelNotification(localNotificationID);
		
		EtceteraAndroid.cancelAllNotifications();
	}
	#endif

	string randomMessagesInDailyReward()
	{
		string loginname = GetLoginName ();
		string randomMessageResult=alertsMessagesDailyReward[Random.Range(0,alertsMessages.Length*7)%alertsMessages.Length];
		if(Singleton<Blackboard>.Instance.coins<500)
		{
			randomMessageResult=alertNotEnoughMoney;
		}
		string alertText= randomMessageResult;
		if(!string.IsNullOrEmpty( loginname) && !string.IsNullOrEmpty(randomMessageResult))
		{
			string firstLetterMin=randomMessageResult.Substring(0,1).ToLower();
			string messageResult=randomMessageResult.Substring(1);
			alertText=loginname +", "+firstLetterMin+messageResult;
		}
		return alertText;

	}
	public string randomMessages()
	{
		string loginname=GetLoginName ();
		string randomMessageResult=alertsMessages[Random.Range(0,alertsMessages.Length*7)%alertsMessages.Length];
		
		string alertText= randomMessageResult;
		if(!string.IsNullOrEmpty( loginname) && !string.IsNullOrEmpty(randomMessageResult))
		{
			string firstLetterMin=randomMessageResult.Substring(0,1).ToLower();
			string messageResult=randomMessageResult.Substring(1);
			alertText=loginname +", "+firstLetterMin+messageResult;
		}
		return alertText;
	}
	public string GetLoginName()
	{
		return SocialGamingFactory.Build(false).GetUserFullName();

	}
	public void ConfigureAlerts()
	{
		DestroyAlerts();
		if(LoadServerData.Instance!=null && LoadServerData.Instance.serverDataSave!=null && LoadServerData.Instance.serverDataSave.scheduleLocalAlerts)
		{
			#if UNITY_ANDROID
			configureAndroidAlerts();
			#endif
		}
	}
	
	#if UNITY_ANDROID
	void configureAndroidAlerts()
	{
		int HOURS_24=86400;
		int HOURS_AWEEK =604800;
		int HOURS_TWOWEEKS=1209600;
		
		
		int localNotificationID= EtceteraAndroid.scheduleNotification(HOURS_24, "Head Soccer AlleRo", randomMessagesInDailyReward(), "","",-1);
		EncryptedPlayerPrefs.SetInt("firstNotification",localNotificationID);
		
		localNotificationID= EtceteraAndroid.scheduleNotification(HOURS_AWEEK, "Head Soccer AlleRo", randomMessages(),"","",-1);
		EncryptedPlayerPrefs.SetInt("secondNotification",localNotificationID);
		
		localNotificationID= EtceteraAndroid.scheduleNotification(HOURS_AWEEK, "Head Soccer AlleRo", randomMessages(),"","",-1);
		EncryptedPlayerPrefs.SetInt("thirdNotification",localNotificationID);
		
		localNotificationID= EtceteraAndroid.scheduleNotification(HOURS_TWOWEEKS, "Head Soccer AlleRo", randomMessages(),"","",-1);
		EncryptedPlayerPrefs.SetInt("fourthNotification",localNotificationID);
	}
	#endif
	System.DateTime ScheduleDateTimeAddingDays( int days)
	{
		System.DateTime dateTime=System.DateTime.Now.AddDays(days);
		System.DateTime ScheduleDateTime=new System.DateTime(dateTime.Year, dateTime.Month,dateTime.Day,14+Random.Range(0,5),Random.Range(0,30),0);
		
		return ScheduleDateTime;
	}
	void OnApplicationPause (bool pause)
	{
		#if UNITY_ANDROID
		if(pause){
			if(Singleton<Blackboard>.Instance.alertsEnabled)
				ConfigureAlerts();
		}
		else
		{
			DestroyAlerts();
		}
		#endif

	}
	public string facebookMessageLevelUp()
	{
		string messageResult= alertsMessagesLevelUp;
		return messageResult;
	}
	public string facebookMessageVictory()
	{
		string messageResult=string.Empty;
		messageResult=alertsMessagesVictory[Random.Range(0,alertsMessagesVictory.Length*7)%alertsMessagesVictory.Length];
		return messageResult;
	}
	public string facebookMessageDraw()
	{
		string messageResult=string.Empty;
		messageResult=alertsMessagesDraw;
		
		return messageResult;
	}
	public string facebookMessageLost()
	{
		string messageResult=string.Empty;
		messageResult=alertsMessagesLost[Random.Range(0,alertsMessagesLost.Length*7)%alertsMessagesLost.Length];
		return messageResult;
	}
	public string facebookWonCup(int cupIndex)
	{
		string messageResult=alertsMessagesWonCup;
		messageResult= messageResult.Replace("XX",MenuManager.Instance.StringToCamelCase(MenuManager.Instance.leagueList[cupIndex].name));
		return messageResult;
	}

}
