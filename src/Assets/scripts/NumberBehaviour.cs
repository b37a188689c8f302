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
		one = (tk2dSprite)((Component)(this.transform.FindChild("1"))).GetComponent(typeof(tk2dSprite));
		two = (tk2dSprite)((Component)(this.transform.FindChild("2"))).GetComponent(typeof(tk2dSprite));
		three = (tk2dSprite)((Component)(this.transform.FindChild("3"))).GetComponent(typeof(tk2dSprite));
		four = (tk2dSprite)((Component)(this.transform.FindChild("4"))).GetComponent(typeof(tk2dSprite));
		five = (tk2dSprite)((Component)(this.transform.FindChild("5"))).GetComponent(typeof(tk2dSprite));
		six = (tk2dSprite)((Component)(this.transform.FindChild("6"))).GetComponent(typeof(tk2dSprite));
		seven = (tk2dSprite)((Component)(this.transform.FindChild("7"))).GetComponent(typeof(tk2dSprite));
	}

	public virtual void setNumber (int n)
	{
		if(n == 1)
		{
			float oneAlpha = 0.300000011920929f;
			Color oneColor = one.color;
			float oneSet = (oneColor.a = oneAlpha);
			one.color = oneColor;
			float twoAlpha = 0.300000011920929f;
			Color twoColor = two.color;
			float twoSet = (twoColor.a = twoAlpha);
			two.color = twoColor;
			float threeAlpha = 1f;
			Color threeColor = three.color;
			float threeSet = (threeColor.a = threeAlpha);
			three.color = threeColor;
			float fourAlpha = 0.300000011920929f;
			Color fourColor = four.color;
			float fourSet = (fourColor.a = fourAlpha);
			four.color = fourColor;
			float fiveAlpha = 0.300000011920929f;
			Color fiveColor = five.color;
			float fiveSet = (fiveColor.a = fiveAlpha);
			five.color = fiveColor;
			float sixAlpha = 1f;
			Color sixColor = six.color;
			float sixSet = (sixColor.a = sixAlpha);
			six.color = sixColor;
			float sevenAlpha = 0.300000011920929f;
			Color sevenColor = seven.color;
			float sevenSet = (sevenColor.a = sevenAlpha);
			seven.color = sevenColor;
		}
		else if(n == 2)
		{
			float oneAlpha = 1f;
			Color oneColor = one.color;
			float oneSet = (oneColor.a = oneAlpha);
			one.color = oneColor;
			float twoAlpha = 0.300000011920929f;
			Color twoColor = two.color;
			float twoSet = (twoColor.a = twoAlpha);
			two.color = twoColor;
			float threeAlpha = 1f;
			Color threeColor = three.color;
			float threeSet = (threeColor.a = threeAlpha);
			three.color = threeColor;
			float fourAlpha = 1f;
			Color fourColor = four.color;
			float fourSet = (fourColor.a = fourAlpha);
			four.color = fourColor;
			float fiveAlpha = 1f;
			Color fiveColor = five.color;
			float fiveSet = (fiveColor.a = fiveAlpha);
			five.color = fiveColor;
			float sixAlpha = 0.300000011920929f;
			Color sixColor = six.color;
			float sixSet = (sixColor.a = sixAlpha);
			six.color = sixColor;
			float sevenAlpha = 1f;
			Color sevenColor = seven.color;
			float sevenSet = (sevenColor.a = sevenAlpha);
			seven.color = sevenColor;
		}
		else if(n == 3)
		{
			float oneAlpha = 1f;
			Color oneColor = one.color;
			float oneSet = (oneColor.a = oneAlpha);
			one.color = oneColor;
			float twoAlpha = 0.300000011920929f;
			Color twoColor = two.color;
			float twoSet = (twoColor.a = twoAlpha);
			two.color = twoColor;
			float threeAlpha = 1f;
			Color threeColor = three.color;
			float threeSet = (threeColor.a = threeAlpha);
			three.color = threeColor;
			float fourAlpha = 1f;
			Color fourColor = four.color;
			float fourSet = (fourColor.a = fourAlpha);
			four.color = fourColor;
			float fiveAlpha = 0.300000011920929f;
			Color fiveColor = five.color;
			float fiveSet = (fiveColor.a = fiveAlpha);
			five.color = fiveColor;
			float sixAlpha = 1f;
			Color sixColor = six.color;
			float sixSet = (sixColor.a = sixAlpha);
			six.color = sixColor;
			float sevenAlpha = 1f;
			Color sevenColor = seven.color;
			float sevenSet = (sevenColor.a = sevenAlpha);
			seven.color = sevenColor;
		}
		else if(n == 4)
		{
			float oneAlpha = 0.300000011920929f;
			Color oneColor = one.color;
			float oneSet = (oneColor.a = oneAlpha);
			one.color = oneColor;
			float twoAlpha = 1f;
			Color twoColor = two.color;
			float twoSet = (twoColor.a = twoAlpha);
			two.color = twoColor;
			float threeAlpha = 1f;
			Color threeColor = three.color;
			float threeSet = (threeColor.a = threeAlpha);
			three.color = threeColor;
			float fourAlpha = 1f;
			Color fourColor = four.color;
			float fourSet = (fourColor.a = fourAlpha);
			four.color = fourColor;
			float fiveAlpha = 0.300000011920929f;
			Color fiveColor = five.color;
			float fiveSet = (fiveColor.a = fiveAlpha);
			five.color = fiveColor;
			float sixAlpha = 1f;
			Color sixColor = six.color;
			float sixSet = (sixColor.a = sixAlpha);
			six.color = sixColor;
			float sevenAlpha = 0.300000011920929f;
			Color sevenColor = seven.color;
			float sevenSet = (sevenColor.a = sevenAlpha);
			seven.color = sevenColor;
		}
		else if(n == 5)
		{
			float oneAlpha = 1f;
			Color oneColor = one.color;
			float oneSet = (oneColor.a = oneAlpha);
			one.color = oneColor;
			float twoAlpha = 1f;
			Color twoColor = two.color;
			float twoSet = (twoColor.a = twoAlpha);
			two.color = twoColor;
			float threeAlpha = 0.300000011920929f;
			Color threeColor = three.color;
			float threeSet = (threeColor.a = threeAlpha);
			three.color = threeColor;
			float fourAlpha = 1f;
			Color fourColor = four.color;
			float fourSet = (fourColor.a = fourAlpha);
			four.color = fourColor;
			float fiveAlpha = 0.300000011920929f;
			Color fiveColor = five.color;
			float fiveSet = (fiveColor.a = fiveAlpha);
			five.color = fiveColor;
			float sixAlpha = 1f;
			Color sixColor = six.color;
			float sixSet = (sixColor.a = sixAlpha);
			six.color = sixColor;
			float sevenAlpha = 1f;
			Color sevenColor = seven.color;
			float sevenSet = (sevenColor.a = sevenAlpha);
			seven.color = sevenColor;
		}
		else if(n == 6)
		{
			float oneAlpha = 1f;
			Color oneColor = one.color;
			float oneSet = (oneColor.a = oneAlpha);
			one.color = oneColor;
			float twoAlpha = 1f;
			Color twoColor = two.color;
			float twoSet = (twoColor.a = twoAlpha);
			two.color = twoColor;
			float threeAlpha = 0.300000011920929f;
			Color threeColor = three.color;
			float threeSet = (threeColor.a = threeAlpha);
			three.color = threeColor;
			float fourAlpha = 1f;
			Color fourColor = four.color;
			float fourSet = (fourColor.a = fourAlpha);
			four.color = fourColor;
			float fiveAlpha = 1f;
			Color fiveColor = five.color;
			float fiveSet = (fiveColor.a = fiveAlpha);
			five.color = fiveColor;
			float sixAlpha = 1f;
			Color sixColor = six.color;
			float sixSet = (sixColor.a = sixAlpha);
			six.color = sixColor;
			float sevenAlpha = 1f;
			Color sevenColor = seven.color;
			float sevenSet = (sevenColor.a = sevenAlpha);
			seven.color = sevenColor;
		}
		else if(n == 7)
		{
			float oneAlpha = 1f;
			Color oneColor = one.color;
			float oneSet = (oneColor.a = oneAlpha);
			one.color = oneColor;
			float twoAlpha = 0.300000011920929f;
			Color twoColor = two.color;
			float twoSet = (twoColor.a = twoAlpha);
			two.color = twoColor;
			float threeAlpha = 1f;
			Color threeColor = three.color;
			float threeSet = (threeColor.a = threeAlpha);
			three.color = threeColor;
			float fourAlpha = 0.300000011920929f;
			Color fourColor = four.color;
			float fourSet = (fourColor.a = fourAlpha);
			four.color = fourColor;
			float fiveAlpha = 0.300000011920929f;
			Color fiveColor = five.color;
			float fiveSet = (fiveColor.a = fiveAlpha);
			five.color = fiveColor;
			float sixAlpha = 1f;
			Color sixColor = six.color;
			float sixSet = (sixColor.a = sixAlpha);
			six.color = sixColor;
			float sevenAlpha = 0.300000011920929f;
			Color sevenColor = seven.color;
			float sevenSet = (sevenColor.a = sevenAlpha);
			seven.color = sevenColor;
		}
		else if(n == 8)
		{
			float oneAlpha = 1f;
			Color oneColor = one.color;
			float oneSet = (oneColor.a = oneAlpha);
			one.color = oneColor;
			float twoAlpha = 1f;
			Color twoColor = two.color;
			float twoSet = (twoColor.a = twoAlpha);
			two.color = twoColor;
			float threeAlpha = 1f;
			Color threeColor = three.color;
			float threeSet = (threeColor.a = threeAlpha);
			three.color = threeColor;
			float fourAlpha = 1f;
			Color fourColor = four.color;
			float fourSet = (fourColor.a = fourAlpha);
			four.color = fourColor;
			float fiveAlpha = 1f;
			Color fiveColor = five.color;
			float fiveSet = (fiveColor.a = fiveAlpha);
			five.color = fiveColor;
			float sixAlpha = 1f;
			Color sixColor = six.color;
			float sixSet = (sixColor.a = sixAlpha);
			six.color = sixColor;
			float sevenAlpha = 1f;
			Color sevenColor = seven.color;
			float sevenSet = (sevenColor.a = sevenAlpha);
			seven.color = sevenColor;
		}
		else if(n == 9)
		{
			float oneAlpha = 1f;
			Color oneColor = one.color;
			float oneSet = (oneColor.a = oneAlpha);
			one.color = oneColor;
			float twoAlpha = 1f;
			Color twoColor = two.color;
			float twoSet = (twoColor.a = twoAlpha);
			two.color = twoColor;
			float threeAlpha = 1f;
			Color threeColor = three.color;
			float threeSet = (threeColor.a = threeAlpha);
			three.color = threeColor;
			float fourAlpha = 1f;
			Color fourColor = four.color;
			float fourSet = (fourColor.a = fourAlpha);
			four.color = fourColor;
			float fiveAlpha = 0.300000011920929f;
			Color fiveColor = five.color;
			float fiveSet = (fiveColor.a = fiveAlpha);
			five.color = fiveColor;
			float sixAlpha = 1f;
			Color sixColor = six.color;
			float sixSet = (sixColor.a = sixAlpha);
			six.color = sixColor;
			float sevenAlpha = 1f;
			Color sevenColor = seven.color;
			float sevenSet = (sevenColor.a = sevenAlpha);
			seven.color = sevenColor;
		}
		else if(n == 0)
		{
			float oneAlpha = 1f;
			Color oneColor = one.color;
			float oneSet = (oneColor.a = oneAlpha);
			one.color = oneColor;
			float twoAlpha = 1f;
			Color twoColor = two.color;
			float twoSet = (twoColor.a = twoAlpha);
			two.color = twoColor;
			float threeAlpha = 1f;
			Color threeColor = three.color;
			float threeSet = (threeColor.a = threeAlpha);
			three.color = threeColor;
			float fourAlpha = 0.300000011920929f;
			Color fourColor = four.color;
			float fourSet = (fourColor.a = fourAlpha);
			four.color = fourColor;
			float fiveAlpha = 1f;
			Color fiveColor = five.color;
			float fiveSet = (fiveColor.a = fiveAlpha);
			five.color = fiveColor;
			float sixAlpha = 1f;
			Color sixColor = six.color;
			float sixSet = (sixColor.a = sixAlpha);
			six.color = sixColor;
			float sevenAlpha = 1f;
			Color sevenColor = seven.color;
			float sevenSet = (sevenColor.a = sevenAlpha);
			seven.color = sevenColor;
		}
	}
}
