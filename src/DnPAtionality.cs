/*
 * Plain records for name/code pairs, per-nation strings, and a code with its child codes.
 */
using System.Collections.Generic;

public class localData
{
	public string Name;
	public int Code;
}

public class NationData
{
	public int		Id;
	public string 	Nation_String;
	public string	Nation_Facebook;
	public string	Nation_Iphone;
	public string	NotUsing;
}

public class LocalChild
{
	public int Code;
	public List<int> Child;	
	public LocalChild()
	{
		// Child starts as an empty list, never null.
		Child = new List<int>();
	}
}
