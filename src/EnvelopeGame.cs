/*
 * Runs a grid of numbered tiles plus Button tiles that reset or switch rounds, and moves its own
 * object to zoom in on a tile. Update turns a tap or mouse press into a raycast hit on an
 * EnvelopePuck, acts by its Type, then calls its Click. SpawnPucks fills PuckContainer and
 * DestroyPucks empties it; the normal round is 5 by 6 tiles, the final round 1 by 5. TouchTimer
 * blocks input for TouchFrequency seconds after each hit.
 */
using UnityEngine;
using System.Collections.Generic;

public class EnvelopeGame : MonoBehaviour {

	public GameObject PuckPrefab;
	public GameObject PuckTextPrefab;
	public GameObject PuckContainer;
	public bool FinalRound = false;
	/// <summary>
	/// Home position of this object that the zoom returns to; set in Start.
	/// </summary>
	Vector3 BasePosition = Vector3.zero;
	float TouchFrequency = 1.0f;
	float TouchTimer;

	void SpawnPucks(int rows, int columns){

		int NextNumber = 1;

		for(int i = 0; i < rows; i++){

			for(int j = 0; j < columns; j++){

				// Centres the grid on the origin: with 6 columns x runs -2.5 to 2.5, with 5 rows y
				// runs 2 down to -2.
				Vector3 puckpos = new Vector3(-(0.5f * columns) + j + 0.5f , (0.5f * rows) - i - 0.5f, 0.0f);

				GameObject PuckObject = (GameObject) Instantiate(PuckPrefab, Vector3.zero, Quaternion.identity);
				EnvelopePuck ThePuck = PuckObject.GetComponent<EnvelopePuck>();
				ThePuck.Type = EnvelopePuck.PuckType.Number;
				
				// The puck is still at the origin, so parenting here leaves the text 0.1 below its
				// centre once the puck is moved.
				GameObject PuckTextObject = (GameObject) Instantiate(PuckTextPrefab, new Vector3(0.0f, -0.1f, 0.0f), Quaternion.identity);
				TextMesh PuckText = PuckTextObject.GetComponent<TextMesh>(); 
				PuckTextObject.transform.parent = PuckObject.transform;

				PuckObject.transform.parent = PuckContainer.transform;
				PuckObject.transform.position = puckpos;

				// Tiles are numbered from 1 in row-major order, top-left first.
				PuckText.text = (ThePuck.Number = NextNumber).ToString();

				NextNumber++;

			}

		}

	}

	void FadePucks(bool Visible){
	
		List<GameObject> PucksList = new List<GameObject>();

		for(int i = 0; i < PuckContainer.transform.childCount; i++){

			PucksList.Add(PuckContainer.transform.GetChild(i).gameObject);

		}

		EnvelopePuck thepuck = null;
		TextMesh thetext = null;

		foreach(GameObject thegameobject in PucksList){

			thepuck = thegameobject.GetComponent<EnvelopePuck>();
			thetext = thepuck.GetComponentInChildren<TextMesh>();

			if(Visible){

				iTween.ColorTo(thepuck.gameObject, iTween.Hash("r", 0.0, "g", 0.0, "b", 0.0, "easeType", "easeInOutBack"));
				iTween.ColorTo(thetext.gameObject, iTween.Hash("r", 0.0, "g", 0.0, "b", 0.0, "easeType", "easeInOutBack"));

			}

		}

	}

	void DestroyPucks(){
	
		List<GameObject> PucksList = new List<GameObject>();

		for(int i = 0; i < PuckContainer.transform.childCount; i++){

			PucksList.Add(PuckContainer.transform.GetChild(i).gameObject);

		}

		// Destroy is deferred, so detaching first empties the container at once, letting a
		// SpawnPucks call right after start from an empty parent.
		PuckContainer.transform.DetachChildren();

		foreach(GameObject thegameobject in PucksList){

			DestroyObject(thegameobject);

		}

	}

	void Start () {

		SpawnPucks(5, 6);
		BasePosition = transform.position;

	}
	
	void Update () {

		if(Input.GetButton("Quit")){
			
			Application.Quit();

		}

		if(TouchTimer <= 0){

			RaycastHit Hit;
			EnvelopePuck ThePuck = null;

			if(Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer){

				if(Input.touchCount > 0){

					// Of several ended touches, the last one that hits a tile wins.
					for(int i = 0; i < Input.touchCount; i++){

						Touch finger = Input.GetTouch(i);

							if(finger.phase == TouchPhase.Ended){

								Hit = new RaycastHit();

								if(Physics.Raycast(Camera.main.ScreenPointToRay(new Vector3(finger.position.x, finger.position.y, 0)), out Hit)){

									ThePuck = Hit.collider.gameObject.GetComponent<EnvelopePuck>();

								}

							}

					}

				}

			}

			else{

				if(Input.GetMouseButton(0)){

					Hit = new RaycastHit();

					if(Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out Hit)){
	
						ThePuck = Hit.collider.gameObject.GetComponent<EnvelopePuck>();

					}

				}

			}

			// A hit starts the lockout counted down in the else branch below.
			if(ThePuck != null){

				TouchTimer = TouchFrequency;

				// Flipped is read before Click toggles it, so the zoom goes with the tap that sets
				// Flipped.
				if(ThePuck.Type == EnvelopePuck.PuckType.Number){
					
					if(ThePuck.Flipped == false){

						// Zooms to 2 units in front of the tile, then returns after 2 seconds
						// to the base position.
						iTween.MoveTo(gameObject, iTween.Hash("x", ThePuck.transform.position.x, "y", ThePuck.transform.position.y, "z", ThePuck.transform.position.z - 2.0f, "easeType", "easeInOutExpo"));
						iTween.MoveTo(gameObject, iTween.Hash("x", BasePosition.x, "y", BasePosition.y, "z", BasePosition.z, "easeType", "easeInOutExpo", "delay", 2.0f));

					}

				}

				else{

					TextMesh ButtonText = ThePuck.GetComponentInChildren<TextMesh>();

						// The label picks the action: Reset rebuilds the current round's layout,
						// Round switches to the other layout and toggles FinalRound.
						switch(ButtonText.text){

							case "Reset":
							{
								
								if(FinalRound){

									DestroyPucks();
									SpawnPucks(1, 5);

								}

								else{

									DestroyPucks();
									SpawnPucks(5, 6);
								

								}

								break;

							}

							case "Round":
							{

								if(!FinalRound){

									DestroyPucks();
									SpawnPucks(1, 5);


								}

								else{

									DestroyPucks();
									SpawnPucks(5, 6);

								}

								FinalRound = !FinalRound;

								break;

							}

						}

				}

				ThePuck.Click();

			}

		}

		else if(TouchTimer > 0){

			TouchTimer -= Time.deltaTime;

		}

	}
}
