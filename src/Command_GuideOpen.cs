/*
 * Shows a tutorial guide over a paused game and restores the scene after the guide closes. The
 * first execute asks G5_GameGuideMgr to show the guide. If it is shown, the given objects are
 * shifted in z, blocks and layers are enlarged, the mouse is disabled and Time.timeScale goes to
 * 0. Later calls wait for the manager to report the guide closed, and ClosePage then undoes each
 * change and completes.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class Command_GuideOpen : ICommand
{
	/// <summary>
	/// On opening, field objects move +12 in z and all other objects move -8. ClosePage applies the
	/// opposite amounts, so the two methods must be changed together.
	/// </summary>
	const int moveObjValue = 12;
	const int moveObjValue_UI = -8;
	private GuideData.GuideType m_GuideType;
	private bool m_IsFirst;	
	
	List<GameObject> GuideObj_List;

	public Command_GuideOpen()
	{
		
	}
	
	public Command_GuideOpen(GuideData.GuideType _GuideType, List<GameObject> _ObjList)
	{
		m_GuideType = _GuideType;
		m_IsFirst = true;
		GuideObj_List = _ObjList;		
	}
	
	public override void release()
	{		
	}
	
	public void ClosePage()
	{
		// A null entry is reported and skipped; it is not moved or scaled.
		foreach(GameObject obj_Temp in GuideObj_List)
		{
			if(obj_Temp == null)
			{
				ST<G5_NetMgr>.inst().SendNOTIFY_CLIENT_ERROR("ERROR!!!  GuideObject Error... !!!");
				continue;
			}
			
			if(IsCorrectObj_ByName(obj_Temp, ST<G5_Global>.inst().NameOfField_Block) 
			|| IsCorrectObj_ByName(obj_Temp, ST<G5_Global>.inst().NameOfField_Layer) 
			|| IsCorrectObj_ByName(obj_Temp, ST<G5_Global>.inst().NameOfField_Board))
			{
				obj_Temp.transform.Translate(0, 0, -moveObjValue);	// 박스정보를 UI되돌림
			}
			else
			{				
				obj_Temp.transform.Translate(0, 0, -moveObjValue_UI);	// UI정보를 UI되돌림
			}
			
			// 씬으로 돌아가면 원상 복귀를 시켜줌
			if( IsCorrectObj_ByName(obj_Temp, ST<G5_Global>.inst().NameOfField_Block) 
			||  IsCorrectObj_ByName(obj_Temp, ST<G5_Global>.inst().NameOfField_Layer) )
			{
				obj_Temp.transform.localScale -= new Vector3(0.5f, 0.5f, 0);
			}
		}
		
		G5_MouseMgr.m_Enable = true;
		Time.timeScale = 1;
		
		m_IsComplete = true;
	}

	public override void execute()
	{		
		if(m_IsFirst)
		{	
			// When the guide is not shown, nothing has been moved or paused, so the command
			// completes without ClosePage.
			if(!ST<G5_GameGuideMgr>.inst().ShowGuide(m_GuideType, false))
			{				
				m_IsComplete = true;
			}
			else
			{
				// 오브젝트들을 가이드를 상호작용하게 수정함
				foreach(GameObject obj_Temp in GuideObj_List)
				{
					if(obj_Temp == null)
					{
						ST<G5_NetMgr>.inst().SendNOTIFY_CLIENT_ERROR("ERROR!!!  GuideObject Error... !!!");
						continue;
					}
					
					if(IsCorrectObj_ByName(obj_Temp, ST<G5_Global>.inst().NameOfField_Block) 
					|| IsCorrectObj_ByName(obj_Temp, ST<G5_Global>.inst().NameOfField_Layer) 
					|| IsCorrectObj_ByName(obj_Temp, ST<G5_Global>.inst().NameOfField_Board))
					{
						obj_Temp.transform.Translate(0, 0, moveObjValue);	// 박스정보를 UI위로 드러냄
					}
					else
					{				
						obj_Temp.transform.Translate(0, 0, moveObjValue_UI);	// UI정보를 UI위로 드러냄
					}
					
					if( IsCorrectObj_ByName(obj_Temp, ST<G5_Global>.inst().NameOfField_Block) 
					||  IsCorrectObj_ByName(obj_Temp, ST<G5_Global>.inst().NameOfField_Layer) )
					{
						obj_Temp.transform.localScale += new Vector3(0.5f, 0.5f, 0);
					}
				}
				
				G5_MouseMgr.m_Enable = false;
				// A time scale of 0 makes Time.deltaTime zero, which stalls every delta-driven
				// command and move until ClosePage sets it back to 1.
				Time.timeScale = 0;		
				
				m_IsFirst = false;
			}
		}
		else
		{
			if(!ST<G5_GameGuideMgr>.inst().m_IsOpen)
			{
				ClosePage();
			}
		}
	}
	
	/// <summary>
	/// Prefix test. A block renamed by G5_Attribute_Block.SetIndex(4, 3) is named NameOfField_Block
	/// + "3_4", so it matches. A null object, or a name shorter than the target, returns false
	/// before Substring could throw.
	/// </summary>
	public bool IsCorrectObj_ByName(GameObject _Obj, string _TargetName)
	{
		if(_Obj == null)
			return false;
		
		if(_Obj.name.Length < _TargetName.Length)
			return false;
		
		string tName = _Obj.name.Substring(0, _TargetName.Length);
		if(!tName.Equals(_TargetName))			
			return false;
		
		return true;
	}
}
