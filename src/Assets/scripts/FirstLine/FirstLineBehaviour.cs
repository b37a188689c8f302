using System;
using UnityEngine;


[Serializable]
public class FirstLineBehaviour : MonoBehaviour
{
	RobotSpawner Spawner;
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
		
	public virtual void Start()
	{
		Spawner = (RobotSpawner)GameObject.Find("RiseScene").GetComponent(typeof(RobotSpawner));
		
		heightManager = (HeightManage)GameObject.Find("Scene").GetComponent(typeof(HeightManage));
		
		firstQuad = (tk2dSprite)GameObject.Find("FirstQuad").GetComponent(typeof(tk2dSprite));
		
		float _CenterVertX35 = Coords.getMiddle();
		Vector3 _V017 = firstQuad.transform.position;
		float _V018 = _V017.x = _CenterVertX35;
		firstQuad.transform.position = _V017;
		
		float _FirstQuadY16 = Coords.offsetY() + 2.6f * Coords.getLaneHeight() + Coords.getLaneOffset();
		Vector3 _V019 = firstQuad.transform.position;
		float _V020 = _V019.y = _FirstQuadY16;
		firstQuad.transform.position = _V019;
		int _vScale015 = 0;
		Vector3 _V021 = firstQuad.scale;
		float _V022 = _V021.y = _vScale015;
		firstQuad.scale = _V021;
		
 		((HighlightsBehaviour)firstQuad.GetComponent( typeof( HighlightsBehaviour ) )).isquad = true;
		
		firstTri = (tk2dSprite)GameObject.Find("FirstTri").GetComponent(typeof(tk2dSprite));
		
		float _FirstTriLocation16 = Coords.getEdgeLeft() + 1.5f * Coords.getLaneWidth();
		Vector3 _V023 = firstTri.transform.position;
		float _V024 = _V023.x = _FirstTriLocation16;
		firstTri.transform.position = _V023;
		
		float _FirstTriY14 = Coords.offsetY() + 2.6f * Coords.getLaneHeight() + Coords.getLaneOffset();
		Vector3 _V025 = firstTri.transform.position;
		float _V026 = _V025.y = _FirstTriY14;
		firstTri.transform.position = _V025;
		int _vScale016 = 0;
		Vector3 _V027 = firstTri.scale;
		float _V028 = _V027.y = _vScale016;
		firstTri.scale = _V027;
		
		secTri = (tk2dSprite)GameObject.Find("SecTri").GetComponent(typeof(tk2dSprite));
		
		float _SecTriPosition09 = Coords.getEdgeLeft() + 2.5f * Coords.getLaneWidth();
		Vector3 _V029 = secTri.transform.position;
		float _V030 = _V029.x = _SecTriPosition09;
		secTri.transform.position = _V029;
		
		float _SecTriY06 = Coords.offsetY() + 2.6f * Coords.getLaneHeight() + Coords.getLaneOffset();
		Vector3 _V031 = secTri.transform.position;
		float _V032 = _V031.y = _SecTriY06;
		secTri.transform.position = _V031;
		int _vScale017 = 0;
		Vector3 _V033 = secTri.scale;
		float _V034 = _V033.y = _vScale017;
		secTri.scale = _V033;
		
		firstCol = (tk2dSprite)GameObject.Find("FirstCol").GetComponent(typeof(tk2dSprite));
		
		float _FirstColPosition18 = Coords.getEdgeLeft() + 0.5f * Coords.getLaneWidth();
		Vector3 _V035 = firstCol.transform.position;
		float _V036 = _V035.x = _FirstColPosition18;
		firstCol.transform.position = _V035;
		
		float _FirstX68 = Coords.offsetY() + 1.5f * Coords.getLaneHeight() + Coords.getLaneOffset();
		Vector3 _V037 = firstCol.transform.position;
		float _V038 = _V037.y = _FirstX68;
		firstCol.transform.position = _V037;
		int _vScale018 = 0;
		Vector3 _V039 = firstCol.scale;
		float _V040 = _V039.x = _vScale018;
		firstCol.scale = _V039;
		
		secCol = (tk2dSprite)GameObject.Find("SecCol").GetComponent(typeof(tk2dSprite));
		
		float _SecColPosition11 = Coords.getEdgeLeft() + 1.5f * Coords.getLaneWidth();
		Vector3 _V041 = secCol.transform.position;
		float _V042 = _V041.x = _SecColPosition11;
		secCol.transform.position = _V041;
		
		float _SecY15 = Coords.offsetY() + 1.5f * Coords.getLaneHeight() + Coords.getLaneOffset();
		Vector3 _V043 = secCol.transform.position;
		float _V044 = _V043.y = _SecY15;
		secCol.transform.position = _V043;
		int _vScale019 = 0;
		Vector3 _V045 = secCol.scale;
		float _V046 = _V045.x = _vScale019;
		secCol.scale = _V045;
		
		thirdCol = (tk2dSprite)GameObject.Find("ThirdCol").GetComponent(typeof(tk2dSprite));
		
		float _ThirdColX14 = Coords.getEdgeLeft() + 2.5f * Coords.getLaneWidth();
		Vector3 _V047 = thirdCol.transform.position;
		float _V048 = _V047.x = _ThirdColX14;
		thirdCol.transform.position = _V047;
		
		float _ThirdColY24 = Coords.offsetY() + 1.5f * Coords.getLaneHeight() + Coords.getLaneOffset();
		Vector3 _V049 = thirdCol.transform.position;
		float _V050 = _V049.y = _ThirdColY24;
		thirdCol.transform.position = _V049;
		int _vScale020 = 0;
		Vector3 _V051 = thirdCol.scale;
		float _V052 = _V051.x = _vScale020;
		thirdCol.scale = _V051;
		
		fourthCol = (tk2dSprite)GameObject.Find("FourthCol").GetComponent(typeof(tk2dSprite));
		
		float _FourthColPosition17 = Coords.getEdgeLeft() + 3.5f * Coords.getLaneWidth();
		Vector3 _V053 = fourthCol.transform.position;
		float _V054 = _V053.x = _FourthColPosition17;
		fourthCol.transform.position = _V053;
		
		float _ThirdColY30 = Coords.offsetY() + 1.5f * Coords.getLaneHeight() + Coords.getLaneOffset();
		Vector3 _V055 = fourthCol.transform.position;
		float _V056 = _V055.y = _ThirdColY30;
		fourthCol.transform.position = _V055;
		int _vScale021 = 0;
		Vector3 _V057 = fourthCol.scale;
		float _V058 = _V057.x = _vScale021;
		fourthCol.scale = _V057;
	}
	
	public virtual void FixedUpdate()
	{
	}
		
	public virtual void Activate(int bar, int type)
	{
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
	
	public virtual void Highlight()
	{
		if(((RobotBehaviour)Spawner.matrix[0,2].GetComponent( typeof( RobotBehaviour ) )).type == ((RobotBehaviour)Spawner.matrix[1,2].GetComponent( typeof( RobotBehaviour ) )).type && ((RobotBehaviour)Spawner.matrix[1,2].GetComponent( typeof( RobotBehaviour ) )).type == ((RobotBehaviour)Spawner.matrix[2,2].GetComponent( typeof( RobotBehaviour ) )).type && ((RobotBehaviour)Spawner.matrix[2,2].GetComponent( typeof( RobotBehaviour ) )).type == ((RobotBehaviour)Spawner.matrix[3,2].GetComponent( typeof( RobotBehaviour ) )).type)
			Activate(1, ((RobotBehaviour)Spawner.matrix[0,2].GetComponent( typeof( RobotBehaviour ) )).type);
		else
		if(((RobotBehaviour)Spawner.matrix[0,2].GetComponent( typeof( RobotBehaviour ) )).type == ((RobotBehaviour)Spawner.matrix[1,2].GetComponent( typeof( RobotBehaviour ) )).type && ((RobotBehaviour)Spawner.matrix[1,2].GetComponent( typeof( RobotBehaviour ) )).type == ((RobotBehaviour)Spawner.matrix[2,2].GetComponent( typeof( RobotBehaviour ) )).type)
		{
			Activate(2, ((RobotBehaviour)Spawner.matrix[0,2].GetComponent( typeof( RobotBehaviour ) )).type);
			if(((RobotBehaviour)Spawner.matrix[3,0].GetComponent( typeof( RobotBehaviour ) )).type == ((RobotBehaviour)Spawner.matrix[3,1].GetComponent( typeof( RobotBehaviour ) )).type && ((RobotBehaviour)Spawner.matrix[3,1].GetComponent( typeof( RobotBehaviour ) )).type == ((RobotBehaviour)Spawner.matrix[3,2].GetComponent( typeof( RobotBehaviour ) )).type)
				Activate(7, ((RobotBehaviour)Spawner.matrix[3,2].GetComponent( typeof( RobotBehaviour ) )).type);
		}
		else
		if(((RobotBehaviour)Spawner.matrix[1,2].GetComponent( typeof( RobotBehaviour ) )).type == ((RobotBehaviour)Spawner.matrix[2,2].GetComponent( typeof( RobotBehaviour ) )).type && ((RobotBehaviour)Spawner.matrix[2,2].GetComponent( typeof( RobotBehaviour ) )).type == ((RobotBehaviour)Spawner.matrix[3,2].GetComponent( typeof( RobotBehaviour ) )).type)
		{
			Activate(3, ((RobotBehaviour)Spawner.matrix[1,2].GetComponent( typeof( RobotBehaviour ) )).type);
			if(((RobotBehaviour)Spawner.matrix[0,0].GetComponent( typeof( RobotBehaviour ) )).type == ((RobotBehaviour)Spawner.matrix[0,1].GetComponent( typeof( RobotBehaviour ) )).type && ((RobotBehaviour)Spawner.matrix[0,1].GetComponent( typeof( RobotBehaviour ) )).type == ((RobotBehaviour)Spawner.matrix[0,2].GetComponent( typeof( RobotBehaviour ) )).type)
				Activate(4, ((RobotBehaviour)Spawner.matrix[0,2].GetComponent( typeof( RobotBehaviour ) )).type);
		}
		else
		{
			if(((RobotBehaviour)Spawner.matrix[0,0].GetComponent( typeof( RobotBehaviour ) )).type == ((RobotBehaviour)Spawner.matrix[0,1].GetComponent( typeof( RobotBehaviour ) )).type && ((RobotBehaviour)Spawner.matrix[0,1].GetComponent( typeof( RobotBehaviour ) )).type == ((RobotBehaviour)Spawner.matrix[0,2].GetComponent( typeof( RobotBehaviour ) )).type)
				Activate(4, ((RobotBehaviour)Spawner.matrix[0,2].GetComponent( typeof( RobotBehaviour ) )).type);
			if(((RobotBehaviour)Spawner.matrix[1,0].GetComponent( typeof( RobotBehaviour ) )).type == ((RobotBehaviour)Spawner.matrix[1,1].GetComponent( typeof( RobotBehaviour ) )).type && ((RobotBehaviour)Spawner.matrix[1,1].GetComponent( typeof( RobotBehaviour ) )).type == ((RobotBehaviour)Spawner.matrix[1,2].GetComponent( typeof( RobotBehaviour ) )).type)
				Activate(5, ((RobotBehaviour)Spawner.matrix[1,2].GetComponent( typeof( RobotBehaviour ) )).type);
			if(((RobotBehaviour)Spawner.matrix[2,0].GetComponent( typeof( RobotBehaviour ) )).type == ((RobotBehaviour)Spawner.matrix[2,1].GetComponent( typeof( RobotBehaviour ) )).type && ((RobotBehaviour)Spawner.matrix[2,1].GetComponent( typeof( RobotBehaviour ) )).type == ((RobotBehaviour)Spawner.matrix[2,2].GetComponent( typeof( RobotBehaviour ) )).type)
				Activate(6, ((RobotBehaviour)Spawner.matrix[2,2].GetComponent( typeof( RobotBehaviour ) )).type);
			if(((RobotBehaviour)Spawner.matrix[3,0].GetComponent( typeof( RobotBehaviour ) )).type == ((RobotBehaviour)Spawner.matrix[3,1].GetComponent( typeof( RobotBehaviour ) )).type && ((RobotBehaviour)Spawner.matrix[3,1].GetComponent( typeof( RobotBehaviour ) )).type == ((RobotBehaviour)Spawner.matrix[3,2].GetComponent( typeof( RobotBehaviour ) )).type)
				Activate(7, ((RobotBehaviour)Spawner.matrix[3,2].GetComponent( typeof( RobotBehaviour ) )).type);
		}
	}
	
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
