/*
 * Runs a first-person shooter scene: it spawns the local player and wires camera, audio and HUD to
 * it, and it drives the day/night lighting cycle and the survival clock. It also handles shooting,
 * ammo and reloads, death and respawn, and the team and deathmatch panels, scores and coin
 * rewards. Awake builds a bullet-hole pool and spawns the single-player avatar, and Start launches
 * the daylight, door and thunder coroutines; the clocks only advance in FixedUpdate once the doors
 * have opened. In network play, joining goes through PlayerDatabase, only the server arms the
 * timed StopGame, and stopping and restarting are mirrored to the other peers by RPC. Firing is
 * gated by the shared Constants.CAN_SHOOT flag, which Shoot clears and the animation-controller
 * callbacks, reload and respawn set again.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using MiniJSON;
using UnityEngine;

public class GameManager : MonoBehaviour
{
    /// <summary>
    /// Raised by ShowHitedEffect with a screen sector from 0 to 7 computed by GetHited; the hit
    /// sound plays only when at least one handler is attached.
    /// </summary>
    public delegate void HitEventHandler(int side);
    public event HitEventHandler HitEvent;

    public delegate void DayNightDelegate(bool dayLight);
    /// <summary>
    /// Raised from the Sunrise setter with the new value as soon as the fade coroutine starts,
    /// before the lighting actually finishes changing.
    /// </summary>
    public event DayNightDelegate onDayNight;

    [HideInInspector]public CameraAudio cAudio;
    private SpinAround sAround;
    
	private string playerName = string.Empty;
    private bool guiHudActivated = true;
	/// <summary>
	/// Set when a match ends (StopGame or its RPC) and consumed by the next SetDMPanel, which pays
	/// the end-of-match reward once and clears it again.
	/// </summary>
	private bool isGameFinished = false;
    
	/// <summary>
	/// maxHealth is the ceiling restored by SetMaxHealth; myHealth can only move down through the
	/// Health setter.
	/// </summary>
	private int maxHealth = 100;
	private int myHealth = 100;
	/// <summary>
	/// HTML colour put around the sender's name in outgoing chat lines by SendMessageToEveryone.
	/// </summary>
	private string colorChatName = "#FFF";

    /// <summary>
    /// day is set only when a StartDayNight fade completes, while sunrise is set as soon as a fade
    /// begins, so the two can differ for the length of a fade.
    /// </summary>
    private bool day = true;
    private bool sunrise = true;
    private int days = 1;
    /// <summary>
    /// Zero-padded two-character parts of the "Time: hh:mm:ss" label; TimeSpent rebuilds seconds
    /// every tick but minutes and hours only when they roll over.
    /// </summary>
    private string seconds = "00";
    private string minutes = "00";
    private string hours = "00";

    //players boolean.
    public bool iAmDead;

    //gui manager.
    public GameObject hud;
    public GameObject pnlOptions;    
	public dfPanel pnlMenuOptions;
    public dfSlider backgroundSlider;
    private dfLabel playerLabel;
    public dfTweenPlayableBase flash;
    public dfTweenPlayableBase iDied;
    public dfTweenPlayableBase iReincarnate;
    public dfPanel pnlLoading;
    [HideInInspector]
    public bool paused = false;
    [HideInInspector]
    public bool inShop = false;
    [HideInInspector]
    public bool joined = false;

    //zoom in after freegift is bought.
    private bool canRelease = false;

    //mobile.
    public dfPanel pnlJoystick;
    public dfButton btnShoot;
    public dfButton btnJump;
    public dfSprite btnMenu;
    public dfSprite btnShop;
    public dfLabel lblControls;

    //multiplayer.
    public GameObject pnlTeam;

    //team select panel.
    public dfScrollPanel spnlNeutralTeam;
    public dfScrollPanel spnlRedTeam;
    public dfScrollPanel spnlBlueTeam;

    //death macht panel.
    public dfScrollPanel spnlDeathMatch;

    //score panel.
    public dfScrollPanel spnlScoreRed;
    public dfScrollPanel spnlScoreBlue;

    //scroll bars
    public dfScrollbar barRed;
    public dfScrollbar barBlue;
    public dfScrollbar barDM;
    
	//labels.
	public GameObject lblPName; 
	public ScrollerGuns acrollerGuns;	
	public dfLabel lblWarningText;
    public dfLabel lblWarningTitle;
	public dfPanel pnlWarning;
    public dfSlicedSprite giftSprite;
    public dfTweenPlayableBase tweenWarning;

    //global notification.
    public dfPanel pnlGlobalNotification;
    public dfLabel lblGNotificationText;
    public dfPanel pnlBigNotification;
    public dfLabel lblBigNotificationText;

    //death match.    
	public GameObject pnlDeathMatch;    
	public GameObject lblPNameDM;
	public dfPanel playerInTeam;
    public dfButton bntJoinDMGame;
    public dfButton bntRestartDMGame;
    public dfButton btnResumeGame;

    //curtain
    public dfTextureSprite txtSpriteBackground;
    public dfLabel lblScoreTitle;

    //back button.
    public dfButton btnBack;

    //paneli sa dizajnom oruzja za prikaz.
    public dfPanel AK47;
    public dfPanel AK47_spec;
    public dfPanel DesertEagleGold;
    public dfPanel Glock;
    public dfPanel GrenadeLauncher;
    public dfPanel HellFire;
    public dfPanel M16_spec;
    public dfPanel RocketLauncher;
    public dfPanel SniperStrong;
    public dfPanel SPAS;
    public dfPanel SwordDiamond;

    //paneli za ekran shop.
    public dfPanel pnlShop;
    public dfPanel pnlHud;
    public dfPanel pnlWeapons;
    public dfPanel pnlCoins;
    public dfPanel pnlExtras;

    //graphite materials
    public Material[] graphites;
    private GameObject[] planes;

    //labela za oruzja.
    public dfLabel lblItemName;

    //main gui
    private dfGUIManager gui;
    public GameObject progressBar;
    public dfProgressBar playerProgressBar;
    public GameObject[] monsters;
    public GameObject[] suplements;
    //3D player    
	private bool Connected = false;
    private GameObject shooter;
    private CharacterMotorCS playerMotor;
    private CameraAudio audioCamera;

    //3D player spawn point
    public Transform blueSpawns;
	
	//mobile joystick.
	public dfTouchJoystick joystick;
	
	//game to stand on
    public RadarMain radarMain;
    
	//progress bars for enemies
	public GameObject[] bars;
    
	//the large text box for the messages
    public dfRichTextLabel textLabel;
    //the main Camera
    private Camera mainCamera;
    //camera options.
    public CameraOptions camOptions;
    //the pink effect when you hit the player.
    public dfPanel pnlHitted;
    //log in
    private bool loggedIn = false;
    //vreme u igri.
    private float secGui = 0;
	/// <summary>
	/// minGui and hourGui count the displayed minutes and hours; secGui holds the fractional
	/// seconds within the current minute.
	/// </summary>
	private int minGui = 0;
	private int hourGui = 0;
    /// <summary>
    /// Separate seconds and minutes counter fed from FixedUpdate; its whole minutes (min) are what
    /// SendScore reports and what SendScoreNow requires to be above zero.
    /// </summary>
    private float sec = 0;
    private int min = 0;
    /// <summary>
    /// While true, every TimeSpent and Timer write zeroes the clocks; ResetTimer sets it on death
    /// and Reincarnate clears it, so the clock stays at zero for the whole time the player is dead.
    /// </summary>
    bool timeReset = false;
    private float offset;
    /// <summary>
    /// Stays false until OpenDoors finishes, so FixedUpdate does not count time before the doors
    /// are open.
    /// </summary>
    private bool timerRunning = false;
    public dfLabel lblDays;
    public dfLabel lblTime;
    public Material[] decal8Materials;
    public GameObject mesec;
    public GameObject noc;
    public GameObject dan;

    //most important variables.
    private AnimationController animController;
    private PlayerDatabase pDatabase;
    public dfButton btnSniper;
    public dfButton btnReload;
    public dfSprite cross;
    public dfSprite sniper;
    /// <summary>
    /// Remembers that the player chose the scope, so CanShootAfterReload can put the scope view
    /// back after a reload that hid it.
    /// </summary>
    private bool sniperClicked = false;
    private GunDefinition gunSelected;    
    /// <summary>
    /// Spread radius in pixels around the screen centre used by GetSpotByAccuracy, kept between 0
    /// and 100 by ChangeAccuracy; the shotgun path raises it temporarily.
    /// </summary>
    private float accuracyIncrementor;
    private bool accuracyOn = false;
    /// <summary>
    /// false while the trigger is held so the spread grows; StopShoot sets it to true so
    /// ChangeAccuracy shrinks the spread back toward zero.
    /// </summary>
    private bool accDirection;
    /// <summary>
    /// Armed by StopShoot for type 6 weapons so that the Shoot call made on release actually fires;
    /// pressing alone returns early.
    /// </summary>
    private bool throwBomb = false;
    /// <summary>
    /// Fixed pool of 35 bullet-hole objects created in Awake and activated on non-enemy hits; when
    /// every one is active, no new hole is placed.
    /// </summary>
    private GameObject[] bulletHolePool; //bullet hole

    private const int APP_ID_PLACEHOLDER = 0;

    public int MaxHealth
    {
        get
        {
            return maxHealth;
        }
    }

    /// <summary>
    /// Health is clamped into 0..current value: for example, with myHealth 60, setting 80 leaves 60
    /// and setting -5 gives 0, so only SetMaxHealth raises it again.
    /// </summary>
    public int Health
    {
        get
        {
            return myHealth;
        }

        set
        {
            myHealth = Mathf.Max(0, Mathf.Min(myHealth, value));
        }
    }

    public void SetMaxHealth()
    {
        myHealth = maxHealth;
    }

    /// <summary>
    /// The player object is stored as the radar's target, so the radar and this class always refer
    /// to the same object.
    /// </summary>
    public GameObject Player
    {
        get
        {
            return radarMain.target;
        }

        set
        {
            radarMain.target = value;
        }
    }

    //(get) Provera da li se izvrsava jumping.
    //(set) Postavlja jump na true ili false.
    public bool Jump
    {
        // Reads and writes the motor's jump input and does nothing until SetupMultiplayerGame or
        // SetupDMGame has found a CharacterMotorCS.
        get
        {
            if (playerMotor != null)
                return playerMotor.inputJump;
            else
                return false;
        }

        set
        {
            if (playerMotor)
                playerMotor.inputJump = value;
        }
    }

    public Camera MainCamera
    {
        get
        {
            return mainCamera;
        }
        set
        {
            mainCamera = value;
        }
    }

    public CameraAudio CameraAudio
    {
        get
        {
            return audioCamera;
        }
        set
        {
            audioCamera = value;
        }
    }

    public GameObject Hud
    {
        get
        {
            return hud;
        }
        set
        {
            hud = value;
        }
    }

    //Message box
    public string MessageBox
    {
        get
        {
            return this.textLabel.Text;
        }

        // Assigning appends rather than replaces: each value becomes a new line ending in <br>,
        // and the label is scrolled so the newest line stays visible.
        set
        {
            textLabel.Text += value + "<br>";
            textLabel.ScrollToBottom();
        }
    }

    //(get) Provera da li je sunrise.
    //(set) Postavlja da li je dan.
    public bool Sunrise
    {
        get { return sunrise; }
        // Every assignment starts a new StartDayNight fade and fires onDayNight, even if the value
        // has not changed.
        set
        {
            sunrise = value;
            StartCoroutine(StartDayNight(value));

            //okidac da je stigao dan ili noc.
            if (onDayNight != null)
            {
                onDayNight(value);
            }
        }
    }

    //(get) Sa ovim se dobija da li je dan ili nije.
    //(set) Sa ovim se setuje dan.
    public bool Day
    {
        get { return day; }
        // Each switch to daytime adds one to DaysCount, so the day counter advances when a sunrise
        // fade completes, not when it starts.
        set
        {
            day = value;
            if (day)
            {
                DaysCount += 1;
            }
        }
    }

    //(get) Sa ovim se dobija koji je dan ili nije.
    //(set) Postavlja broj trenutnog dana.
    public int DaysCount
    {
        get { return days; }
        // Writing the count also refreshes the "Day: n" label.
        set
        {
            days = value;            
            lblDays.Text = "Day: " + days;
        }
    }

    //(get) Sa ovim se dobija vreme koliko je igrac preziveo.
    //(set) Postavlja vreme.
    public float TimeSpent
    {
        get { return secGui; }
        // Called every physics step with the running seconds; for example, from 59.98 s, adding
        // 0.02 gives 60, which adds one minute and restarts the seconds at zero.
        set
        {
            secGui = value;

            //zbog mene.
			if(timeReset)
            {
            	// Zeroing here, after the incoming value has been stored, throws away the
            	// increment, so the label keeps showing 00:00:00 while timeReset is set.
            	secGui = 0;
				seconds = "00";
				minGui = 0;
    			minutes = "00"; 
				hourGui = 0;
    			hours = "00";
            }           

            int intSec = (int)(secGui);

            //izvrsavanje sekundi.
            if (intSec < 10)
            {
                seconds = "0" + intSec;
            }
            else
            {
                seconds = "" + intSec;
            }

            //izvrsavanje minuta.
            if (intSec >= 60)
            {                
            	// A minute is counted only when the whole seconds reach 60; at 60 minutes the hour
            	// goes up, and minutes restart from zero before being formatted.
            	minGui += 1;

				//izvrsavanje sati.
				if(minGui >= 60)
				{                
					hourGui += 1;
					if (hourGui < 10)
					{
						hours = "0" + hourGui;
					}
					else
					{
						hours = "" + hourGui;
					}
					minGui = 0;
				}

                // Minutes are reformatted only here, so the minutes text changes only at a
                // rollover.
                if (minGui < 10)
                {
                    minutes = "0" + minGui;
                }
                else
                {
                    minutes="" + minGui;
                }                
                secGui = 0;
            }

            lblTime.Text = "Time: "  + hours + ":" + minutes + ":" + seconds;
        }
    }

    public float Timer
    {
        get { return sec; }
        // Counts whole minutes into min by restarting sec at zero each time 60 seconds have built
        // up; there is no hour rollover, so min keeps growing for the whole run.
        set
        {
            sec = value;

            //zbog mene.
			if(timeReset)
            {
            	sec = 0;
				min = 0;
            }
            
            int intSec = (int)(sec);

            //izvrsavanje minuta.
            if (intSec >= 60)
            {
                min += 1;
                sec = 0;
            }
        }
    }

    //reset time.
    private void ResetTimer()
    {
    	// Makes the next clock writes zero everything and shows a zero time at once, instead of
    	// waiting for the next FixedUpdate.
    	timeReset = true;
    	lblTime.Text = "Time: 00:00:00";
    }

    public dfGUIManager GUI
    {
        get
        {
            return gui;
        }
        set
        {
            gui = value;
        }
    }

    //login with hyves og their own profile.
    public bool LoggedIn
    {
        // Every read reloads the value from the "LoggedIn" preference (1 means true), so a value
        // written through the setter only lasts until the next read.
        get
        {
            if (PlayerPrefs.GetInt("LoggedIn") == 1)
            {
                loggedIn = true;
            }
            else
            {
                loggedIn = false;
            }
            return loggedIn;
        }

        set
        {
            loggedIn = value;
        }
    }

    //Game manager awake.
	void Awake () 
	{
        // Called first in Awake so that the platform check runs before the player is spawned and
        // the HUD is set up.
        CheckIfItIsPC();

		playerName = PlayerPrefs.GetString ("playerName");
		
		//make the pool.
		bulletHolePool = new GameObject[35];
		// The empty holder object keeps the pooled bullet holes grouped under one parent; every
		// copy starts inactive at the origin until Shoot moves it.
		GameObject holder = new GameObject();
		GameObject origBullet = (GameObject)Resources.Load("Weapons/BulletHole", typeof(GameObject));

		// The pool is filled before SetupMultiplayerGame runs, so shots are possible as soon as
		// the player exists.
		for(int i = 0; i < bulletHolePool.Length; i++)
		{
			var obj = (GameObject) Instantiate(origBullet, Vector3.zero, Quaternion.identity);
			obj.transform.parent = holder.transform;
			obj.SetActive(false);
			bulletHolePool[i] = obj;
		}

        // initialize multiplayer game
        SetupMultiplayerGame();

        cAudio = FindObjectOfType(typeof(CameraAudio)) as CameraAudio;

        gui = GameObject.FindGameObjectWithTag("Gui").GetComponent<dfGUIManager>();

        sAround = FindObjectOfType(typeof(SpinAround)) as SpinAround;
	}

    //Game manager start.
    void Start()
    {     
        //povecava se balance od pozadine.
        for (int i = 0; i < decal8Materials.Length; i++)
        {
            // Starts the shared materials at full brightness, which matches the initial sunrise =
            // true state that StartDayNight fades from.
            decal8Materials[i].SetFloat("_Brightness", 1f);
        }

        // The daylight and door coroutines are started by name, so StopCoroutine with the same
        // string can stop them.
        StartCoroutine("DayLight"); //pokrece se order dana i nocko
        StartCoroutine("OpenDoors"); //pokrece se pocetno otvaranje vrata.
        StartCoroutine("ThunderStorm");
        // Each object tagged Graphite gets a random material from graphites at scene start.
        GraphitesDrawing();
    }

    //Corutina, koja naizmenicno menja dan i noc.
    IEnumerator DayLight()
    {
        // Toggles Sunrise every 120 seconds, so the first change, two minutes after Start, begins
        // a fade to darkness because sunrise starts as true.
        while (true)
        {
            yield return new WaitForSeconds(120);
            if (Sunrise)
            {
                Sunrise = false;
            }
            else
            {
                Sunrise = true;
            }
        }        
    }

    /// <summary>
    /// Fades the brightness of every decal8 material in steps of 0.1, then sets Day and swaps the
    /// sky objects; a sunrise moves up from 0.6 toward 1 with a step every 5 seconds, a sunset
    /// moves down from 1 toward 0.6 with a step every 10 seconds.
    /// </summary>
    IEnumerator StartDayNight(bool sunrise)
    {        
        if (sunrise)
        {
            // The brightness is raised before each wait, so the first step (0.7) shows at once and
            // Day becomes true only after the last wait.
            float min = 0.6f; //tamno
            while (min < 1f) //do 1f je svetljina okruzenja max
            {
                min += 0.1f;
                for (int i = 0; i < decal8Materials.Length; i++)
                {
                    decal8Materials[i].SetFloat("_Brightness", min);
                }
                yield return new WaitForSeconds(5);
            }

            // Setting Day to true here also advances DaysCount and updates its label.
            Day = true; //bool da je stigao dan.
	        Debug.Log("Dan je");
            noc.SetActive(false);
            dan.SetActive(true);

            mesec.renderer.material = (Material)Resources.Load("Mesec/sunce", typeof(Material));    
            // Sets rotateForward on the SpinAround object, whose behaviour is not shown.
            this.sAround.rotateForward = true;
        }
        else
		{
            // In this branch the brightness falls 0.1 every 10 seconds, twice as slowly as it
            // rises at sunrise.
            float max = 1; //normalno svetlo
            while (max > 0.6f) //do 0.6f je svetljina okruzenja tamna
            {
                max -= 0.1f;
                for (int i = 0; i < decal8Materials.Length; i++)
                {
                    decal8Materials[i].SetFloat("_Brightness", max);
                }
                // Day turns false only after the last wait, so thunder keeps playing through the
                // whole sunset fade.
                yield return new WaitForSeconds(10);
            }

            Day = false; //bool da je stigla noc.            
	        Debug.Log("Noc je");
            dan.SetActive(false);
            noc.SetActive(true);
            
            mesec.renderer.material = (Material)Resources.Load("Mesec/mesec", typeof(Material));
            this.sAround.rotateForward = false;
        }
    }

    IEnumerator ThunderStorm()
    {
        while (true)
        {
            yield return new WaitForSeconds(10);

            // Helpers.RandomNumber excludes its upper bound, so each of the three cases can occur.
            // The default case falls back to the first sound.
            int soundNumber = Helpers.RandomNumber(0, 3);
            string thunderSound = string.Empty;

            switch(soundNumber)
            {
                case 0:thunderSound = "thunder1"; break;
                case 1: thunderSound = "thunder2"; break;
                case 2: thunderSound = "thunder3"; break;
                default: thunderSound = "thunder1"; break;                
            }     

            // The sound is chosen every 10 seconds in any case, but it is only played while Day is
            // true.
            if (Day)
            {
                cAudio.PlayThunderEffect(thunderSound);
            }
        }
    }

    IEnumerator OpenDoors()
    {
        // Waits 20 seconds after Start, plays "Take 001" on every object tagged Vrata with a door
        // sound for each one, and starts the clocks 4 seconds later.
        yield return new WaitForSeconds(20);

        //otvaranje vrata na zavesi.
        GameObject[] vrata = GameObject.FindGameObjectsWithTag("Vrata");
        foreach(GameObject vr in vrata)
        {
            vr.animation.Play("Take 001");
            cAudio.DoorOpen("door_opening");
        }
        //kraj

        yield return new WaitForSeconds(4);

        // From here FixedUpdate begins adding time to TimeSpent and Timer.
        timerRunning = true;
    }

    private void FixedUpdate()
    {
        // Uses fixedDeltaTime so that each physics step adds the same amount of time to both
        // clocks.
        if (timerRunning)
        {
            TimeSpent += Time.fixedDeltaTime;            
            Timer += Time.fixedDeltaTime;
        }
    }

    //Game manager Update.
    void Update()
    {
    }
    	
    public bool GuiHudActivated
    {
        get
        {
            return guiHudActivated;
        }       
    }  
	
    /// <summary>
    /// These network callbacks only log the failure or keep the Connected flag up to date.
    /// </summary>
    private void OnFailedToConnect(NetworkConnectionError error) 
    {
        Debug.Log("Could not connect to server: " + error);
    }

    private void OnConnectedToServer () 
    {
        Connected = true;
    }

    private void OnDisconnectedFromServer() 
    {
        Connected = false;
    }

    /// <summary>
    /// Sends the stored name, the current Constants.TEAM_PLAYER and the stored avatar skin to the
    /// server-side PlayerDatabase, which is found by its ServerCore tag on first use.
    /// </summary>
    public void JustEnteredRoomOnJoin()
    {
        int indexSkin = PlayerPrefs.GetInt("AvatarSkin");
        playerName = PlayerPrefs.GetString("playerName");

        if (this.pDatabase == null)
        {
            this.pDatabase = GameObject.FindGameObjectWithTag("ServerCore").GetComponent<PlayerDatabase>();
        }

        pDatabase.TellServerIJoined(this, playerName, Constants.TEAM_PLAYER, indexSkin);
    }

    /// <summary>
    /// Acts only when the approved player is the local one; other peers' approvals are ignored.
    /// </summary>
    public void ServerAllowedJoin(NetworkPlayer netPlayer)
    {
        if (netPlayer == Network.player)
        {
            // Only the host schedules the end of the match (900 s for teams, 600 s for
            // deathmatch); clients learn of the end through the StopGameOverNetwork RPC.
            if (Network.isServer)
            {
                if (!Constants.DEATHMACH)
                {
                    Invoke("StopGame", 900f); // 15 minuta
                }
                else
                {
                    Invoke("StopGame", 600f); // 10 minuta
                }
            }

            if (!Constants.DEATHMACH)
            {
                // Team mode opens team selection, while deathmatch goes straight to the scoreboard
                // panel with its join button.
                OpenTeamPanel();
            }
            else
            {
                OpenDeathMatchPanel();
            }            
        }
    }

    /// <summary>
    /// Shows the loading panel before disconnecting and loading scene 0, so the player sees it
    /// during the switch.
    /// </summary>
    public void BackToMainMenu()
    {
        pnlLoading.IsVisible = true;
        Network.Disconnect();
        Application.LoadLevel(0);
    }

    public void GraphitesDrawing()
    {
        //get all graphites for drawing them.
        planes = GameObject.FindGameObjectsWithTag("Graphite");

        // The index is drawn between 0 and graphites.Length, the same bounds ThunderStorm relies
        // on to exclude the upper value, so any array entry can be picked.
        foreach (GameObject go in planes)
        {
            //randomly can be selected from resources
            int randomMat = Helpers.RandomNumber(0, graphites.Length);
            go.GetComponent<MeshRenderer>().material = graphites[randomMat];
        }
    }

    public void SetupMultiplayerGame()
    { 
        // Spawn player once; a later call, on creating, joining or entering a team game, sets up
        // the player already there.
        if (shooter == null)
        {
            shooter = (GameObject)Resources.Load("SinglePlayer/PlayerMaze", typeof(GameObject));
            shooter = (GameObject)GameObject.Instantiate(shooter, this.GetSpawnPosition(), Quaternion.identity);
        }
        // Layer 2 is the layer that Shoot's raycast mask leaves out, so the player's own colliders
        // do not stop its shots.
        shooter.layer = 2;
        
        Helpers.SetShooter(shooter);
        GameObject go = shooter.transform.FindChild("Main Camera").gameObject;

        Helpers.SetMainCameraGO(go);
        
        //FPS avatar and weapons.
        animController = shooter.GetComponent<AnimationController>();
        Helpers.WeaponPoz = animController.weaponPosFPS;        
        animController.avatar.SetActive(false);        
        // The single-player avatar always uses skin 4; the deathmatch setup uses the stored
        // AvatarSkin instead.
        SetSkinOfAvatarFPS(animController.avatarFPS, 4);

        Player = shooter; //za target radar.
        
	    Helpers.SetMainCamera(go.camera);
        MainCamera = go.camera;
        MainCamera.fieldOfView = 65;
        
	    audioCamera = MainCamera.GetComponent<CameraAudio>();
	    playerMotor = shooter.GetComponent<CharacterMotorCS>();    
        animController = shooter.GetComponent<AnimationController>();
        shooter.SetActive(true);
		
		//activate gun scroller
		acrollerGuns.enabled = true;
        // When a weapon was already chosen before this call (for example on a team join), it is
        // equipped again on the current avatar.
        if (gunSelected != null)
            animController.ChangeWeapon(gunSelected);

        Hud.SetActive(true);
        pnlOptions.SetActive(true);
    }

    /// <summary>
    /// Creates a networked player with Network.Instantiate in group 1 rather than reusing the local
    /// one; the networked prefab gets the local team and a HealthAndDamage link back to this
    /// manager.
    /// </summary>
    public void SetupDMGame()
    {
        this.shooter = (GameObject)Resources.Load("Multiplayer/Player", typeof(GameObject));
        this.shooter = (GameObject)Network.Instantiate(this.shooter, this.GetSpawnPosition(), Quaternion.identity, 1);
        this.shooter.layer = 2;
        
        Helpers.SetShooter(this.shooter);

        GameObject go = this.shooter.transform.FindChild("Main Camera").gameObject;

		Helpers.SetMainCameraGO(go);

        HealthAndDamage health = this.shooter.GetComponent<HealthAndDamage>();

        animController = this.shooter.GetComponent<AnimationController>();

        // The team is set from Constants.TEAM_PLAYER before the skin and camera setup.
        health.SetTeam(Constants.TEAM_PLAYER);
        
        Helpers.WeaponPoz = animController.weaponPosFPS;
        animController.avatar.SetActive(false);
        SetSkinOfAvatarFPS(animController.avatarFPS, PlayerPrefs.GetInt("AvatarSkin"));

        this.Player = this.shooter; //za target radar.

        Helpers.SetMainCamera(go.camera);
        go.camera.fieldOfView = 65;
        MainCamera = go.camera;
        this.audioCamera = MainCamera.GetComponent<CameraAudio>();
        this.playerMotor = this.shooter.GetComponent<CharacterMotorCS>();
        // The own radar marker is turned off so the local player does not show up on its own
        // radar.
        this.shooter.GetComponent<RadarMarker>().enabled = false; 
        health.GameManager = this;
        animController = shooter.GetComponent<AnimationController>();
        this.shooter.SetActive(true);
		
		//activate gun scroller
		acrollerGuns.enabled = true;
        
		//enable progress bars
		GameObject[] progressRed = GameObject.FindGameObjectsWithTag("ProgressBar");		
		// Turns on following for every bar tagged ProgressBar once a networked player exists.
		foreach(GameObject pr in progressRed)
		{
			pr.GetComponent<FollowObject>().enabled = true;
		}
    }

	//change skin.
	public void SetSkinOfAvatarFPS(GameObject avatarFPS, int skinID)
	{
        // The first-person arms mesh is found by the child name Avatar_FPS under the given object.
        avatarFPS.transform.FindChild("Avatar_FPS").GetComponent<SkinnedMeshRenderer>().material = GetAvatarMaterial(skinID);
	}

    public void SetSkinOfSpecificAvatar(GameObject avatar, int skinID)
    {
        // For full avatars, the mesh is looked up under the first child, in a child named avatar.
        avatar.transform.GetChild(0).FindChild("avatar").GetComponent<SkinnedMeshRenderer>().material = GetAvatarMaterial(skinID);   
    }

    private Material GetAvatarMaterial(int skinID)
    {
        Material selectedSkin;

        // -1 selects the hit-flash skin and 0 to 10 select the matching skin; any other id falls
        // back to skin0. The material is loaded from Resources on every call.
        switch (skinID)
        {

            case -1: selectedSkin = (Material)Resources.Load("AvatarSkins/skinHited", typeof(Material)); break;
            case 0: selectedSkin = (Material)Resources.Load("AvatarSkins/skin0", typeof(Material)); break;
            case 1: selectedSkin = (Material)Resources.Load("AvatarSkins/skin1", typeof(Material)); break;
            case 2: selectedSkin = (Material)Resources.Load("AvatarSkins/skin2", typeof(Material)); break;
            case 3: selectedSkin = (Material)Resources.Load("AvatarSkins/skin3", typeof(Material)); break;
            case 4: selectedSkin = (Material)Resources.Load("AvatarSkins/skin4", typeof(Material)); break;
            case 5: selectedSkin = (Material)Resources.Load("AvatarSkins/skin5", typeof(Material)); break;
            case 6: selectedSkin = (Material)Resources.Load("AvatarSkins/skin6", typeof(Material)); break;
            case 7: selectedSkin = (Material)Resources.Load("AvatarSkins/skin7", typeof(Material)); break;
            case 8: selectedSkin = (Material)Resources.Load("AvatarSkins/skin8", typeof(Material)); break;
            case 9: selectedSkin = (Material)Resources.Load("AvatarSkins/skin9", typeof(Material)); break;
            case 10: selectedSkin = (Material)Resources.Load("AvatarSkins/skin10", typeof(Material)); break;
            default: selectedSkin = (Material)Resources.Load("AvatarSkins/skin0", typeof(Material)); break;
        }

        return selectedSkin;
    }

    /// <summary>
    /// Every spawn and respawn uses the first child of blueSpawns, whatever the team.
    /// </summary>
    private Vector3 GetSpawnPosition()
    {
        Vector3 teamSpawnPositon = new Vector3();

        //spawn of player.
        int indexSpawn = 0;
        teamSpawnPositon = this.blueSpawns.GetChild(indexSpawn).position;
        
        return teamSpawnPositon;
    }

    /// <summary>
    /// Stops the audio of every object tagged Lava and clears its isPlaying flag, so lava sounds
    /// restart cleanly after a respawn.
    /// </summary>
    private void ResetLavaSound()
    {
        GameObject[] lava = GameObject.FindGameObjectsWithTag("Lava");
        foreach (GameObject a in lava)
        {
            a.GetComponent<LavaDeath>().isPlaying = false;
            a.audio.Stop();
        }
    }

    /// <summary>
    /// Leaves the scope, stops movement, turns off the collider and the first-person camera, and
    /// schedules Reincarnate in 3 seconds; the clocks stay at zero until then.
    /// </summary>
    public void IamDead()
    {
        this.iAmDead = true;
        iDied.Play();

        this.HideSniper();
        //deactivate FPSWalkerEnhanced. cant walk.              
        playerMotor.canControl = false;

        //deactivate collider.
        shooter.GetComponent<BoxCollider>().enabled = false;

        //reincarnation.
        Invoke("Reincarnate", 3f);

        //deactivate fps camera.
        animController.cameraFPS.enabled = false;
		
		// From here until Reincarnate, the survival clock stays frozen at zero.
		ResetTimer();
        ResetLavaSound();
    }

    /// <summary>
    /// Narrows the camera's field of view by one degree every 0.01 seconds down to about 0.5 and
    /// keeps looping until it is stopped from outside.
    /// </summary>
    IEnumerator ZoomInCameraBlack(Camera cam)
    {
        while (true)
        {
            if (cam.camera.fieldOfView >= 0.5f)
            {
                cam.camera.fieldOfView -= 1;
            }
            yield return new WaitForSeconds(0.01f);
        }
    }

    /// <summary>
    /// Undoes IamDead in reverse: camera, position, health 100, control and collider; then resets
    /// the weapon stats, refreshes the ammo label and allows firing again.
    /// </summary>
    private void Reincarnate()
    {
        iReincarnate.Play();
        animController.cameraFPS.enabled = true;
        
        shooter.transform.position = GetSpawnPosition();
        shooter.GetComponent<PlayerHealth>().Health = 100;
        
        playerMotor.canControl = true;
        shooter.GetComponent<BoxCollider>().enabled = true;
        shooter.GetComponent<PlayerHealth>().Health = 100;
        //get camera.
        GameObject go = Helpers.GetMainCameraGO();
        go.camera.fieldOfView = 65;
        
		// Weapon stats are reset before ShowBullets so that the label shows the restored ammo.
		GunDefinition.DefaultStats();        
        animController.RefreshWeaponSound();
		ShowBullets();
        iAmDead = false;
		
		// Clearing timeReset lets the survival clock start again from zero.
		timeReset = false;		
		Constants.CAN_SHOOT = true;
    }
	
	/// <summary>
	/// Finds the PlayerDatabase the first time and registers this manager with it as the server.
	/// </summary>
	public void InitializeServer()
	{
		if (this.pDatabase == null)
        {
            this.pDatabase = GameObject.FindGameObjectWithTag("ServerCore").GetComponent<PlayerDatabase>();
        }
        
        pDatabase.InitializeMeAsServer(this);
	}
	
    public void OpenTeamPanel()
    {
        pnlLoading.IsVisible = false;
        pnlTeam.GetComponent<dfPanel>().IsVisible = true;
        SetTeamMembers();
    }

    public void JoinGame()
    {
        // A value above 0 means the player has picked a team; otherwise a warning is shown and
        // nothing is spawned.
        if (Constants.TEAM_PLAYER > 0)
        {
            this.pnlWarning.IsVisible = false;
            this.pnlTeam.GetComponent<dfPanel>().IsVisible = false;
            SetupMultiplayerGame();
            this.hud.SetActive(true);
            this.hud.GetComponent<dfPanel>().IsVisible = true;
            pnlOptions.SetActive(true);
        }
        else
        {
            Notification("You need to choose Team!");
        }
    }

    /// <summary>
    /// The text is compared against the exact team warning: that string gets the "Warrning" title
    /// without the gift icon, and every other message is treated as a reward with the gift icon.
    /// </summary>
    public void Notification(string message)
    {
        this.pnlWarning.IsVisible = true;

        //If there is missing anything in team panel.
        if (message == "You need to choose Team!")
        {
            lblWarningTitle.Text = "Warrning";
            giftSprite.IsVisible = false;
            this.lblWarningText.Text = message;
        }
        else //if free bonus is received.
        {
            lblWarningTitle.Text = "Congratulations";
            giftSprite.IsVisible = true;
            this.lblWarningText.Text = message;
        }
        tweenWarning.Play();
    }

    public void NotificationVisibility()
    {
        this.pnlWarning.IsVisible = false;
    }

    /// <summary>
    /// Both notifications show the panel, set its text and play the panel's own dfTweenFloat.
    /// </summary>
    public void GlobalNotification(string message)
    {
        this.pnlGlobalNotification.IsVisible = true;
        this.lblGNotificationText.Text = message;
        this.pnlGlobalNotification.GetComponent<dfTweenFloat>().Play();
    }

    public void BigNotification(string message)
    {
        this.pnlBigNotification.IsVisible = true;
        this.lblBigNotificationText.Text = message;
        this.pnlBigNotification.GetComponent<dfTweenFloat>().Play();
    }

    public void GlobalNotificationVisibility()
    {
        this.pnlGlobalNotification.IsVisible = false;
    }

    /// <summary>
    /// Reached through the delayed Invoke on the host; cancelling first means a direct call does
    /// not leave a second stop pending.
    /// </summary>
    private void StopGame()
    {
        CancelInvoke("StopGame");
        // isGameFinished is set before OpenDeathMatchPanel so that the SetDMPanel call inside it
        // pays the end-of-match reward.
        this.isGameFinished = true;
        this.MenuOptionsHide();
        this.ShopHide();
        OpenDeathMatchPanel();
        this.bntJoinDMGame.IsVisible = false;
        // Only the host sees the restart button and tells the other peers to stop through
        // StopGameOverNetwork.
        if (Network.isServer)
        {
            this.bntRestartDMGame.IsVisible = true;
            this.networkView.RPC("StopGameOverNetwork", RPCMode.Others);
        }
    }

    /// <summary>
    /// Client mirror of StopGame: the same finished state and the same reward check in SetDMPanel,
    /// but with both buttons hidden, so only the host can restart.
    /// </summary>
    [RPC]
    private void StopGameOverNetwork()
    {
        this.isGameFinished = true;
        this.MenuOptionsHide();        
        this.ShopHide();
        OpenDeathMatchPanel();
        this.bntJoinDMGame.IsVisible = false;
        this.bntRestartDMGame.IsVisible = false;
    }

    /// <summary>
    /// Host side: clears all kills in the database and re-arms the match timer with the same 900 or
    /// 600 seconds, then has every other peer hide the scoreboard and reload its weapons.
    /// </summary>
    public void RestartDMGame()
    {
        this.isGameFinished = false;
        this.pnlDeathMatch.GetComponent<dfPanel>().IsVisible = false;
        this.Hud.GetComponent<dfPanel>().IsVisible = true;
        this.pDatabase.ResetAllKills();
        if (!Constants.DEATHMACH)
        {
            Invoke("StopGame", 900f); // 15 minuta
        }
        else
        {
            Invoke("StopGame", 600f); // 10 minuta
        }
        
        // Others restore their weapons with GunDefinition.ResetAllStates, while the host uses
        // DefaultStats.
        this.networkView.RPC("RestartDMGameOverNetwork", RPCMode.Others);
        Constants.CAN_SHOOT = true;
        GunDefinition.DefaultStats();
        ShowBullets();
    }

    [RPC]
    public void RestartDMGameOverNetwork()
    {
        this.isGameFinished = false;
        this.pnlDeathMatch.GetComponent<dfPanel>().IsVisible = false;
        this.Hud.GetComponent<dfPanel>().IsVisible = true;
        Constants.CAN_SHOOT = true;

        //recharge all weapons
        GunDefinition.ResetAllStates();
        ShowBullets();
    }

    /// <summary>
    /// Rebuilds the three team lists from PlayerDatabase: labels marked canDestroy are removed, the
    /// others are kept, then a new label is added for every player stored in the database, in the
    /// panel that matches its team.
    /// </summary>
    public void SetTeamMembers()
    {
        List<PlayerDataClass> players = this.pDatabase.GetAll();

        //Clear all labels from red team.

        int indexRed = 0;

        //Clear red panel.
        while (this.spnlRedTeam.Controls.Count > indexRed)
        {
            // Sets the template label's width to its panel's width minus 19 before later copies
            // are made from it.
            playerInTeam.Width = this.spnlRedTeam.Width - 19;
            // The index only advances past kept labels; after a removal the next label moves into
            // the same index, so checking it again skips nothing.
            if (this.spnlRedTeam.Controls[indexRed].GetComponent<Drag_PlayerLabel>().canDestroy)
            {                
                var obj = this.spnlRedTeam.Controls[indexRed];
                this.spnlRedTeam.RemoveControl(obj);
                Destroy(obj.gameObject);
            }
            else
            {
                indexRed += 1;
            }
        }

        int indexNeutral = 0;

        //Clear neutral panel.
        while (this.spnlNeutralTeam.Controls.Count > indexNeutral)
        {
            playerInTeam.Width = this.spnlNeutralTeam.Width - 19;
            if (this.spnlNeutralTeam.Controls[indexNeutral].GetComponent<Drag_PlayerLabel>().canDestroy)
            {               
                var obj = this.spnlNeutralTeam.Controls[indexNeutral];
                this.spnlNeutralTeam.RemoveControl(obj);
                Destroy(obj.gameObject);
            }
            else
            {
                indexNeutral += 1;
            }
        }

        int indexBlue = 0;

        //Clear blue panel.
        while (this.spnlBlueTeam.Controls.Count > indexBlue)
        {
            playerInTeam.Width = this.spnlBlueTeam.Width - 19;
            if (this.spnlBlueTeam.Controls[indexBlue].GetComponent<Drag_PlayerLabel>().canDestroy)
            {
                var obj = this.spnlBlueTeam.Controls[indexBlue];
                this.spnlBlueTeam.RemoveControl(obj);
                Destroy(obj.gameObject);
            }
            else
            {
                indexBlue += 1;
            }
        }

        //Add players from database that are not canDestroy.
        foreach (var onePlayer in players)
        {
            // Players whose team is neither Red nor Blue are listed in the neutral panel.
            if (onePlayer.playerTeam == (int)Team.Red)
            {                
                dfPanel lbl = ((GameObject)Instantiate(this.playerInTeam.gameObject)).GetComponent<dfPanel>(); 
                spnlRedTeam.AddControl(lbl);                 
                lbl.gameObject.GetComponent<Drag_PlayerLabel>().SetPlayerName(this, onePlayer.playerName, onePlayer.networkPlayer);
                lbl.Width = this.spnlRedTeam.Width - 19;
            }
            else if (onePlayer.playerTeam == (int)Team.Blue)
            {                
                 dfPanel lbl = ((GameObject)Instantiate(this.playerInTeam.gameObject)).GetComponent<dfPanel>(); 
                spnlBlueTeam.AddControl(lbl); 
                lbl.gameObject.GetComponent<Drag_PlayerLabel>().SetPlayerName(this, onePlayer.playerName, onePlayer.networkPlayer);
                lbl.Width = this.spnlBlueTeam.Width - 19;
            }
            else
            {                
                 dfPanel lbl = ((GameObject)Instantiate(this.playerInTeam.gameObject)).GetComponent<dfPanel>(); 
                spnlNeutralTeam.AddControl(lbl); 
                lbl.gameObject.GetComponent<Drag_PlayerLabel>().SetPlayerName(this, onePlayer.playerName, onePlayer.networkPlayer);
                lbl.Width = this.spnlNeutralTeam.Width - 19;
            }
        }
    }

    public void ChangeTeam(int player, int team)
    {
        this.pDatabase.ChangeTeam(player, team);
    }

    /// <summary>
    /// Moves the local label, if there is one, into the red panel, records the team in
    /// Constants.TEAM_PLAYER, and reports it to the database under the local player's number.
    /// </summary>
    public void AddPlayerToRedTeam()
    {
        if (this.playerLabel != null)
        {
            this.playerLabel.transform.parent = this.spnlRedTeam.transform;
            this.playerLabel.Width = this.spnlRedTeam.Width - 15;
        }
        Constants.TEAM_PLAYER = (int)Team.Red;
        // The local NetworkPlayer is turned into an int through its string form to get the id that
        // PlayerDatabase expects.
        ChangeTeam(int.Parse(Network.player.ToString()), (int)Team.Red);
    }

    public void AddPlayerToBlueTeam()
    {
        if (this.playerLabel != null)
        {
            this.playerLabel.transform.parent = this.spnlBlueTeam.transform;
            this.playerLabel.Width = this.spnlBlueTeam.Width - 15;
        }
        Constants.TEAM_PLAYER = (int)Team.Blue;
        ChangeTeam(int.Parse(Network.player.ToString()), (int)Team.Blue);
    }

    public void AddPlayerToNeutralTeam()
    {
        if (this.playerLabel != null)
        {
            this.playerLabel.transform.parent = this.spnlNeutralTeam.transform;
            this.playerLabel.Width = this.spnlNeutralTeam.Width - 15;
        }
        Constants.TEAM_PLAYER = (int)Team.Undeclared;
        ChangeTeam(int.Parse(Network.player.ToString()), (int)Team.Undeclared);
    }
 
    //izbriti dfLabel kada se izadje iz igre.
    private void ClearTeamPanel()
    {
        // Each check is separate, so the label is destroyed from whichever of the three team
        // panels currently holds it.
        if (this.playerLabel.Parent == this.spnlNeutralTeam)
        {
            this.spnlNeutralTeam.RemoveControl(this.playerLabel);
            Destroy(this.playerLabel.gameObject);
        }
        if (this.playerLabel.Parent == this.spnlBlueTeam)
        {
            this.spnlBlueTeam.RemoveControl(this.playerLabel);
            Destroy(this.playerLabel.gameObject);
        }
        if (this.playerLabel.Parent == this.spnlRedTeam)
        {
            this.spnlRedTeam.RemoveControl(this.playerLabel);
            Destroy(this.playerLabel.gameObject);
        }
    }

    /// <summary>
    /// Hides team selection, shows loading, leaves the network session and goes back to scene 0.
    /// </summary>
    public void LeaveSelectTeam()
    {
        this.pnlTeam.SetActive(false);
        pnlLoading.IsVisible = true;
        Network.Disconnect();
        Application.LoadLevel(0);
    }    

    /// <summary>
    /// Shows the scoreboard in its join state and hides the team panel and the HUD; SetDMPanel then
    /// fills it in and may pay the end-of-match reward.
    /// </summary>
    public void OpenDeathMatchPanel()
    {
        this.pnlLoading.IsVisible = false;

        this.pnlDeathMatch.SetActive(true);
        this.pnlDeathMatch.GetComponent<dfPanel>().IsVisible = true;
        this.pnlTeam.GetComponent<dfPanel>().IsVisible = false;
        this.Hud.GetComponent<dfPanel>().IsVisible = false;
        this.bntJoinDMGame.IsVisible = true;
        this.bntRestartDMGame.IsVisible = false;
        SetDMPanel();
    }

    /// <summary>
    /// In-game scoreboard view: it hides the background sprite and the join and restart buttons,
    /// and shows the resume button instead.
    /// </summary>
    public void ShowScoreDeathMatchPanel()
    {
        this.pnlDeathMatch.SetActive(true);
        this.pnlDeathMatch.GetComponent<dfPanel>().IsVisible = true;
        this.Hud.GetComponent<dfPanel>().IsVisible = false;
        this.txtSpriteBackground.IsVisible = false;
        this.lblScoreTitle.IsVisible = true;
        this.bntJoinDMGame.IsVisible = false;
        this.bntRestartDMGame.IsVisible = false;
        this.btnBack.IsVisible = false;
        this.btnResumeGame.IsVisible = true;
        SetDMPanel();
    }

    /// <summary>
    /// Returns control through ReturnFromOptions and restores the buttons that
    /// ShowScoreDeathMatchPanel hid.
    /// </summary>
    public void HideScoreDeathMatchPanel()
    {
        this.animController.ReturnFromOptions();
        this.pnlDeathMatch.SetActive(false);
        this.pnlDeathMatch.GetComponent<dfPanel>().IsVisible = false;
        this.Hud.GetComponent<dfPanel>().IsVisible = true;
        this.txtSpriteBackground.IsVisible = true;
        this.lblScoreTitle.IsVisible = false;
        this.bntRestartDMGame.IsVisible = true;
        this.btnResumeGame.IsVisible = false;
        this.btnBack.IsVisible = true;
    }

    /// <summary>
    /// Deathmatch shows only the single list and its scrollbar; team mode shows the red and blue
    /// lists and their scrollbars.
    /// </summary>
    private void ScorePanelCheck()
    {
        //check if it is deathmach or teams mode
        if (Constants.DEATHMACH)
        {
            this.spnlScoreRed.IsVisible = false;
            this.spnlScoreBlue.IsVisible = false;
            this.barRed.IsVisible = false;
            this.barBlue.IsVisible = false;

            this.spnlDeathMatch.IsVisible = true;
            this.barDM.IsVisible = true;
        }
        else
        {
            this.spnlDeathMatch.IsVisible = false;
            this.barDM.IsVisible = false;
            this.spnlScoreRed.IsVisible = true;
            this.spnlScoreBlue.IsVisible = true;
            this.barRed.IsVisible = true;
            this.barBlue.IsVisible = true;
        }
    }

    public void SetDMPanel()
    {
        ScorePanelCheck();
        List<PlayerDataClass> players = this.pDatabase.GetAll();

        // Sorted once by kills, highest first; the same order is used to decide the winner and to
        // fill the panels.
        var sortedScores = (from onePlayer in players orderby onePlayer.playerKills descending select onePlayer);

        // Rewards are settled once, on the first rebuild of the panel after the match has ended;
        // that clears isGameFinished, so a later rebuild before the restart pays nothing.
        if (this.isGameFinished)
        {
            this.isGameFinished = false;
            if (Constants.DEATHMACH)
            {
                // The deathmatch reward needs more than 15 kills for the top player, who must also
                // be the local player; with 15 or fewer kills, nobody is rewarded.
                if (sortedScores.ElementAt(0).playerKills > 15)
                {
                    Debug.Log(sortedScores.ElementAt(0).playerName);
                    // Compares network ids as integers from their string forms, in the same way
                    // the team methods build the local id.
                    if (int.Parse(sortedScores.ElementAt(0).networkPlayer.ToString()) == int.Parse(Network.player.ToString()))
                    {
                        this.RewardVictorious();
                    }
                }
            }
            else
            {
                // In team mode, every local player whose team is the one the database reports as
                // the winner is rewarded.
                if (Constants.TEAM_PLAYER == this.pDatabase.GetVinnerTeam())
                {
                    this.RewardVictoriousTeam();
                }
            }
        }

        if (Constants.DEATHMACH)
        {
            //CLEAR DEATH MACH PANEL.
            while (this.spnlDeathMatch.Controls.Count > 0)
            {
                // Always taking the first control empties the panel without index shifting
                // problems.
                var obj = this.spnlDeathMatch.Controls[0];
                this.spnlDeathMatch.RemoveControl(obj);
                Destroy(obj.gameObject);
            }

            //FILL DEATH MACH PANEL.
            foreach (var onePlayer in sortedScores)
            {
                dfLabel lbl = ((GameObject)Instantiate(this.lblPNameDM.gameObject)).GetComponent<dfLabel>();
                string name = onePlayer.playerName;
                // The name is padded to the left in 15 columns and the kills and deaths are
                // right-aligned in 2 each: for example, a player named Bob with 5 kills and 12
                // deaths shows "Bob", then 12 spaces, then " 5/12".
                lbl.Text = string.Format("{0,-15}{1,2}/{2,2}", name, onePlayer.playerKills.ToString(), onePlayer.playerDead.ToString()); //spejsovanje imena u drugom bafu od playerKills.
                spnlDeathMatch.AddControl(lbl);
                lbl.Width = this.spnlDeathMatch.Width - 19;
            }
        }
        else
        {
            //CLEAR TEAMS PANEL.
            while (this.spnlScoreRed.Controls.Count > 0)
            {
                var obj = this.spnlScoreRed.Controls[0];
                this.spnlScoreRed.RemoveControl(obj);
                Destroy(obj.gameObject);
            }
            while (this.spnlScoreBlue.Controls.Count > 0)
            {
                var obj = this.spnlScoreBlue.Controls[0];
                this.spnlScoreBlue.RemoveControl(obj);
                Destroy(obj.gameObject);
            }
            
            //FILL TEAMS PANEL.
            foreach (var onePlayer in sortedScores)
            {
                // In the score view, every player who is not Red, including players without a
                // team, goes into the blue list.
                if (onePlayer.playerTeam == (int)Team.Red)
                {
                    dfLabel lbl = ((GameObject)Instantiate(this.lblPNameDM.gameObject)).GetComponent<dfLabel>();
                    string name = onePlayer.playerName;
                    lbl.Text = string.Format("{0,-15}{1,2}/{2,2}", name, onePlayer.playerKills.ToString(), onePlayer.playerDead.ToString()); //spejsovanje imena u drugom bafu od playerKills.
                    spnlScoreRed.AddControl(lbl);
                    lbl.Width = this.spnlScoreRed.Width - 19;
                }
                else
                {
                    dfLabel lbl = ((GameObject)Instantiate(this.lblPNameDM.gameObject)).GetComponent<dfLabel>();
                    string name = onePlayer.playerName;
                    lbl.Text = string.Format("{0,-15}{1,2}/{2,2}", name, onePlayer.playerKills.ToString(), onePlayer.playerDead.ToString()); //spejsovanje imena u drugom bafu od playerKills.
                    spnlScoreBlue.AddControl(lbl);
                    lbl.Width = this.spnlScoreBlue.Width - 19;
                }
            }
        }
    }

    /// <summary>
    /// Replaces any earlier local label in the deathmatch list with a new one made from the
    /// lblPNameDM prefab and showing the stored player name.
    /// </summary>
    public void AddPlayerToDeathMatch()
    {  
		ClearDeathMatch();
        this.playerLabel = (dfLabel)this.spnlDeathMatch.AddPrefab(lblPNameDM);
        this.playerLabel.Text = playerName; 
        this.playerLabel.Width = this.spnlDeathMatch.Width - 15;
        this.playerLabel.IsVisible = true;
    }

    /// <summary>
    /// Removes the label only while it is still inside the deathmatch panel, so a missing or moved
    /// label is left alone.
    /// </summary>
    private void ClearDeathMatch()
    {       
        if (this.playerLabel != null && this.playerLabel.Parent == this.spnlDeathMatch)
        {
            this.spnlDeathMatch.RemoveControl(this.playerLabel);
            Destroy(this.playerLabel.gameObject);
        }
    }

    /// <summary>
    /// Hides the scoreboard and shows the HUD before SetupDMGame spawns the networked player.
    /// </summary>
    public void JoinDMGame()
    {
        this.pnlWarning.IsVisible = false;
        this.Hud.SetActive(true);
        this.pnlOptions.SetActive(true);
        this.pnlDeathMatch.SetActive(false);
        this.SetupDMGame();
    }

    /// <summary>
    /// Removes the local label first, then disconnects and loads scene 0.
    /// </summary>
    public void LeaveDeathMatch()
    {       
		ClearDeathMatch();
        this.pnlDeathMatch.SetActive(false);
        Network.Disconnect();
        Application.LoadLevel(0);
    }

    /// <summary>
    /// Gives the first inactive bar from bars to the target: the bar follows it on the main camera
    /// and becomes its HealthAndDamage progress bar. Returns null when every bar is already in use.
    /// </summary>
    public GameObject EnableProgresBar(GameObject target)
    {        
        foreach(GameObject pr in this.bars)
        {
            if (!pr.activeSelf)
            {
                FollowObject followObj = pr.transform.GetComponent<FollowObject>();
                if (followObj != null)
                {
                    followObj.mainCamera = this.MainCamera;
                    followObj.attach = target;
                }
                HealthAndDamage health = target.GetComponent<HealthAndDamage>();
                if (health != null)
                {
                    health.ProgressBar = pr.GetComponent<dfProgressBar>();
                }
                pr.SetActive(true);
                return pr;
            }
        }

        return null;
    }

    //Slanje porukei do drugih igraca.
    public void SendMessageToEveryone(string message)
    {
		// The sender's name, taken from the player object's name, is wrapped in bold and coloured
		// markup; the same formatted line is sent to the others and added locally.
		message = "<b><span style='color: " + this.colorChatName + "'>" + this.shooter.name + ":</span></b> " + message;
        this.networkView.RPC("SendMessageToOthers", RPCMode.Others, message);
        MessageBox = message;
    }

    //Boja za poruke.
    private string getRandColor()
    {
        // Random.Range with ints leaves out 4095, so the value is 1 to 0xFFE; short results are
        // padded in front with "1", for example 0x2A becomes "2A" and then "#12A".
        string hexOutput = String.Format("{0:X}", UnityEngine.Random.Range(1, 4095));
        while (hexOutput.Length < 3)
        {
            hexOutput = "1" + hexOutput;
        }
        return "#" + hexOutput;
    }

    /// <summary>
    /// Receives a line that the sender has already formatted and only appends it to the chat box.
    /// </summary>
    [RPC]
    private void SendMessageToOthers(string mess)
    {
        this.MessageBox = mess;
    }
    
    /// <summary>
    /// Setting a weapon immediately runs ChangeWeapon, which updates the crosshair, the scope and
    /// reload buttons, and the animation controller.
    /// </summary>
    public GunDefinition GunDefinition
    {
        get { return gunSelected; }
        set { gunSelected = value; ChangeWeapon(); }
    }    

    /// <summary>
    /// Toggles the scope, using the crosshair's visibility as the state: with the crosshair showing
    /// it zooms to a 20-degree field of view with scope sensitivity, otherwise it returns to 65
    /// degrees. Nothing happens if cross is not assigned.
    /// </summary>
    public void Sniper()
    {
        if (cross != null)
        {
            if (cross.IsVisible)
            {
                this.sniperClicked = true;
                animController.cameraFPS.enabled = false;
                sniper.IsVisible = true;
                cross.IsVisible = false;

                Helpers.GetMainCameraGO().camera.fieldOfView = 20;
                this.camOptions.SniperSensitivity(true);
            }
            else
            {
                this.sniperClicked = false;
                sniper.IsVisible = false;
                cross.IsVisible = true;
                animController.cameraFPS.enabled = true;
                Helpers.GetMainCameraGO().camera.fieldOfView = 65;
                this.camOptions.SniperSensitivity(false);
            }
        }
    }

    /// <summary>
    /// Leaves the scope only when it is active, and also clears sniperClicked so a reload will not
    /// bring the scope back.
    /// </summary>
    public void SniperHide()
    {
        if (cross != null)
        {
            if (!cross.IsVisible)
            {
                this.sniperClicked = false;
                sniper.IsVisible = false;
                cross.IsVisible = true;
                animController.cameraFPS.enabled = true;
                Helpers.GetMainCameraGO().camera.fieldOfView = 65;
                this.camOptions.SniperSensitivity(false);
            }
        }
    }

    /// <summary>
    /// Runs about every 0.01 s while accuracyOn is true, moving the spread by 0.125 pixels per
    /// step: holding fire grows it to the cap of 100, and releasing shrinks it until it reaches 0,
    /// which stops the loop.
    /// </summary>
    IEnumerator ChangeAccuracy()
    {
        while (this.accuracyOn)
        {
            if (!this.accDirection)
            {
                this.accuracyIncrementor += 0.125f;
                // At roughly 12.5 pixels per second of held fire, the spread reaches its 100 cap
                // after about 8 seconds.
                if (this.accuracyIncrementor >= 100)
                {
                    this.accuracyIncrementor = 100;
                }
            }
            else
            {
                this.accuracyIncrementor -= 0.125f;
                if (this.accuracyIncrementor <= 0)
                {
                    // At zero the loop ends and the flag is cleared, so the next shot starts a new
                    // coroutine.
                    this.accuracyOn = false;
                }
            }
            yield return new WaitForSeconds(0.01f);
        }
    }    

    //Provera za metak, koji oni ispaljuju.
    public void Shoot()
    {
        // Every shot needs Constants.CAN_SHOOT; it is cleared after each bullet and set again by
        // NowCanShoot, the automatic-fire callback, reload or respawn.
        if (Constants.CAN_SHOOT)
        {
            //if out of bullets cant shoot.
            if (gunSelected.BulletsNow <= 0)
            {
                //play empty sound
                if (gunSelected.BulletsMax > 0) // auto reload.
                {
                    // An empty clip with a reserve starts an automatic reload, and firing stays
                    // blocked until CanShootAfterReload.
                    Constants.CAN_SHOOT = false;                    
                    ReloadWeapon();
                }
                else
                {
                    // With both the clip and the reserve empty, only the empty-weapon sound plays.
                    animController.ShootEmptyWeaponSound();
                }
            }
            else
            {
                //for bombs.
                if (gunSelected.Type == 6 && !throwBomb)
                {
                    // Type 6 fires only on release: a press returns here, and StopShoot then sets
                    // throwBomb and calls Shoot again.
                    return;
                }
                throwBomb = false;

                //change accuracy.
                if (!this.accuracyOn)
                {
                    // The spread coroutine is started only when none is running; each shot also
                    // switches it back to growing.
                    this.accuracyOn = true;
                    StartCoroutine("ChangeAccuracy");
                }
                this.accDirection = false;

                //decrease bullets.
                if (gunSelected.Type != 10)
                {
                    // Type 10 uses no ammo and does not block firing here.
                    gunSelected.BulletsNow -= 1;
                    ShowBullets();
                    Constants.CAN_SHOOT = false;
                }

                //if i am not dead.
                if (!iAmDead)
                {
                    //Play animation shooting.
                    animController.Shoot();                    

                    //if it is mele or...
                    if (gunSelected.Type == 10)
                    {
                        // Type 10 plays only the attack animation, with no raycast and no bullet
                        // hole; types 5, 6 and 8 also skip the raycast below.
                        return;
                    }
                    else if (gunSelected.Type != 5 && gunSelected.Type != 6 && gunSelected.Type != 8)
                    {
                        //cast ray.
                        int layerMask = 1 << 2;
                        // The mask contains every layer except layer 2, where the setup methods
                        // put the player.
                        layerMask = ~layerMask;
                        RaycastHit hit;

                        if (gunSelected.Type != 2)
                        {
                            //probabality to hit in range
                            Ray ray = Helpers.GetMainCameraGO().camera.ScreenPointToRay(GetSpotByAccuracy());
                            // A single ray of up to 100 units is aimed at a random point within
                            // the current spread of the screen centre.
                            if (Physics.Raycast(ray, out hit, 100f, layerMask))
                            {
                                //if is enemy, do damage.
                                if (hit.transform.tag == "Enemy")
                                {
                                    // Damage goes to objects tagged Enemy through a GetDamaged
                                    // message; any other surface gets a bullet hole instead.
                                    hit.transform.SendMessage("GetDamaged", gunSelected.Damage, SendMessageOptions.DontRequireReceiver);
                                }
                                else
                                {									
									//get bullet from pool.
                                	int i = -1;
                                	// Searches the pool for the first inactive hole; if it reaches
                                	// the last slot without finding one, the index becomes -1 so
                                	// that no hole is placed.
                                	bool obtained = false;
                                
                                	do
                                	{
                                    	i = i + 1;
                                    	if (!bulletHolePool[i].activeInHierarchy)
                                    	{
                                        	obtained = true;
                                    	}
                                
                                    	if (i == (bulletHolePool.Length - 1) && !obtained)
                                    	{
                                        	obtained = true;
                                        	i = -1;
                                    	}
                                	}
                                	while (!obtained);                               
                                
                                	if (i >= 0)
                                	{
                                    	//activate bullet.
                                    	bulletHolePool[i].SetActive(true);
                                    	// The hole is lifted 0.01 units off the surface along its
                                    	// normal and turned so that its back faces the surface.
                                    	bulletHolePool[i].transform.position = hit.point + hit.normal * 0.01f;
                                    	bulletHolePool[i].transform.rotation = Quaternion.FromToRotation(-Vector3.forward, hit.normal);
                                	}
                                }
                            }
                        }
                        else //if it is shotgun. cast 6 bullets.
                        {
                            // Six pellets each raise the spread by 1.2 and aim within three times
                            // the spread, so later pellets scatter more widely.
                            for (int i = 0; i < 6; i++)
                            {
                                Ray ray = Helpers.GetMainCameraGO().camera.ScreenPointToRay(GetSpotByAccuracyShotgun());
                                if (Physics.Raycast(ray, out hit, 100f, layerMask))
                                {
                                    //if is enemy, do damage.
                                    if (hit.transform.tag == "Enemy")
                                    {
                                        hit.transform.SendMessage("GetDamaged", gunSelected.Damage, SendMessageOptions.DontRequireReceiver);
                                    }
                                    else
                                    {										
										//get bullet from pool.
                                		int hole = -1;
                                		bool obtained = false;
                                    
                                		do
                                		{
                                    		hole = hole + 1;
                                    		if (!bulletHolePool[hole].activeInHierarchy)
                                    		{
                                        		obtained = true;
                                    		}
                                    
                                    		if (hole == (bulletHolePool.Length - 1) && !obtained)
                                    		{
                                        		obtained = true;
                                        		hole = -1;
                                    		}
                                		}
                                		while (!obtained);                                   
                                    
                                		if (hole >= 0)
                                		{
                                    		//activate bullet.
                                    		bulletHolePool[hole].SetActive(true);
                                    		bulletHolePool[hole].transform.position = hit.point + hit.normal * 0.01f;
                                    		bulletHolePool[hole].transform.rotation = Quaternion.FromToRotation(-Vector3.forward, hit.normal);
                                		}									
                                    }                                    

                                }
                            }

                            // Removes the 6 × 1.2 = 7.2 added by the six pellets, so the spread
                            // returns to where it was before the shot (unless the cap of 100 was
                            // hit in between).
                            this.accuracyIncrementor -= 7.2f;
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Adds a whole-pixel random offset of up to plus or minus the spread on each axis to the
    /// screen centre; for example, with a spread of 10 on a 800×600 screen, the point lands between
    /// 390..410 and 290..310.
    /// </summary>
    public Vector2 GetSpotByAccuracy()
    {
        Vector2 startSpot = new Vector2(Screen.width / 2, Screen.height / 2);
        Vector2 changePoz = new Vector2(Mathf.RoundToInt(UnityEngine.Random.Range(-accuracyIncrementor, accuracyIncrementor)), Mathf.RoundToInt(UnityEngine.Random.Range(-accuracyIncrementor, accuracyIncrementor)));
        startSpot = (startSpot + changePoz);
        return startSpot;
    }

    /// <summary>
    /// Each call permanently raises the spread by 1.2 up to 100; Shoot takes the total back off
    /// after the six pellets.
    /// </summary>
    private Vector2 GetSpotByAccuracyShotgun()
    {
        this.accuracyIncrementor += 1.2f;
        if (this.accuracyIncrementor >= 100)
        {
            this.accuracyIncrementor = 100;
        }
        Vector2 startSpot = new Vector2(Screen.width / 2, Screen.height / 2);
        // The range is three times the spread: at a spread of 10, each pellet may land up to 30
        // pixels from the centre on each axis.
        Vector2 changePoz = new Vector2(Mathf.RoundToInt(UnityEngine.Random.Range(-3 * accuracyIncrementor, 3 * this.accuracyIncrementor)),
            Mathf.RoundToInt(UnityEngine.Random.Range(-3 * accuracyIncrementor, 3 *this.accuracyIncrementor)));
        startSpot = (startSpot + changePoz);
        return startSpot;
    }

    /// <summary>
    /// Returns a sector from 0 to 7 from the yaw difference between the camera and the shooter,
    /// wrapped into 0..360 and cut into 45-degree slices centred on 0, 45, 90 and so on.
    /// </summary>
    public int GetHited(Transform myCamera, Transform hitedMan)
    {
        // +22.5 se zato sto sektore nisu O, N,... vec NO, ND, JI ... 
        // pa da bi bilo jednostavnije stavljamo to +22.5

        int  onScreen = 4;
        float difference = myCamera.eulerAngles.y - hitedMan.eulerAngles.y;

        if (difference < 0)
        {
            // For example, a camera at 10 degrees and a shooter at 100 degrees give -90, which
            // wraps to 270 and falls into sector 2.
            difference = 360 + difference;
        }

        // A difference of 0 to 22.5 or 337.5 to 360 maps to sector 4, facing the same way, and the
        // opposite direction around 180 maps to sector 0.
        if (difference >= 22.5f && difference < 67.5f)
        {
            onScreen = 5;
        }
        else if (difference >= 67.5f && difference < 112.5f)
        {
            onScreen = 6;
        }
        else if (difference >= 112.5f && difference < 157.5f)
        {
            onScreen = 7;
        }
        else if (difference >= 157.5 && difference < 202.5f)
        {
            onScreen = 0;
        }
        else if (difference >= 202.5f && difference < 247.5f)
        {
            onScreen = 1;
        }
        else if (difference >= 247.5f && difference < 292.5)
        {
            onScreen = 2;
        }
        else if (difference >= 292.5f && difference < 337.5f)
        {
            onScreen = 3;
        }
        else if ((difference >= 337.5f && difference < 359.9f) || (difference >= 0 && difference < 22.5f))
        {
            onScreen = 4;
        }

        return onScreen;
    }

    public void ShowHitedEffect(int effectOnScreen)
    {
        if (this.HitEvent != null)
        {
            this.HitEvent(effectOnScreen);            
            this.CameraAudio.PlayReciveHit();
        }
    }

    /// <summary>
    /// Flashes the hit overlay and plays the hit sound whether or not anyone is listening to
    /// HitEvent.
    /// </summary>
    public void ShowHitted()
    {
        this.pnlHitted.IsVisible = true;
        this.pnlHitted.GetComponent<dfTweenFloat>().Play();
        this.CameraAudio.PlayReciveHit();
    }

    /// <summary>
    /// Re-enables semi-automatic firing after the weapon's Pause seconds.
    /// </summary>
    public void CallCanShootFromAnimController()
    {
        Invoke("NowCanShoot", gunSelected.Pause);
    }

    /// <summary>
    /// Automatic fire: allows a shot now and schedules the next Shoot after Pause; StopShoot
    /// cancels the pending call.
    /// </summary>
    public void AutomaticShootFromAnimController()
    {
        Constants.CAN_SHOOT = true;
        Invoke("Shoot", gunSelected.Pause);
    }	

    public void NowCanShoot()
    {
        Constants.CAN_SHOOT = true;
    }

    /// <summary>
    /// Called when a reload finishes: it allows firing, then refills the clip from the reserve and
    /// refreshes the label.
    /// </summary>
    public void CanShootAfterReload()
    {
        Constants.CAN_SHOOT = true;

        // The SniperStrong rifle is handled on its own: with rounds left, a reload only restores
        // the scope if the player had chosen it.
        if (gunSelected.Type == 4 && gunSelected.Name == "SniperStrong")			
        {
            if (gunSelected.BulletsNow > 0)
            {
                if (this.sniperClicked)
                {
                    if (!this.sniper.IsVisible)
                    {
                        sniper.IsVisible = true;
                        cross.IsVisible = false;
                        animController.cameraFPS.enabled = false;
                        Helpers.GetMainCameraGO().camera.fieldOfView = 20;
                    }
                }
            }
            else
            {
                // With an empty clip, a full clip is taken from the reserve when the reserve is
                // larger than a clip; otherwise all of the reserve moves into the clip.
                if (gunSelected.BulletsMax > gunSelected.BulletsInClip)
                {
                    gunSelected.BulletsNow = gunSelected.BulletsInClip;
                    gunSelected.BulletsMax = gunSelected.BulletsMax - gunSelected.BulletsInClip;
                }
                else
                {
                    gunSelected.BulletsNow = gunSelected.BulletsMax;
                    gunSelected.BulletsMax = 0;
                }
                this.sniperClicked = false;
                ShowBullets();
            }
        }
        else if (gunSelected.BulletsMax > 0)
        {
            // Tops the clip up from the pooled total: for example, clip 3, reserve 40, clip size
            // 30 gives 43, so 30 in the clip and 13 in reserve; clip 3 with reserve 10 gives 13 in
            // the clip and 0 in reserve.
            int bulletsOnRestack = gunSelected.BulletsNow + gunSelected.BulletsMax;

            if (bulletsOnRestack >= gunSelected.BulletsInClip)
            {
                gunSelected.BulletsNow = gunSelected.BulletsInClip;
                gunSelected.BulletsMax = bulletsOnRestack - gunSelected.BulletsInClip;
            }
            else
            {
                gunSelected.BulletsNow += gunSelected.BulletsMax;
                gunSelected.BulletsMax = 0;
            }
            ShowBullets();
        }
    }
	
    public void HideSniper()
    {
        IsSniperVisible();
    }

    /// <summary>
    /// Refreshes the label only when the named gun is the one currently selected.
    /// </summary>
    public void ShowBullets(string gunName)
    {
        if (gunSelected.Name == gunName)
        {
            lblItemName.Text = gunSelected.BulletsNow + "/" + gunSelected.BulletsMax;
        }
    }

    public void ShowBullets()
    {
        lblItemName.Text = gunSelected.BulletsNow + "/" + gunSelected.BulletsMax;
    }

    public bool IsSniperVisibleForSparkle()
    {
        return sniper.IsVisible;
    }

    /// <summary>
    /// Leaves the scope view if it is showing but does not clear sniperClicked, so a reload can
    /// restore it.
    /// </summary>
    private void IsSniperVisible()
    {
        if (sniper.IsVisible)
        {
            sniper.IsVisible = false;
            cross.IsVisible = true;
            animController.cameraFPS.enabled = true;
            Helpers.GetMainCameraGO().camera.fieldOfView = 65;
            camOptions.SniperSensitivity(false);
        }
    }

    /// <summary>
    /// Drops out of the scope and blocks firing until the animation controller finishes the reload
    /// and calls CanShootAfterReload.
    /// </summary>
    public void ReloadWeapon()
    {
        IsSniperVisible();
        Constants.CAN_SHOOT = false;
        animController.ReloadWeapon();
    }

    /// <summary>
    /// Releasing fire: for type 7 it stops the looping weapon sound, turns the spread toward
    /// shrinking and cancels any pending automatic Shoot.
    /// </summary>
    public void StopShoot()
    {
        if (gunSelected.Type == 7)
        {
            animController.StopWeaponAudioFromGM();
        }

        this.accDirection = true;
        CancelInvoke("Shoot");

        //for bombs.
        if (gunSelected.Type == 6)
        {
            // Type 6 fires on release through this second Shoot call.
            this.throwBomb = true;
            Shoot();
        }
    }

    /// <summary>
    /// Runs whenever a new weapon is assigned, leaving the scope and allowing a shot at once.
    /// </summary>
    public void ChangeWeapon()
    {
        IsSniperVisible();
        Constants.CAN_SHOOT = true;

        // Type 6 hides the crosshair, and all other types show it.
        if (gunSelected.Type == 6)
        {
            cross.IsVisible = false;
        }
        else
        {
            cross.IsVisible = true;
        }

        //sniping effect when scroller finished.        
        if (gunSelected.Type == 4)
        {
            this.btnSniper.IsVisible = true;
        }
        else
        {
            this.btnSniper.IsVisible = false;
        }

        //stop reload button.
        if (gunSelected.Type == 5 || gunSelected.Type == 6 || gunSelected.Type == 7 || (gunSelected.Type == 4 && gunSelected.Name == "SniperStrong") || gunSelected.Type == 10)
        {
            // The reload button is hidden for types 5, 6, 7 and 10 and for the SniperStrong rifle,
            // because it reloads itself in CanShootAfterReload.
            btnReload.IsVisible = false;
        }
        else
        {
            btnReload.IsVisible = true;
        }

        //play weapon sound.
        animController.ChangeWeapon(GunDefinition);
    }

    //give rewards.
    public void RewardKills()
    {
        // Adds the kill reward to the coins of the first Shop object found in the scene.
        Shop shop = (Shop)FindObjectOfType(typeof(Shop));
        shop.Coins += Constants.REWARD_FOR_KILLS;
        animController.RefreshWeaponSound();
    }

    public void RewardVictorious()
    {
		// Shows the congratulation style of Notification, because the text does not match the team
		// warning.
		Notification("You are the best player!");
        Shop shop = (Shop)FindObjectOfType(typeof(Shop));
        shop.Coins += Constants.REWARD_VICTORIOUS;
        animController.RefreshWeaponSound();
    }

    public void RewardVictoriousTeam()
    {
        Notification("You team is Victorious!");        
        Shop shop = (Shop)FindObjectOfType(typeof(Shop));
        shop.Coins += Constants.REWARD_VICTORIOUS_TEAM; //nagrada za team igrac.
        animController.RefreshWeaponSound();
    }

    /// <summary>
    /// Plays the flash tween assigned in the inspector.
    /// </summary>
    public void BombFlashbang()
    {
        flash.Play();
    }

    /// <summary>
    /// The options menu and the HUD replace each other; hiding the menu or the shop also hands
    /// control back through ReturnFromOptions.
    /// </summary>
    public void MenuOptionsShow()
    {
        this.pnlMenuOptions.Opacity = 1.0f;
        this.pnlMenuOptions.IsVisible = true;
        this.pnlHud.IsVisible = false;
    }

    public void MenuOptionsHide()
    {
        this.pnlMenuOptions.IsVisible = false;
        this.pnlHud.IsVisible = true;
        this.animController.ReturnFromOptions();
    }

    public void ShopHide()
    {
        this.pnlShop.IsVisible = false;
        this.pnlHud.IsVisible = true;
        this.animController.ReturnFromOptions();
    }    

    public void ShopShow()
    {
        this.pnlShop.IsVisible = true;
        this.pnlHud.IsVisible = false;
    }

    /// <summary>
    /// These shop methods switch between the shop's front page and its weapons, coins and extras
    /// pages, showing one page and hiding the other.
    /// </summary>
    public void ShopFromWeapons()
    {
        this.pnlShop.IsVisible = true;
        this.pnlWeapons.IsVisible = false;
    }

    public void ShopFromCoins()
    {
        this.pnlShop.IsVisible = true;
        this.pnlCoins.IsVisible = false;
    }

    public void ShopFromExtras()
    {
        this.pnlShop.IsVisible = true;
        this.pnlExtras.IsVisible = false;
    }

    public void WeaponsFromShop()
    {
        this.pnlShop.IsVisible = false;
        this.pnlWeapons.IsVisible = true;        
    }

    public void CoinsFromShop()
    {
        this.pnlShop.IsVisible = false;
        this.pnlCoins.IsVisible = true;
    }

    public void ExtrasFromShop()
    {
        this.pnlShop.IsVisible = false;
        this.pnlExtras.IsVisible = true;
    }

    //paneli za prikaz oruzja.
    public void ShowAK47()
    {
        // Each Show method makes its own weapon panel visible and hides the other ten, so only one
        // preview is shown at a time.
        this.AK47.IsVisible = true;
        this.AK47_spec.IsVisible = false;
        this.DesertEagleGold.IsVisible = false;
        this.Glock.IsVisible = false;
        this.GrenadeLauncher.IsVisible = false;
        this.HellFire.IsVisible = false;
        this.M16_spec.IsVisible = false;
        this.RocketLauncher.IsVisible = false;
        this.SniperStrong.IsVisible = false;
        this.SPAS.IsVisible = false;
        this.SwordDiamond.IsVisible = false;
    }

    public void ShowAK47_spec()
    {
        this.AK47.IsVisible = false;
        this.AK47_spec.IsVisible = true;
        this.DesertEagleGold.IsVisible = false;
        this.Glock.IsVisible = false;
        this.GrenadeLauncher.IsVisible = false;
        this.HellFire.IsVisible = false;
        this.M16_spec.IsVisible = false;
        this.RocketLauncher.IsVisible = false;
        this.SniperStrong.IsVisible = false;
        this.SPAS.IsVisible = false;
        this.SwordDiamond.IsVisible = false;
    }

    public void ShowDesertEagleGold()
    {
        this.AK47.IsVisible = false;
        this.AK47_spec.IsVisible = false;
        this.DesertEagleGold.IsVisible = true;
        this.Glock.IsVisible = false;
        this.GrenadeLauncher.IsVisible = false;
        this.HellFire.IsVisible = false;
        this.M16_spec.IsVisible = false;
        this.RocketLauncher.IsVisible = false;
        this.SniperStrong.IsVisible = false;
        this.SPAS.IsVisible = false;
        this.SwordDiamond.IsVisible = false;
    }

    public void ShowGlock()
    {
        this.AK47.IsVisible = false;
        this.AK47_spec.IsVisible = false;
        this.DesertEagleGold.IsVisible = false;
        this.Glock.IsVisible = true;
        this.GrenadeLauncher.IsVisible = false;
        this.HellFire.IsVisible = false;
        this.M16_spec.IsVisible = false;
        this.RocketLauncher.IsVisible = false;
        this.SniperStrong.IsVisible = false;
        this.SPAS.IsVisible = false;
        this.SwordDiamond.IsVisible = false;
    }

    public void ShowGrenadeLauncher()
    {
        this.AK47.IsVisible = false;
        this.AK47_spec.IsVisible = false;
        this.DesertEagleGold.IsVisible = false;
        this.Glock.IsVisible = false;
        this.GrenadeLauncher.IsVisible = true;
        this.HellFire.IsVisible = false;
        this.M16_spec.IsVisible = false;
        this.RocketLauncher.IsVisible = false;
        this.SniperStrong.IsVisible = false;
        this.SPAS.IsVisible = false;
        this.SwordDiamond.IsVisible = false;
    }

    public void ShowHellFire()
    {
        this.AK47.IsVisible = false;
        this.AK47_spec.IsVisible = false;
        this.DesertEagleGold.IsVisible = false;
        this.Glock.IsVisible = false;
        this.GrenadeLauncher.IsVisible = false;
        this.HellFire.IsVisible = true;
        this.M16_spec.IsVisible = false;
        this.RocketLauncher.IsVisible = false;
        this.SniperStrong.IsVisible = false;
        this.SPAS.IsVisible = false;
        this.SwordDiamond.IsVisible = false;
    }

    public void ShowM16_spec()
    {
        this.AK47.IsVisible = false;
        this.AK47_spec.IsVisible = false;
        this.DesertEagleGold.IsVisible = false;
        this.Glock.IsVisible = false;
        this.GrenadeLauncher.IsVisible = false;
        this.HellFire.IsVisible = false;
        this.M16_spec.IsVisible = true;
        this.RocketLauncher.IsVisible = false;
        this.SniperStrong.IsVisible = false;
        this.SPAS.IsVisible = false;
        this.SwordDiamond.IsVisible = false;
    }

    public void ShowRocketLauncher()
    {
        this.AK47.IsVisible = false;
        this.AK47_spec.IsVisible = false;
        this.DesertEagleGold.IsVisible = false;
        this.Glock.IsVisible = false;
        this.GrenadeLauncher.IsVisible = false;
        this.HellFire.IsVisible = false;
        this.M16_spec.IsVisible = false;
        this.RocketLauncher.IsVisible = true;
        this.SniperStrong.IsVisible = false;
        this.SPAS.IsVisible = false;
        this.SwordDiamond.IsVisible = false;
    }

    public void ShowSniperStrong()
    {
        this.AK47.IsVisible = false;
        this.AK47_spec.IsVisible = false;
        this.DesertEagleGold.IsVisible = false;
        this.Glock.IsVisible = false;
        this.GrenadeLauncher.IsVisible = false;
        this.HellFire.IsVisible = false;
        this.M16_spec.IsVisible = false;
        this.RocketLauncher.IsVisible = false;
        this.SniperStrong.IsVisible = true;
        this.SPAS.IsVisible = false;
        this.SwordDiamond.IsVisible = false;
    }

    public void ShowSPAS()
    {
        this.AK47.IsVisible = false;
        this.AK47_spec.IsVisible = false;
        this.DesertEagleGold.IsVisible = false;
        this.Glock.IsVisible = false;
        this.GrenadeLauncher.IsVisible = false;
        this.HellFire.IsVisible = false;
        this.M16_spec.IsVisible = false;
        this.RocketLauncher.IsVisible = false;
        this.SniperStrong.IsVisible = false;
        this.SPAS.IsVisible = true;
        this.SwordDiamond.IsVisible = false;
    }

    public void ShowSword()
    {
        this.AK47.IsVisible = false;
        this.AK47_spec.IsVisible = false;
        this.DesertEagleGold.IsVisible = false;
        this.Glock.IsVisible = false;
        this.GrenadeLauncher.IsVisible = false;
        this.HellFire.IsVisible = false;
        this.M16_spec.IsVisible = false;
        this.RocketLauncher.IsVisible = false;
        this.SniperStrong.IsVisible = false;
        this.SPAS.IsVisible = false;
        this.SwordDiamond.IsVisible = true;
    }
	
	///<Praljene skor por simpleGrid>
	IEnumerator SendScore()
    {
        // proverava da li je korisnik sa net tabom na grupi i/ili sa nick-om
        Dictionary<string, object> ht = new Dictionary<string, object>();
        // Sends the stored nickname and email, the whole minutes survived (min), the app id and
        // the device id as JSON in a URL query, then waits for the reply.
        ht.Add("nickname", PlayerPrefs.GetString("playerName"));
        ht.Add("email", PlayerPrefs.GetString("userEmail"));
        ht.Add("score", this.min);
        ht.Add("appid", APP_ID_PLACEHOLDER);
        ht.Add("UDID", SystemInfo.deviceUniqueIdentifier);

        // The JSON is URL-escaped before it is appended, so quotes and braces survive in the query
        // string.
        WWW www = new WWW("http://scores.example:11148/Service/UserService/SetScore?ht=" + WWW.EscapeURL(ht.dictionaryToJsonMiniJSON()));
		
        yield return www;		
		
        // The dictionary is only cleared after the request has completed.
        ht.Clear();
		
        // An empty reply yields an empty string and only a log line; nothing is retried.
        string response = this.GetStringForResponse(www.text);
        if (response == string.Empty)
        {
            Debug.Log("Nisam uspeo da posaljem skor");
        }
    }

    /// <summary>
    /// Returns the text of the first element named string in the XML reply, or the empty string
    /// unchanged when the reply is empty.
    /// </summary>
    private string GetStringForResponse(string text)
    {
        if (text != string.Empty)
        {
            XmlDocument xmlDoc = new XmlDocument();
            xmlDoc.XmlResolver = null;
            xmlDoc.LoadXml(text);
            return xmlDoc.GetElementsByTagName("string")[0].InnerText;
        }
        return text;
    }

	// metoda za slanje skora
	public void SendScoreNow()
	{
		// A score is sent only while the LoggedIn preference is set and at least one whole minute
		// has been counted.
		if (this.LoggedIn && this.min > 0)
		{
       		// posalji skor
        	StartCoroutine("SendScore");
		}		
	}
	///</Praljene skor por simpleGrid>
    
    private void CheckIfItIsPC()
    {
    } 
}
