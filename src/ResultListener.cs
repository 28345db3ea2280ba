/*
 * Handles Graph request callbacks. completionHandler routes an error to ErrorProcess; otherwise it
 * walks the result and then calls addFinishEvent. Subclasses override those hooks to fill
 * PersonData and post fbUtil events.
 */
using System.Collections;
using System.Text;

public class ResultListener
{
	public ResultListener()
	{}

	protected virtual void addFinishEvent() {	}

	protected virtual void ErrorProcess( string _error )
	{ ST<Util>.inst ().Log (_error); }

	/// <summary>
	/// A non-null error skips parsing and addFinishEvent entirely. On success addFinishEvent runs
	/// even when result is null.
	/// </summary>
	public void completionHandler( string error , object result )
	{
		if( error != null )
			ErrorProcess (error);
		else
		{
			if (result != null) {
				// The check uses the exact runtime type, so a subclass of Hashtable or ArrayList
				// falls to the log branch.
				if (result.GetType () == typeof(ArrayList))
					logArraylist ((ArrayList)result);
				else if (result.GetType () == typeof(Hashtable))
					logHashtable ((Hashtable)result);
				else
					ST<Util>.inst().Log ("result is not a hashtable or arraylist");
			}

			addFinishEvent ();
		}						
	}

	public void logArraylist( ArrayList result )
	{	}

	/// <summary>
	/// The builder only carries the call through the walk; subclasses collect data rather than
	/// text.
	/// </summary>
	public void logHashtable( Hashtable result )
	{
		StringBuilder sb = new StringBuilder();

		addHashtableToString(sb,result);

		sb = null;
	}

	protected virtual void addHashtableToString( StringBuilder builder, Hashtable item )
	{		
	}

	/// <summary>
	/// Recurses into nested tables and lists, so values at any depth are reached.
	/// </summary>
	protected virtual void addArraylistToString( StringBuilder builder , ArrayList result )
	{
		foreach( object item in result )
		{
			if (item is Hashtable)
				addHashtableToString (builder, (Hashtable)item);				
			else if (item is ArrayList)
				addArraylistToString (builder, (ArrayList)item);

			builder.Append("\n--------------------\n");		
		}		
	}	
}


public class ResultListener_friends : ResultListener
{
	public System.Collections.Generic.List< PersonData > mData ;

	public ResultListener_friends() 
	{ mData = new System.Collections.Generic.List<PersonData>(); }

	/// <summary>
	/// Keeps the caller's list, so the parsed friends land in fbUtil.m_Friends.
	/// </summary>
	public ResultListener_friends( ref System.Collections.Generic.List< PersonData > _data ) 
	{ mData = _data; }

	protected override void addFinishEvent()
	{
		fbUtil.addEvent( fbUtil.eEvent.Receive_Friend );
	}


	protected override void ErrorProcess( string _error )
	{ 
		ST<Util>.inst ().Log (_error); 
		fbUtil.addEvent( fbUtil.eEvent.Receive_Friend_Failed );
	}


	/// <summary>
	/// Every element is cast to Hashtable; any other element type throws InvalidCastException.
	/// </summary>
	protected override void addArraylistToString( StringBuilder builder , ArrayList result )
	{
		mData.Clear ();

		foreach (object item in result) {
			PersonData data = new PersonData ();

			ParsingData (ref data, (Hashtable)item);
			mData.Add (data);
		}	
	}

	/// <summary>
	/// An id that is not numeric makes long.Parse throw; a missing key leaves the defaults.
	/// </summary>
	void ParsingData( ref PersonData _p, Hashtable item )
	{
		foreach (DictionaryEntry entry in item) {
			if (entry.Key.ToString () == "id") 
				_p.id = long.Parse( entry.Value.ToString() );

			if (entry.Key.ToString () == "name") 
				_p.name = entry.Value.ToString();
		}		
	}

	/// <summary>
	/// Descends until it finds a list. A table holding a list of friend tables reaches
	/// addArraylistToString, which rebuilds mData.
	/// </summary>
	protected override void addHashtableToString( StringBuilder builder, Hashtable item )
	{		
		foreach( DictionaryEntry entry in item )
		{
			bool hasHashtable	= entry.Value is Hashtable;
			bool hasArraylist	= entry.Value is ArrayList;

			if( hasHashtable )
				addHashtableToString(builder, (Hashtable)entry.Value );
			else if(  hasArraylist )
				addArraylistToString( builder , (ArrayList)entry.Value );
			else
				continue;
		}
	}
}


public class ResultListener_me : ResultListener
{
	public PersonData mData;

	public ResultListener_me() 
	{ mData = new PersonData (); }

	public ResultListener_me( ref PersonData _data ) 
	{ mData = _data; }

	protected override void addFinishEvent()
	{ fbUtil.addEvent (fbUtil.eEvent.Receive_Me); }

	protected override void ErrorProcess( string _error )
	{ 
		ST<Util>.inst().Log (_error); 
		fbUtil.addEvent( fbUtil.eEvent.Receive_Me_Failed );
	}

	/// <summary>
	/// Reads only top-level id and name keys; nested values are ignored.
	/// </summary>
	protected override void addHashtableToString( StringBuilder builder, Hashtable item )
	{		
		foreach (DictionaryEntry entry in item) {			
			
			if (entry.Key.ToString () == "id")
				mData.id = long.Parse (entry.Value.ToString ());

			if (entry.Key.ToString () == "name")
				mData.name = entry.Value.ToString ();
		}
	}
}

public class ResultListener_user : ResultListener_me
{
	private Fb_CallBackFunc mCallBack;

	/// <summary>
	/// The implicit base constructor makes a fresh PersonData, so user lookups never touch
	/// m_MyInfo.
	/// </summary>
	public ResultListener_user( Fb_CallBackFunc _CallBack )
	{ mCallBack = _CallBack; }

	protected override void addFinishEvent()
	{ 
		fbUtil.addEvent (fbUtil.eEvent.Receive_User);

		if( mCallBack != null )
			mCallBack( mData.id, mData.name );
	}

	protected override void ErrorProcess( string _error )
	{ 
		ST<Util>.inst().Log (_error); 
		fbUtil.addEvent( fbUtil.eEvent.Receive_User_Failed );
	}
}
