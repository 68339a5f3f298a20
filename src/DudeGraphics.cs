/*
This class simply contains sprites for the driver.
*/

using UnityEngine;

public class DudeGraphics : MonoBehaviour{

	/// <summary>
	/// Dude reads heads up to 4, faces up to 4 and bodies up to 2.
	/// </summary>
	public Sprite[]	heads;		//Different head states depending on pain taken
	public Sprite[]	faces;		//Different face states depending on emotion
	public Sprite[]	bodies;		//Different body states depending on current boost

}
