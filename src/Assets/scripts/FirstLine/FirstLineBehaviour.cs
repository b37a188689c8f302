/*
 * Lays out seven highlight sprites over four lanes and lights them when cells in the spawner's
 * matrix share a type. Start finds the sprites by name, places them from Coords values, and
 * collapses each to zero height or width. Highlight compares row 2 and then each lane, and calls
 * Activate with a bar number from 1 to 7 and the matching type. Activate turns on that sprite's
 * HighlightsBehaviour and switches off the smaller sprites it covers. DeactivateRelated clears
 * highlights by lane, and DisableAll clears them all. Every method relies on the sprite fields
 * that Start fills.
 */
using System;
using UnityEngine;


[Serializable]
public class FirstLineBehaviour : MonoBehaviour
{
	/// <summary>
	/// Highlight reads matrix with the first index 0-3 as the lane whose column sprite sits at the
	/// same position, and the second index 0-2 as the row.
	/// </summary>
	RobotSpawner Spawner;
	/// <summary>
	/// By the x centres in Start and the sets in DeactivateRelated, firstQuad covers lanes 0-3,
	/// firstTri lanes 0-2, secTri lanes 1-3, and each Col sprite one lane.
	/// </summary>
	tk2dSprite firstTri;
	tk2dSprite secTri;
	tk2dSprite firstQuad;
	tk2dSprite firstCol;
	tk2dSprite secCol;
	tk2dSprite thirdCol;
	tk2dSprite fourthCol;
	
	bool activating, deactivating;

	float activateTimer, activateCount;
	
	float deactivateTimer;

	bool shining;
	
	float shineTimer, flashTime;
	
	bool flashOn = true; 
	
	HeightManage heightManager;
		
	/// <summary>
	/// Each lookup is by scene object name, so every named object, including RiseScene and Scene,
	/// must exist or Start throws.
	/// </summary>
	public virtual void Start()
	{
		Spawner = (RobotSpawner)GameObject.Find("RiseScene").GetComponent(typeof(RobotSpawner));
		
		heightManager = (HeightManage)GameObject.Find("Scene").GetComponent(typeof(HeightManage));
		
		firstQuad = (tk2dSprite)GameObject.Find("FirstQuad").GetComponent(typeof(tk2dSprite));
		
		// transform.position hands back a copy, so each axis is changed on a local Vector3 and
		// then written back.
		Vector3 pos = firstQuad.transform.position;
		pos.x = Coords.getMiddle();
		firstQuad.transform.position = pos;
		
		pos = firstQuad.transform.position;
		// The horizontal bars sit 2.6 lane heights up, just above the 2.5 used for the arrows;
		// with lane height 1 and both offsets 0, y = 2.6.
		pos.y = Coords.offsetY() + 2.6f * Coords.getLaneHeight() + Coords.getLaneOffset();
		firstQuad.transform.position = pos;
		// A zero y scale leaves the quad flat at first, and the two tris below start the same way.
		Vector3 scale = firstQuad.scale;
		scale.y = 0;
		firstQuad.scale = scale;
		
 		((HighlightsBehaviour)firstQuad.GetComponent( typeof( HighlightsBehaviour ) )).isquad = true;
		
		firstTri = (tk2dSprite)GameObject.Find("FirstTri").GetComponent(typeof(tk2dSprite));
		
		pos = firstTri.transform.position;
		// 1.5 lane widths from the left edge is the centre of lanes 0 to 2; secTri uses 2.5, the
		// centre of lanes 1 to 3.
		pos.x = Coords.getEdgeLeft() + 1.5f * Coords.getLaneWidth();
		firstTri.transform.position = pos;
		
		pos = firstTri.transform.position;
		pos.y = Coords.offsetY() + 2.6f * Coords.getLaneHeight() + Coords.getLaneOffset();
		firstTri.transform.position = pos;
		scale = firstTri.scale;
		scale.y = 0;
		firstTri.scale = scale;
		
		secTri = (tk2dSprite)GameObject.Find("SecTri").GetComponent(typeof(tk2dSprite));
		
		pos = secTri.transform.position;
		pos.x = Coords.getEdgeLeft() + 2.5f * Coords.getLaneWidth();
		secTri.transform.position = pos;
		
		pos = secTri.transform.position;
		pos.y = Coords.offsetY() + 2.6f * Coords.getLaneHeight() + Coords.getLaneOffset();
		secTri.transform.position = pos;
		scale = secTri.scale;
		scale.y = 0;
		secTri.scale = scale;
		
		firstCol = (tk2dSprite)GameObject.Find("FirstCol").GetComponent(typeof(tk2dSprite));
		
		// The columns sit at lane centres 0.5, 1.5, 2.5 and 3.5 lane widths from the left edge and
		// 1.5 lane heights up. They start with zero x scale.
		pos = firstCol.transform.position;
		pos.x = Coords.getEdgeLeft() + 0.5f * Coords.getLaneWidth();
		firstCol.transform.position = pos;
		
		pos = firstCol.transform.position;
		pos.y = Coords.offsetY() + 1.5f * Coords.getLaneHeight() + Coords.getLaneOffset();
		firstCol.transform.position = pos;
		scale = firstCol.scale;
		scale.x = 0;
		firstCol.scale = scale;
		
		secCol = (tk2dSprite)GameObject.Find("SecCol").GetComponent(typeof(tk2dSprite));
		
		pos = secCol.transform.position;
		pos.x = Coords.getEdgeLeft() + 1.5f * Coords.getLaneWidth();
		secCol.transform.position = pos;
		
		pos = secCol.transform.position;
		pos.y = Coords.offsetY() + 1.5f * Coords.getLaneHeight() + Coords.getLaneOffset();
		secCol.transform.position = pos;
		scale = secCol.scale;
		scale.x = 0;
		secCol.scale = scale;
		
		thirdCol = (tk2dSprite)GameObject.Find("ThirdCol").GetComponent(typeof(tk2dSprite));
		
		pos = thirdCol.transform.position;
		pos.x = Coords.getEdgeLeft() + 2.5f * Coords.getLaneWidth();
		thirdCol.transform.position = pos;
		
		pos = thirdCol.transform.position;
		pos.y = Coords.offsetY() + 1.5f * Coords.getLaneHeight() + Coords.getLaneOffset();
		thirdCol.transform.position = pos;
		scale = thirdCol.scale;
		scale.x = 0;
		thirdCol.scale = scale;
		
		fourthCol = (tk2dSprite)GameObject.Find("FourthCol").GetComponent(typeof(tk2dSprite));
		
		pos = fourthCol.transform.position;
		pos.x = Coords.getEdgeLeft() + 3.5f * Coords.getLaneWidth();
		fourthCol.transform.position = pos;
		
		pos = fourthCol.transform.position;
		pos.y = Coords.offsetY() + 1.5f * Coords.getLaneHeight() + Coords.getLaneOffset();
		fourthCol.transform.position = pos;
		scale = fourthCol.scale;
		scale.x = 0;
		fourthCol.scale = scale;
	}
	
	public virtual void FixedUpdate()
	{
	}
		
	/// <summary>
	/// Bar 1 is firstQuad, 2 and 3 are the tris, and 4 to 7 are the columns for lanes 0 to 3. Bars
	/// pass 1 and columns pass 2 as the first argument to HighlightsBehaviour.Activate, and any
	/// other bar value does nothing.
	/// </summary>
	public virtual void Activate(int bar, int type)
	{
		// Lighting a bar first turns off the sprites under it. Bar 1 clears both tris and all
		// columns, bar 2 clears the columns of lanes 0-2, and bar 3 clears those of lanes 1-3.
		// Lighting a column clears nothing.
		if(bar == 1)
		{
			((HighlightsBehaviour)firstTri.GetComponent( typeof( HighlightsBehaviour ) )).Deactivate();
			((HighlightsBehaviour)secTri.GetComponent( typeof( HighlightsBehaviour ) )).Deactivate();
			((HighlightsBehaviour)firstCol.GetComponent( typeof( HighlightsBehaviour ) )).Deactivate();
			((HighlightsBehaviour)secCol.GetComponent( typeof( HighlightsBehaviour ) )).Deactivate();
			((HighlightsBehaviour)thirdCol.GetComponent( typeof( HighlightsBehaviour ) )).Deactivate();
			((HighlightsBehaviour)fourthCol.GetComponent( typeof( HighlightsBehaviour ) )).Deactivate();
			
			((HighlightsBehaviour)firstQuad.GetComponent( typeof( HighlightsBehaviour ) )).Activate(1, type);
		}
		else
		if(bar == 2)
		{
			((HighlightsBehaviour)firstTri.GetComponent( typeof( HighlightsBehaviour ) )).Activate(1, type);
			((HighlightsBehaviour)firstCol.GetComponent( typeof( HighlightsBehaviour ) )).Deactivate();
			((HighlightsBehaviour)secCol.GetComponent( typeof( HighlightsBehaviour ) )).Deactivate();
			((HighlightsBehaviour)thirdCol.GetComponent( typeof( HighlightsBehaviour ) )).Deactivate();
		}
		else
		if(bar == 3)
		{
			((HighlightsBehaviour)secTri.GetComponent( typeof( HighlightsBehaviour ) )).Activate(1, type);
			((HighlightsBehaviour)secCol.GetComponent( typeof( HighlightsBehaviour ) )).Deactivate();
			((HighlightsBehaviour)thirdCol.GetComponent( typeof( HighlightsBehaviour ) )).Deactivate();
			((HighlightsBehaviour)fourthCol.GetComponent( typeof( HighlightsBehaviour ) )).Deactivate();
		}
		else
		if(bar == 4)
			((HighlightsBehaviour)firstCol.GetComponent( typeof( HighlightsBehaviour ) )).Activate(2, type);
		else
		if(bar == 5)
			((HighlightsBehaviour)secCol.GetComponent( typeof( HighlightsBehaviour ) )).Activate(2, type);
		else
		if(bar == 6)
			((HighlightsBehaviour)thirdCol.GetComponent( typeof( HighlightsBehaviour ) )).Activate(2, type);
		else
		if(bar == 7)
			((HighlightsBehaviour)fourthCol.GetComponent( typeof( HighlightsBehaviour ) )).Activate(2, type);
	}
	
	/// <summary>
	/// Turns off every highlight that covers lane pos (0-3): firstQuad always, firstTri for lanes
	/// 0-2, secTri for lanes 1-3, and that lane's column. For pos 1 that is firstQuad, both tris
	/// and secCol, and any other value does nothing.
	/// </summary>
	public virtual void DeactivateRelated(int pos)
	{
		if(pos == 0)
		{
			((HighlightsBehaviour)firstQuad.GetComponent( typeof( HighlightsBehaviour ) )).Deactivate();
			((HighlightsBehaviour)firstTri.GetComponent( typeof( HighlightsBehaviour ) )).Deactivate();
			((HighlightsBehaviour)firstCol.GetComponent( typeof( HighlightsBehaviour ) )).Deactivate();
		}
		else
		if(pos == 1)
		{
			((HighlightsBehaviour)firstQuad.GetComponent( typeof( HighlightsBehaviour ) )).Deactivate();
			((HighlightsBehaviour)firstTri.GetComponent( typeof( HighlightsBehaviour ) )).Deactivate();
			((HighlightsBehaviour)secTri.GetComponent( typeof( HighlightsBehaviour ) )).Deactivate();
			((HighlightsBehaviour)secCol.GetComponent( typeof( HighlightsBehaviour ) )).Deactivate();
		}
		else
		if(pos == 2)
		{
			((HighlightsBehaviour)firstQuad.GetComponent( typeof( HighlightsBehaviour ) )).Deactivate();
			((HighlightsBehaviour)firstTri.GetComponent( typeof( HighlightsBehaviour ) )).Deactivate();
			((HighlightsBehaviour)secTri.GetComponent( typeof( HighlightsBehaviour ) )).Deactivate();
			((HighlightsBehaviour)thirdCol.GetComponent( typeof( HighlightsBehaviour ) )).Deactivate();
		}
		else
		if(pos == 3)
		{
			((HighlightsBehaviour)firstQuad.GetComponent( typeof( HighlightsBehaviour ) )).Deactivate();
			((HighlightsBehaviour)secTri.GetComponent( typeof( HighlightsBehaviour ) )).Deactivate();
			((HighlightsBehaviour)fourthCol.GetComponent( typeof( HighlightsBehaviour ) )).Deactivate();
		}
	}
	
	/// <summary>
	/// Types are compared with ==, and every cell read must carry a RobotBehaviour, because each
	/// GetComponent result is dereferenced without a check. Highlights already lit are not cleared
	/// first.
	/// </summary>
	public virtual void Highlight()
	{
		// When all four row-2 cells match, the full bar lights and no lane check runs, since bar 1
		// already clears every tri and column.
		if(((RobotBehaviour)Spawner.matrix[0,2].GetComponent( typeof( RobotBehaviour ) )).type == ((RobotBehaviour)Spawner.matrix[1,2].GetComponent( typeof( RobotBehaviour ) )).type && ((RobotBehaviour)Spawner.matrix[1,2].GetComponent( typeof( RobotBehaviour ) )).type == ((RobotBehaviour)Spawner.matrix[2,2].GetComponent( typeof( RobotBehaviour ) )).type && ((RobotBehaviour)Spawner.matrix[2,2].GetComponent( typeof( RobotBehaviour ) )).type == ((RobotBehaviour)Spawner.matrix[3,2].GetComponent( typeof( RobotBehaviour ) )).type)
			Activate(1, ((RobotBehaviour)Spawner.matrix[0,2].GetComponent( typeof( RobotBehaviour ) )).type);
		else
		if(((RobotBehaviour)Spawner.matrix[0,2].GetComponent( typeof( RobotBehaviour ) )).type == ((RobotBehaviour)Spawner.matrix[1,2].GetComponent( typeof( RobotBehaviour ) )).type && ((RobotBehaviour)Spawner.matrix[1,2].GetComponent( typeof( RobotBehaviour ) )).type == ((RobotBehaviour)Spawner.matrix[2,2].GetComponent( typeof( RobotBehaviour ) )).type)
		{
			// With row-2 types A,A,A,B only lanes 0-2 match, so firstTri lights and lane 3 is the
			// only lane left to test.
			Activate(2, ((RobotBehaviour)Spawner.matrix[0,2].GetComponent( typeof( RobotBehaviour ) )).type);
			// fourthCol lies outside firstTri, so bar 2 did not clear it and it can light
			// alongside.
			if(((RobotBehaviour)Spawner.matrix[3,0].GetComponent( typeof( RobotBehaviour ) )).type == ((RobotBehaviour)Spawner.matrix[3,1].GetComponent( typeof( RobotBehaviour ) )).type && ((RobotBehaviour)Spawner.matrix[3,1].GetComponent( typeof( RobotBehaviour ) )).type == ((RobotBehaviour)Spawner.matrix[3,2].GetComponent( typeof( RobotBehaviour ) )).type)
				Activate(7, ((RobotBehaviour)Spawner.matrix[3,2].GetComponent( typeof( RobotBehaviour ) )).type);
		}
		else
		if(((RobotBehaviour)Spawner.matrix[1,2].GetComponent( typeof( RobotBehaviour ) )).type == ((RobotBehaviour)Spawner.matrix[2,2].GetComponent( typeof( RobotBehaviour ) )).type && ((RobotBehaviour)Spawner.matrix[2,2].GetComponent( typeof( RobotBehaviour ) )).type == ((RobotBehaviour)Spawner.matrix[3,2].GetComponent( typeof( RobotBehaviour ) )).type)
		{
			// With row-2 types B,A,A,A lanes 1-3 match, so secTri lights and only lane 0 can still
			// form a column.
			Activate(3, ((RobotBehaviour)Spawner.matrix[1,2].GetComponent( typeof( RobotBehaviour ) )).type);
			if(((RobotBehaviour)Spawner.matrix[0,0].GetComponent( typeof( RobotBehaviour ) )).type == ((RobotBehaviour)Spawner.matrix[0,1].GetComponent( typeof( RobotBehaviour ) )).type && ((RobotBehaviour)Spawner.matrix[0,1].GetComponent( typeof( RobotBehaviour ) )).type == ((RobotBehaviour)Spawner.matrix[0,2].GetComponent( typeof( RobotBehaviour ) )).type)
				Activate(4, ((RobotBehaviour)Spawner.matrix[0,2].GetComponent( typeof( RobotBehaviour ) )).type);
		}
		else
		{
			// No three adjacent row-2 cells match, so each lane is tested on its own and several
			// columns can light in one call.
			if(((RobotBehaviour)Spawner.matrix[0,0].GetComponent( typeof( RobotBehaviour ) )).type == ((RobotBehaviour)Spawner.matrix[0,1].GetComponent( typeof( RobotBehaviour ) )).type && ((RobotBehaviour)Spawner.matrix[0,1].GetComponent( typeof( RobotBehaviour ) )).type == ((RobotBehaviour)Spawner.matrix[0,2].GetComponent( typeof( RobotBehaviour ) )).type)
				Activate(4, ((RobotBehaviour)Spawner.matrix[0,2].GetComponent( typeof( RobotBehaviour ) )).type);
			// Each lane test compares rows 0, 1 and 2 of that lane and passes its row-2 type.
			if(((RobotBehaviour)Spawner.matrix[1,0].GetComponent( typeof( RobotBehaviour ) )).type == ((RobotBehaviour)Spawner.matrix[1,1].GetComponent( typeof( RobotBehaviour ) )).type && ((RobotBehaviour)Spawner.matrix[1,1].GetComponent( typeof( RobotBehaviour ) )).type == ((RobotBehaviour)Spawner.matrix[1,2].GetComponent( typeof( RobotBehaviour ) )).type)
				Activate(5, ((RobotBehaviour)Spawner.matrix[1,2].GetComponent( typeof( RobotBehaviour ) )).type);
			if(((RobotBehaviour)Spawner.matrix[2,0].GetComponent( typeof( RobotBehaviour ) )).type == ((RobotBehaviour)Spawner.matrix[2,1].GetComponent( typeof( RobotBehaviour ) )).type && ((RobotBehaviour)Spawner.matrix[2,1].GetComponent( typeof( RobotBehaviour ) )).type == ((RobotBehaviour)Spawner.matrix[2,2].GetComponent( typeof( RobotBehaviour ) )).type)
				Activate(6, ((RobotBehaviour)Spawner.matrix[2,2].GetComponent( typeof( RobotBehaviour ) )).type);
			if(((RobotBehaviour)Spawner.matrix[3,0].GetComponent( typeof( RobotBehaviour ) )).type == ((RobotBehaviour)Spawner.matrix[3,1].GetComponent( typeof( RobotBehaviour ) )).type && ((RobotBehaviour)Spawner.matrix[3,1].GetComponent( typeof( RobotBehaviour ) )).type == ((RobotBehaviour)Spawner.matrix[3,2].GetComponent( typeof( RobotBehaviour ) )).type)
				Activate(7, ((RobotBehaviour)Spawner.matrix[3,2].GetComponent( typeof( RobotBehaviour ) )).type);
		}
	}
	
	/// <summary>
	/// Clears all seven sprites no matter which lane or bar is lit.
	/// </summary>
	public virtual void DisableAll()
	{
		((HighlightsBehaviour)firstQuad.GetComponent( typeof( HighlightsBehaviour ) )).Deactivate();
		((HighlightsBehaviour)firstTri.GetComponent( typeof( HighlightsBehaviour ) )).Deactivate();
		((HighlightsBehaviour)secTri.GetComponent( typeof( HighlightsBehaviour ) )).Deactivate();
		((HighlightsBehaviour)firstCol.GetComponent( typeof( HighlightsBehaviour ) )).Deactivate();
		((HighlightsBehaviour)secCol.GetComponent( typeof( HighlightsBehaviour ) )).Deactivate();
		((HighlightsBehaviour)thirdCol.GetComponent( typeof( HighlightsBehaviour ) )).Deactivate();
		((HighlightsBehaviour)fourthCol.GetComponent( typeof( HighlightsBehaviour ) )).Deactivate();
	}
		
	public virtual void Main()
	{
	}
		
		
}
