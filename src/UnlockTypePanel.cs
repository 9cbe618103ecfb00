/*
 * Static UI helpers. They set GameObjects active or inactive from components, game objects, lists
 * or arrays, and set button interactability. Others invoke actions with a null guard, describe a
 * delegate's target and method as text, and add or remove item lists. The setters only call
 * SetActive or interactable when the value actually differs, and null entries are skipped.
 */
using UnityEngine;
using UnityEngine.UI;
using ACT;
using System.Collections.Generic;  
using System;

public class UnlockTypePanel : MonoBehaviour {


	public static void ToggleOjectActive<T>(List<T> list,bool flag)   where T:Component{
		if(list == null){return;}
		for (int i = 0; i < list.Count; i++) {	
			ToggleOjectActive(list[i],flag);	
		}
	}
	public static void ToggleOjectActive<T>(bool flag,params T[] objs)   where T:Component{
		if(objs==null || objs.Length==0){
			return;
		}
		for (int i = 0; i < objs.Length; i++) {	
			ToggleOjectActive(objs[i],flag);	
		}	
	}
	/// <summary>
	/// Compares activeSelf, so an object under an inactive parent still counts as active here.
	/// </summary>
	public static void ToggleOjectActive<T>(T obj,bool flag)   where T:Component{
		if(obj != null && obj.gameObject.activeSelf != flag){
			obj.gameObject.SetActive(flag);
		}
	}


	public static void ToggleOjectActive(List<GameObject> list,bool flag) {
		if(list == null){return;}
		for (int i = 0; i < list.Count; i++) {	
			ToggleOjectActive(list[i],flag);	
		}
	}
	public static void ToggleOjectActive(bool flag,params GameObject[] objs)   {
		if(objs==null || objs.Length==0){
			return;
		}
		for (int i = 0; i < objs.Length; i++) {	
			ToggleOjectActive(objs[i],flag);	
		}	
	}
	public static void ToggleOjectActive(GameObject obj,bool flag)   {
		if(obj != null && obj.activeSelf != flag){
			obj.SetActive(flag);
		}
	}

	public static void ToggleButtonInteractable(List<Button> list,bool flag){
		
		if(list == null){return;}
		for (int i = 0; i < list.Count; i++) {	
			ToggleButtonInteractable(list[i],flag);
		}	

	}

	public static void ToggleButtonInteractable(Button btn,bool flag){
		if(btn!=null && btn.interactable!=flag){
			btn.interactable = flag;
		}
	}

	/// <summary>
	/// Output is the target text, " --&gt; ", the method name and " -- "; a static method gives "
	/// -&gt; null target" in place of the target.
	/// </summary>
	public static string GetActionInfo(Action action){
		string actionInfo=string.Empty;
		if(action== null){
			actionInfo=" null Action";
		}else{
			actionInfo+=action.Target!=null?action.Target.ToString():" -> null target";
			actionInfo+=" --> "+action.Method.Name +" -- "; 
		}
		return actionInfo;
	}
	public static string GetActionInfo<T>(Action<T> action){
		string actionInfo=string.Empty;
		if(action== null){
			actionInfo=" null Action";
		}else{
			actionInfo+=action.Target!=null?action.Target.ToString():" -> null target";
			actionInfo+=" --> "+action.Method.Name +" -- "; 
		}
		return actionInfo;
	}
	public static string GetActionInfo<T1,T2>(Action<T1,T2> action){
		string actionInfo=string.Empty;
		if(action== null){
			actionInfo=" null Action";
		}else{
			actionInfo+=action.Target!=null?action.Target.ToString():" -> null target";
			actionInfo+=" --> "+action.Method.Name +" -- "; 
		}
		return actionInfo;
	}


	public static void InvokeAction(Action action){
		if(action !=null){
			action();
		}
	}
	public static void InvokeAction(UnityEngine.Events.UnityEvent action){
		if(action !=null){
			action.Invoke();
		}
	}

	//==================================
	//	UI列表操作
	public static void AddList<T>(ref List<T> showList,ref List<T> hideList,List<T> items,bool flag){
		if(flag)
			showList.AddRange(items);
		else
			hideList.AddRange(items);
	}

	/// <summary>
	/// Removes one occurrence per entry in items, so a value duplicated in list stays unless items
	/// repeats it.
	/// </summary>
	public static void RemoveRanger<T>(ref List<T> list,List<T> items){
	
		for(int i =0;i<items.Count;++i){
			if(list.Contains(items[i]))
				list.Remove(items[i]);
		}
	}
}
