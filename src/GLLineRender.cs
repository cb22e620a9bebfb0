/*
 * Records left-button drags as polylines of screen-pixel points and draws them with GL line
 * segments. Update builds the current stroke and stores it under the next index when the button is
 * released. OnPostRender, which OnGUI also calls, draws all stored strokes plus the current one.
 */
using UnityEngine;
using System.Collections.Generic;

public class GLLineRender : MonoBehaviour {
	
	public Material material;
	
	private int index = -1;
	
	Dictionary<int,List<Vector3>> dicOfLine;//储存屏幕上所有的路径点；
	
	List<Vector3> tempList;
	
	// Use this for initialization
	void Start () {
		dicOfLine = new Dictionary<int, List<Vector3>>();
	}
	
	void OnGUI()
	{
		GUILayout.Label("当前鼠标x的位置："+Input.mousePosition.x);
		GUILayout.Label("当前鼠标y的位置："+Input.mousePosition.y);
		
		
		OnPostRender();
	}
 
	// Update is called once per frame
	void Update ()
	{
		if(Input.GetMouseButtonDown(0))
		{
			index+=1;
			tempList = new List<Vector3>();			
		}
		
		if (Input.GetMouseButton(0))
		{
			tempList.Add(Input.mousePosition);
		}
		if(Input.GetMouseButtonUp(0))
		{			
			if(tempList.Count <2)
			{
				// Strokes with fewer than two points are dropped and their index is reused, so the
				// stored keys stay 0, 1, 2 and so on without gaps, which the draw loop relies on.
				index-=1;
			}
			else
			{
				dicOfLine.Add(index,tempList);
			}	
		}
	}
	
	
	private void OnPostRender()
	{
		if (!material)
        {
            return;
        }
		
		material.SetPass(0);
		
		//在opengl中绘制屏幕坐标
		GL.LoadOrtho();
		
		GL.Begin(GL.LINES);
		
		for(int j = dicOfLine.Count,i = 0; i < j; i++)//两个for循环嵌套 储存了之前绘制的所有屏幕坐标；
		{
			List<Vector3> list = dicOfLine[i];
			 
			for(int z = list.Count,k = 0; k < z -1 ; k++)
			{
				Vector3 l1 = list[k];			
				Vector3 l2 = list[k+1];			
				DrawLine2D(l1.x,l1.y,l2.x,l2.y);
			}
		}
 
  
		if(tempList!= null)
		{
			//绘制当前屏幕坐标
			for(int z = tempList.Count,k = 0; k < z -1 ; k++)
			{
				Vector3 l1 = tempList[k];			
				Vector3 l2 = tempList[k+1];			
				DrawLine2D(l1.x,l1.y,l2.x,l2.y);
			}
			
		}
 
		GL.End();
	}
	
	//绘制屏幕直线
	private void DrawLine2D(float x1,float y1,float x2,float y2)
	{
		// Divides by the screen size to reach the 0 to 1 space set by LoadOrtho, so x 960 on a
		// 1920-wide screen gives 0.5.
		GL.Vertex(new Vector3(x1/Screen.width,y1/Screen.height,0));
		GL.Vertex(new Vector3(x2/Screen.width,y2/Screen.height,0));
	}
}
