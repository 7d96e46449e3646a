/*
 * Holds static game state that other scripts read and write: score, the game-over and
 * level-complete flags, and planet and platform references. The scene instance copies its fields
 * into the statics in Awake and Start. Each frame it turns a negative score into game over and a
 * score above PointsToComplete into level completion.
 */
using UnityEngine;

public class Globals : MonoBehaviour {
	public static GameObject CurrentAnimalInFlying;
	public static bool canKick = false;
	public static Transform Planet;
	public static bool isPause = false;
	public static int LevelPoints = 0;
	public static bool isGameOver = false;
	public static bool isLeverComplete;
	public static int PointsToComplete;
	public static int badshotcount;
	
	public static bool platfMove;
	public static Transform left;
	public static Transform right;
	public static bool ShowCompleteScreen = false;
	public Transform Skala_l;
	public Transform Skala_r;
	
	public static bool AnimalinFLY = false;
	
	//Platforms control
	public int PTC = 100;
	//PlanetGravity Factor
	public static float PlanetGfactor = 100;
	public float PGF = 100;
	public bool Final;
	public Transform PlanetGO;
	// Analitic
	public static float MetFrec = 0.8f;
	public static Transform IP;
	public Transform IconPivot;
	void Awake(){
		IP = IconPivot;
	}
	
	// Use this for initialization
	void Start () {
		// Each level starts at 50 points, the value Shaka_update treats as its centre, and other
		// scripts add to or subtract from it.
		LevelPoints = 50;
		badshotcount = 0;
		left = Skala_l;
		right = Skala_r;
		platfMove = false;
		ShowCompleteScreen = false;
		// In Final scenes, Planet is left unchanged here.
		if(!Final){
		Planet = PlanetGO;
		}
		PlanetGfactor = PGF;
		isGameOver = false;
		isLeverComplete = false;
		PointsToComplete = 100;
	}
	
	// Update is called once per frame
	void Update () {
		if(LevelPoints < 0){
			isGameOver = true;
			LevelPoints = 0;
		}
		if(LevelPoints > PointsToComplete){
			isLeverComplete = true;
		}
	}
}
