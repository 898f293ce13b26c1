/*
 * Controls the player bike during a race. Score is the distance to a target transform in whole
 * units of 1000, and trigger tags handle coins, boost, shield, health and traffic. Statics are
 * shared with other scripts: coinsGamePlay with the menu and CrushCheck with the pause UI. Running
 * out of power or hitting traffic schedules reviveFtn after 2.5 s. Every third revive ends the run
 * by loading AdScene, and the others switch to the ad parent and restart through PowerScript.
 * reStartFtn puts the engine, sparks and latch flags back for the next attempt.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using GoogleMobileAds.Api;
public class HarleyVRodDef : MonoBehaviour {
    /// <summary>
    /// coinsCount counts this run's pickups, while coinsGamePlay is the saved wallet that
    /// EnvoCheckScript also spends.
    /// </summary>
    public static float coinsCount = 0, coinsGamePlay, score, SaveAmount, bestScore;
    public GameObject shieldPar;
    public Transform cionAnim;
    public Text ScoreText, ScoreText1, CoinsText, CoinsText1;
    public GameObject FailedDia;
    public Text scoreText2;
    public Text coinsText2;
    public Text bestScoreText;
    public bool transCheck;
    public static float saveamountin;
    public static bool healthBoxCheck;
    public static bool TrafficHitCheck;
    public Transform rightIndicator, leftIndicator;
    public static float distance;
    public Transform target;
    public GameObject SideSparkRight, SideSparkLeft;
    public Transform enginSound;
    public GameObject FuelSound;
    public GameObject fueldia;
    public GameObject indicatorSound,otherdia;
    public GameObject levelFailedCrush;
    public static bool CrushCheck;
    /// <summary>
    /// reviveOnce and powerOnce are latches so a crash or power-out is handled only once until
    /// reStartFtn resets them.
    /// </summary>
    bool reviveOnce = true;
    bool powerOnce;
    public static bool adscounter;
    /// <summary>
    /// Because it is static, this counter keeps its value across scene loads, so the
    /// every-third-revive rule counts across restarts.
    /// </summary>
    public static int reviveCounter = 0;
    public GameObject gameParent, adParent;
    /// <summary>
    /// Statics keep their values across scene loads, so Awake clears the per-run flags here.
    /// </summary>
    void Awake()
    {
        powerOnce = true;
        reviveOnce = true;
        healthBoxCheck = false;
        TrafficHitCheck = false;
        otherdia.SetActive(true);
        CollisionFalseScript.shieldCheck = false;

    }
	// Use this for initialization
	void Start ()
	{
        adscounter = false;
        coinsCount = 0;
        score = 0;
        distance = 0;
        // The best score is stored as an int; a missing key gives 0.
        bestScore = PlayerPrefs.GetInt(GameControl.BEST_SCORE_KEY);
        ScoreText.text = distance.ToString();
        ScoreText1.text = distance.ToString();
       PowerScript.InputCheck1 = true;
       CrushCheck = false;
    }
	
	// Update is called once per frame
	void Update () {
        // The labels are written before distance is recomputed, so they show the previous frame's
        // value.
        ScoreText.text = distance.ToString();
        ScoreText1.text = distance.ToString();
        // For example, 2600 units from the target gives 2.6, which rounds to 3.
        distance = Vector3.Distance(transform.position, target.position) / 1000;
        distance = Mathf.Round(distance);
        // powerEndCheck is cleared and powerOnce latched so a power-out is handled once per
        // attempt.
        if (PowerScript.powerEndCheck && powerOnce)
        {
            enginSound.GetComponent<AudioSource>().enabled = false;
           SideSparkRight.GetComponent<AudioSource>().mute = true;
            SideSparkLeft.SetActive(false);
            TrafficHitCheck = false;
            PowerScript.powerEndCheck = false;
            FuelSound.SetActive(false);
            fueldia.SetActive(false);
           
            powerOnce = false;
            print("power check");
            Invoke("reviveFtn", 2.5f);
            
        }
        // A tilt or horizontal axis value beyond ±0.4 blinks the arrow on that side and keeps the
        // other arrow visible.
        if (Input.acceleration.x > 0.4f || Input.GetAxis("Horizontal") >= 0.4f)
        {
            rightIndicator.GetComponent<ArrowBlinking>().enabled = true;
            leftIndicator.GetComponent<ArrowBlinking>().enabled = false;
            leftIndicator.GetComponent<SpriteRenderer>().enabled = true;


        }
        else if (Input.acceleration.x < -0.4f || Input.GetAxis("Horizontal") <= -0.4f)
        {
            rightIndicator.GetComponent<ArrowBlinking>().enabled = false;
            leftIndicator.GetComponent<ArrowBlinking>().enabled = true;
            rightIndicator.GetComponent<SpriteRenderer>().enabled = true;

        }
        else
        {
            rightIndicator.GetComponent<ArrowBlinking>().enabled = false;
            leftIndicator.GetComponent<ArrowBlinking>().enabled = false;
            rightIndicator.GetComponent<SpriteRenderer>().enabled = true;
            leftIndicator.GetComponent<SpriteRenderer>().enabled = true;


        }

        CoinsText.text = coinsCount.ToString();
        CoinsText1.text = coinsCount.ToString();
        // A beaten best score is saved for the menu's Highscore.
        if (distance > bestScore)
        {
            bestScore = distance;
            // The cast loses nothing because distance has already been rounded.
            PlayerPrefs.SetInt(GameControl.BEST_SCORE_KEY, (int)bestScore);
            PlayerPrefs.Save();
        }
      
}
    void LevelFailedFunc()
    {
        print("inside level failed ftn");

       
        if (!adscounter)
        {
            adscounter = true;
        }
       
        FailedDia.SetActive(true);
        otherdia.SetActive(false);
        scoreText2.text = distance + "Km";
        coinsText2.text = coinsCount.ToString();
        bestScoreText.text = bestScore + "Km";
        AudioListener.volume = 0;
        // The timescale goes back to 1 before AdScene loads.
        Time.timeScale = 1;
        Application.LoadLevel("AdScene");
    }

    void OnTriggerEnter(Collider other)
    {
        // Each coin adds one to the run count, the wallet and saveamountin, saving each of them.
        if (other.gameObject.tag =="coin") {
            PlaySound.instance.laser_fire_sound();
            coinsCount++;
            PlayerPrefs.SetFloat("coinsCount", coinsCount);
            // The pickup's root object is destroyed after 2 s; in the meantime the coin is moved 5
            // units along its local z axis.
            Destroy(other.gameObject.transform.root.gameObject,2.0f);
            other.gameObject.transform.Translate(0f,0f,5f);
            coinsGamePlay++;
            PlayerPrefs.SetFloat("coinsGamePlay", coinsGamePlay);
            PlayerPrefs.Save();
            saveamountin++;
            PlayerPrefs.SetFloat("saveamountin", saveamountin);
            PlayerPrefs.Save();
        }
        if (other.gameObject.tag == "coinsregen")
        {
            CoinScript.coinsRegenCheck = true;
        }
        if (other.gameObject.tag == "booster")
        {

            PlaySound.instance.laser_impact_sound();
            Destroy(other.gameObject);
            // A drag of 0 removes the body's linear damping; BoostCancelFunc runs after 10 s of
            // scaled time.
            GetComponent<Rigidbody>().drag = 0;
            Invoke("BoostCancelFunc", 10);
        }
        if (other.gameObject.tag == "sheild")
        {
            PlaySound.instance.laser_impact_sound();
            Destroy(other.gameObject);
            CollisionFalseScript.shieldCheck = true;
            // The shield lasts 5 s of scaled time from the last one picked up.
            CancelInvoke("ShieldCencalFunc");
            Invoke("ShieldCencalFunc",5);
        }
        if (other.gameObject.tag == "heathbox")
        {
            PlaySound.instance.laser_impact_sound();
            healthBoxCheck = true;
            Destroy(other.gameObject);
        }
        // On a traffic hit, the engine and sparks stop and the crash overlay appears. CrushCheck
        // then blocks the Escape pause, and a revive is scheduled after 2.5 s.
        if (other.gameObject.tag == "Traffic") 
        {
            PlaySound.instance.play_whoosh_sound();
            enginSound.GetComponent<AudioSource>().enabled = false ;
            SideSparkRight.SetActive(false);
            SideSparkLeft.SetActive(false);
            PowerScript.powerEndCheck = false;
            fueldia.SetActive(false);
            levelFailedCrush.SetActive(true);
            CrushCheck = true;
            SideSparkRight.GetComponent<AudioSource>().mute = true;
            other.gameObject.SetActive(false);
            Invoke("reviveFtn", 2.5f);
        } 
        if (other.gameObject.tag == "BackBike")
        {
        }
    }
  
    void BoostCancelFunc()
    {
        shieldPar.SetActive(false);
        CollisionFalseScript.boostCheck = false;
        Time.timeScale = 1;
        
    }
    void ShieldCencalFunc ()
    {
        CollisionFalseScript.shieldCheck = false;
        shieldPar.SetActive(false);
        
    }
    public void coincCollectorFunc()
    {
        coinsGamePlay = coinsGamePlay + 1000;
        PlayerPrefs.SetFloat("coinsGamePlay", coinsGamePlay);
        PlayerPrefs.Save();
    }
    /// <summary>
    /// reviveOnce makes the first of several scheduled calls the only one that counts. For example,
    /// counter values 1 and 2 show the ad, and 3 ends the run.
    /// </summary>
    void reviveFtn()
    {
        if (reviveOnce)
        {
            reviveOnce = false;
            reviveCounter++;
            print(reviveCounter);
            if (reviveCounter % 3 == 0)
            {
                LevelFailedFunc();
            }
            else
            {
                showRewardedVideo();
            }
        }
    }
    void showRewardedVideo()
    {
        gameParent.SetActive(false);
        adParent.SetActive(true);
        PowerScript.instance.reStartFtn();
        
    }
    /// <summary>
    /// Clears both latches and CrushCheck, and zeroes the local rotation so the bike is upright
    /// again. The engine sound replays only when the background setting is 1.
    /// </summary>
    public void reStartFtn() {
        powerOnce = true;
        reviveOnce = true ;
       enginSound.GetComponent<AudioSource>().enabled = true;
        if (MyAudioSettings.background == 1)
        {
            enginSound.GetComponent<AudioSource>().Play();
        }
       SideSparkRight.SetActive(true);
       SideSparkLeft.SetActive(true);
        transform.localEulerAngles = Vector3.zero;
        levelFailedCrush.SetActive(false);
        CrushCheck = false;
        SideSparkRight.GetComponent<AudioSource>().mute = false;
        FuelSound.SetActive(false);
    }
}
