/*
 * A tile that spins once on start and flips when Click is called, with a RepeatTimer-second
 * cooldown that Update counts down; Number tiles toggle face and text colour, Button tiles flash
 * their label red.
 */
using UnityEngine;

public class EnvelopePuck : MonoBehaviour {

	public enum PuckType{
	
		Number,
		Button

	}

	public bool Flipped = false;
	public float RepeatTimer = 5.0f;
	public float ClickTimer = 0.0f;
	public PuckType Type = PuckType.Button;
	public int Number = 0;

	void Start () {

		iTween.RotateBy(gameObject, iTween.Hash("x", 1.0, "easeType", "easeInOutBack"));

	}

	/// <summary>
	/// Returns Type whether or not the cooldown let the click through.
	/// </summary>
	public PuckType Click(){
	
		if(ClickTimer <= 0){

			Flipped = !Flipped;

			TextMesh PuckText = gameObject.GetComponentInChildren<TextMesh>();

			switch(Type){

				case PuckType.Number:
				{

					if(Flipped){

						// Flipping is a half turn after 1 second; the text goes black at 0.8
						// seconds.
						iTween.RotateBy(gameObject, iTween.Hash("x", 0.5, "easeType", "easeInOutBack", "delay", 1.0));
						iTween.ColorTo(PuckText.gameObject, iTween.Hash("r", 0.0, "g", 0.0, "b", 0.0, "easeType", "easeInOutBack", "delay", 0.8));

					}

					else{

						iTween.RotateBy(gameObject, iTween.Hash("x", -0.5, "easeType", "easeInOutBack"));
						iTween.ColorTo(PuckText.gameObject, iTween.Hash("r", 1.0, "g", 1.0, "b", 1.0, "easeType", "easeInOutBack", "delay", 0.4));


					}
					
					break;

				}

				case PuckType.Button:
				{

					iTween.ColorTo(PuckText.gameObject, iTween.Hash("r", 1.0, "g", 0.0, "b", 0.0, "easeType", "easeInOutBack", "time", 0.5));
					iTween.ColorTo(PuckText.gameObject, iTween.Hash("r", 1.0, "g", 1.0, "b", 1.0, "easeType", "easeInOutBack", "delay", 1.0, "time", 0.5));

					// Undoes the toggle above, so a Button always ends a click unflipped.
					Flipped = false;

					break;

				}

			}

			ClickTimer = RepeatTimer;

		}

		return Type;

	}

	void Update () {

		if(ClickTimer > 0){

			ClickTimer -= Time.deltaTime;

		}

	}
}
