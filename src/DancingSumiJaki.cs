/*
 * Makes the object wobble about its z axis at random intervals: Update counts RandomTime down,
 * then plays a three-step iTween rotation using the easing NextDance selects and rerolls both.
 */
using UnityEngine;

public class DancingSumiJaki : MonoBehaviour {

	public int MinimumDanceFrequency = 1;
	public int MaximumDanceFrequency = 5;
	private int NextDance;
	private float RandomTime;


	void Start () {

		// Int Random.Range excludes its upper bound, giving 1 to 12, one per switch case.
		NextDance = Random.Range(1, 13);
		RandomTime = Random.Range(MinimumDanceFrequency, MaximumDanceFrequency);

	}
	
	void Update () {

		if(RandomTime <= 0){

			string Easing = string.Empty;

			switch(NextDance){

				case 1:
				{

					Easing = "easeInOutQuad";

					break;

				}

				case 2:
				{

					Easing = "easeInOutCubic";

					break;

				}

				case 3:
				{

					Easing = "easeInOutQuart";

					break;

				}

				case 4:
				{

					Easing = "easeInOutQuint";

					break;

				}

				case 5:
				{

					Easing = "easeInOutCirc";

					break;

				}

				case 6:
				{

					Easing = "easeInOutSine";

					break;

				}

				case 7:
				{

					Easing = "easeInOutExpo";

					break;

				}

				case 8:
				{

					Easing = "spring";

					break;

				}

				case 9:
				{

					Easing = "linear";

					break;

				}

				case 10:
				{

					Easing = "easeInOutBounce";

					break;

				}

				case 11:
				{

					Easing = "easeInOutBack";

					break;

				}

				case 12:
				{

					Easing = "easeInOutElastic";

					break;

				}

			}

			// Rotations of +0.3, -0.6 and +0.3 at delays 0, 1 and 2 sum to zero, ending where it
			// began after 3 seconds.
			iTween.RotateBy(gameObject, iTween.Hash("z", 0.3, "easeType", Easing, "time", 1.0));
			iTween.RotateBy(gameObject, iTween.Hash("z", -0.6, "easeType", Easing, "time", 1.0, "delay", 1.0));
			iTween.RotateBy(gameObject, iTween.Hash("z", 0.3, "easeType", Easing, "time", 1.0, "delay", 2.0));

			// The added 4 outlasts that 3-second dance; defaults give 5 to 8 seconds.
			RandomTime = Random.Range(MinimumDanceFrequency, MaximumDanceFrequency) + 4;
			NextDance = Random.Range(1, 13);

		}

		else{

			RandomTime -= Time.deltaTime;

		}

	}
}
