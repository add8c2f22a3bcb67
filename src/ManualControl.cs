using UnityEngine;

public class ManualControl : MonoBehaviour
{
	public EasyJoystick Joystick;
	
	void Update()
	{	
		// Only Windows standalone builds feed keyboard axes. Other platforms keep the touch
		// joystick.
		if(Application.platform == RuntimePlatform.WindowsPlayer)
		{		
			if(Joystick != null)
			{
				// Set visible false if you want only manual joystick
				Joystick.visible = false;
				
				//Trigger the manual control of Easy Joystick with -1,1 on X & Y Axis
				Joystick.On_Manual(new Vector2(Input.GetAxis("Horizontal"), Input.GetAxis("Vertical")));
			}
		}
	}
}
