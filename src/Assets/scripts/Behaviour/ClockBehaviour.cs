using UnityEngine;

/// <summary>
/// Shows the remaining part of a 60-second run as four digits: tens, units, tenths and hundredths.
/// </summary>
[System.Serializable]
/// Class that controls the clock behaviour, it's fairly simple.
public class ClockBehaviour : MonoBehaviour {
		
		/// Sets a global reference to the scene controller script
		public HeightManage height;
	
		/// Sets a global reference to all four numbers of this clock, each will change itself accordingly
		public NumberBehaviour number1;
		public NumberBehaviour number2;
		public NumberBehaviour number3;
		public NumberBehaviour number4;
	
		/// Called at the first frame of the game, captures all numbers (predefined as only four).
		void Start ()
		{
				///Captures the scene manager's script
				height = (HeightManage)GameObject.Find ("Scene").GetComponent (typeof(HeightManage));
			
				/// Get the rich numbers, bsically an int of the number on screen
				number1 = (NumberBehaviour)transform.FindChild ("Number 1").GetComponent (typeof(NumberBehaviour));	
				// The child names must match exactly. A renamed child makes the GetComponent call
				// fail here.
				number2 = (NumberBehaviour)transform.FindChild ("Number 2").GetComponent (typeof(NumberBehaviour));	
				number3 = (NumberBehaviour)transform.FindChild ("Number 3").GetComponent (typeof(NumberBehaviour));	
				number4 = (NumberBehaviour)transform.FindChild ("Number 4").GetComponent (typeof(NumberBehaviour));	
		}
	
		/// Every frame the digits of the clock are recalculated from the remaining time.
		void Update ()
		{
				/// the global value that's being subtracted from 60 as the scenes is played, checks for it in the scene scrip.
				float totalTime = 60 - this.height.run_time;
				// This is the whole seconds left. Subtracting it from totalTime leaves only the
				// fraction that the two decimal digits are read from.
				int intTime = (int)totalTime;
	
				/// First number on the clock		
				int tens = Mathf.FloorToInt (totalTime / 10);
	
				/// Removes the number just checked from the stream, leaving the next number intact		
				int units = Mathf.FloorToInt (totalTime - tens * 10);			
		
				/// Removes all useless decimal values to get the tenths value (1/10)	
				int tenths = Mathf.FloorToInt ((totalTime - intTime) * 10);
			
				/// Removes all useless decimal values to get the hundredths value (1/100)		
				int hundredths = Mathf.FloorToInt ((totalTime - intTime) * 100 - tenths * 10);	
    
				/// Sets them into their objects.
				number1.setNumber (tens);
				number2.setNumber (units);
				number3.setNumber (tenths);
				number4.setNumber (hundredths);
		}
	
		/// Empty entry point of the script.
		void Main ()
		{
		}
}
