/*
 * Shows a digit from 0 to 9 by setting the alpha of seven child sprites named "1" to "7", where 1
 * lights a sprite and 0.3 dims it. Start caches the children, so setNumber works only after Start
 * has run. Each branch changes alpha only and keeps every sprite's RGB. A value outside 0 to 9
 * matches no branch and leaves every sprite as it was.
 */
using System;
using UnityEngine;
 
[Serializable]
public class NumberBehaviour : MonoBehaviour
{
	public tk2dSprite one ;

	public tk2dSprite two ;

	public tk2dSprite three ;

	public tk2dSprite four ;

	public tk2dSprite five ;

	public tk2dSprite six ;

	public tk2dSprite seven ;

	public void Start ()
	{
		// Each child from "1" to "7" must exist and carry a tk2dSprite, or the later alpha writes
		// in setNumber have nothing to act on.
		one = (tk2dSprite)this.transform.FindChild("1").GetComponent(typeof(tk2dSprite));
		two = (tk2dSprite)this.transform.FindChild("2").GetComponent(typeof(tk2dSprite));
		three = (tk2dSprite)this.transform.FindChild("3").GetComponent(typeof(tk2dSprite));
		four = (tk2dSprite)this.transform.FindChild("4").GetComponent(typeof(tk2dSprite));
		five = (tk2dSprite)this.transform.FindChild("5").GetComponent(typeof(tk2dSprite));
		six = (tk2dSprite)this.transform.FindChild("6").GetComponent(typeof(tk2dSprite));
		seven = (tk2dSprite)this.transform.FindChild("7").GetComponent(typeof(tk2dSprite));
	}

	/// <summary>
	/// Every branch sets all seven sprites, so no lit or dimmed state from the previous digit
	/// carries over.
	/// </summary>
	public virtual void setNumber (int n)
	{
		// For 1, only sprites "3" and "6" stay at full alpha, and the other five are dimmed to
		// 0.3.
		if(n == 1)
		{
			// Each colour is read, changed in alpha and written back, because Color is a struct
			// returned by a property and its field can't be assigned through the property.
			Color oneColor = one.color;
			oneColor.a = 0.3f;
			one.color = oneColor;
			Color twoColor = two.color;
			twoColor.a = 0.3f;
			two.color = twoColor;
			Color threeColor = three.color;
			threeColor.a = 1f;
			three.color = threeColor;
			Color fourColor = four.color;
			fourColor.a = 0.3f;
			four.color = fourColor;
			Color fiveColor = five.color;
			fiveColor.a = 0.3f;
			five.color = fiveColor;
			Color sixColor = six.color;
			sixColor.a = 1f;
			six.color = sixColor;
			Color sevenColor = seven.color;
			sevenColor.a = 0.3f;
			seven.color = sevenColor;
		}
		else if(n == 2)
		{
			// For 2, sprites "2" and "6" are dimmed and the other five are lit.
			Color oneColor = one.color;
			oneColor.a = 1f;
			one.color = oneColor;
			Color twoColor = two.color;
			twoColor.a = 0.3f;
			two.color = twoColor;
			Color threeColor = three.color;
			threeColor.a = 1f;
			three.color = threeColor;
			Color fourColor = four.color;
			fourColor.a = 1f;
			four.color = fourColor;
			Color fiveColor = five.color;
			fiveColor.a = 1f;
			five.color = fiveColor;
			Color sixColor = six.color;
			sixColor.a = 0.3f;
			six.color = sixColor;
			Color sevenColor = seven.color;
			sevenColor.a = 1f;
			seven.color = sevenColor;
		}
		else if(n == 3)
		{
			// For 3, sprites "2" and "5" are dimmed and the rest are lit.
			Color oneColor = one.color;
			oneColor.a = 1f;
			one.color = oneColor;
			Color twoColor = two.color;
			twoColor.a = 0.3f;
			two.color = twoColor;
			Color threeColor = three.color;
			threeColor.a = 1f;
			three.color = threeColor;
			Color fourColor = four.color;
			fourColor.a = 1f;
			four.color = fourColor;
			Color fiveColor = five.color;
			fiveColor.a = 0.3f;
			five.color = fiveColor;
			Color sixColor = six.color;
			sixColor.a = 1f;
			six.color = sixColor;
			Color sevenColor = seven.color;
			sevenColor.a = 1f;
			seven.color = sevenColor;
		}
		else if(n == 4)
		{
			// For 4, sprites "2", "3", "4" and "6" are lit, and "1", "5" and "7" are dimmed.
			Color oneColor = one.color;
			oneColor.a = 0.3f;
			one.color = oneColor;
			Color twoColor = two.color;
			twoColor.a = 1f;
			two.color = twoColor;
			Color threeColor = three.color;
			threeColor.a = 1f;
			three.color = threeColor;
			Color fourColor = four.color;
			fourColor.a = 1f;
			four.color = fourColor;
			Color fiveColor = five.color;
			fiveColor.a = 0.3f;
			five.color = fiveColor;
			Color sixColor = six.color;
			sixColor.a = 1f;
			six.color = sixColor;
			Color sevenColor = seven.color;
			sevenColor.a = 0.3f;
			seven.color = sevenColor;
		}
		else if(n == 5)
		{
			// For 5, sprites "3" and "5" are dimmed and the rest are lit.
			Color oneColor = one.color;
			oneColor.a = 1f;
			one.color = oneColor;
			Color twoColor = two.color;
			twoColor.a = 1f;
			two.color = twoColor;
			Color threeColor = three.color;
			threeColor.a = 0.3f;
			three.color = threeColor;
			Color fourColor = four.color;
			fourColor.a = 1f;
			four.color = fourColor;
			Color fiveColor = five.color;
			fiveColor.a = 0.3f;
			five.color = fiveColor;
			Color sixColor = six.color;
			sixColor.a = 1f;
			six.color = sixColor;
			Color sevenColor = seven.color;
			sevenColor.a = 1f;
			seven.color = sevenColor;
		}
		else if(n == 6)
		{
			// For 6, only sprite "3" is dimmed.
			Color oneColor = one.color;
			oneColor.a = 1f;
			one.color = oneColor;
			Color twoColor = two.color;
			twoColor.a = 1f;
			two.color = twoColor;
			Color threeColor = three.color;
			threeColor.a = 0.3f;
			three.color = threeColor;
			Color fourColor = four.color;
			fourColor.a = 1f;
			four.color = fourColor;
			Color fiveColor = five.color;
			fiveColor.a = 1f;
			five.color = fiveColor;
			Color sixColor = six.color;
			sixColor.a = 1f;
			six.color = sixColor;
			Color sevenColor = seven.color;
			sevenColor.a = 1f;
			seven.color = sevenColor;
		}
		else if(n == 7)
		{
			// For 7, sprites "1", "3" and "6" are lit and the other four are dimmed.
			Color oneColor = one.color;
			oneColor.a = 1f;
			one.color = oneColor;
			Color twoColor = two.color;
			twoColor.a = 0.3f;
			two.color = twoColor;
			Color threeColor = three.color;
			threeColor.a = 1f;
			three.color = threeColor;
			Color fourColor = four.color;
			fourColor.a = 0.3f;
			four.color = fourColor;
			Color fiveColor = five.color;
			fiveColor.a = 0.3f;
			five.color = fiveColor;
			Color sixColor = six.color;
			sixColor.a = 1f;
			six.color = sixColor;
			Color sevenColor = seven.color;
			sevenColor.a = 0.3f;
			seven.color = sevenColor;
		}
		else if(n == 8)
		{
			// For 8, all seven sprites are at full alpha.
			Color oneColor = one.color;
			oneColor.a = 1f;
			one.color = oneColor;
			Color twoColor = two.color;
			twoColor.a = 1f;
			two.color = twoColor;
			Color threeColor = three.color;
			threeColor.a = 1f;
			three.color = threeColor;
			Color fourColor = four.color;
			fourColor.a = 1f;
			four.color = fourColor;
			Color fiveColor = five.color;
			fiveColor.a = 1f;
			five.color = fiveColor;
			Color sixColor = six.color;
			sixColor.a = 1f;
			six.color = sixColor;
			Color sevenColor = seven.color;
			sevenColor.a = 1f;
			seven.color = sevenColor;
		}
		else if(n == 9)
		{
			// For 9, only sprite "5" is dimmed.
			Color oneColor = one.color;
			oneColor.a = 1f;
			one.color = oneColor;
			Color twoColor = two.color;
			twoColor.a = 1f;
			two.color = twoColor;
			Color threeColor = three.color;
			threeColor.a = 1f;
			three.color = threeColor;
			Color fourColor = four.color;
			fourColor.a = 1f;
			four.color = fourColor;
			Color fiveColor = five.color;
			fiveColor.a = 0.3f;
			five.color = fiveColor;
			Color sixColor = six.color;
			sixColor.a = 1f;
			six.color = sixColor;
			Color sevenColor = seven.color;
			sevenColor.a = 1f;
			seven.color = sevenColor;
		}
		else if(n == 0)
		{
			// For 0, only sprite "4" is dimmed, and this case is tested last, after 1 to 9.
			Color oneColor = one.color;
			oneColor.a = 1f;
			one.color = oneColor;
			Color twoColor = two.color;
			twoColor.a = 1f;
			two.color = twoColor;
			Color threeColor = three.color;
			threeColor.a = 1f;
			three.color = threeColor;
			Color fourColor = four.color;
			fourColor.a = 0.3f;
			four.color = fourColor;
			Color fiveColor = five.color;
			fiveColor.a = 1f;
			five.color = fiveColor;
			Color sixColor = six.color;
			sixColor.a = 1f;
			six.color = sixColor;
			Color sevenColor = seven.color;
			sevenColor.a = 1f;
			seven.color = sevenColor;
		}
	}
}
