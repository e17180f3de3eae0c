/*
 * Makes the scene's halo strength pulse by looping an iTween value back and forth between 4.2 and
 * 4.6 and passing each value to ChangeHalo.
 */
using UnityEngine;

public class Sun : MonoBehaviour
{
		void Start ()
		{

		iTween.ValueTo(gameObject, iTween.Hash("speed", 10f,"from", 4.2f, "to",4.6f,"onupdate", "ChangeHalo", "easetype", "linear", "looptype", "pingPong"));
		}
		
		// Update is called once per frame
		void Update ()
		{
		
		}

		void ChangeHalo(float val){
			RenderSettings.haloStrength = val;
		}
}
