/*
 * Keeps a scrolling set of Line rows. Start builds rows -10 through 19; rows at or below 0 are
 * forced green, and rows -2 to 1 get no trees in their spawn area. Each CreateNewLine appends one
 * row and destroys the oldest, so the row count stays fixed. GetStyle draws random styles but
 * rejects a sixth repeat of the same style.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class LineManager : MonoBehaviour {
	
	private static LineManager _instance;
	public static LineManager instance
	{
		get{ return _instance; }
	}
	
	//라인오브젝트
	public GameObject lineObject;
	
	//마지막 라인 인덱스
	private int _lastLineIndex = -10;
	public int lastLineIndex
	{
		get{ return _lastLineIndex;}
	}
	
	
	//라인 오브젝트들
	Queue< Line > queueObject = new Queue<Line>();
	
	/// <summary>
	/// The last styles drawn for non-forced rows, at most 5, oldest first.
	/// </summary>
	List < LINESTYLE > lastStyle = new List<LINESTYLE>();
	
	void Awake()
	{
		_instance = this;
	}
	
	
	void Start()
	{
		InitLines();
	}
	
	void InitLines()
	{
		// _lastLineIndex rises with each row, so the loop builds 30 rows and leaves the index at
		// 20.
		for(int idx = lastLineIndex; idx < 20; idx++)
		{
			GameObject temp = (GameObject)GameObject.Instantiate(lineObject);
			Line newLine = temp.GetComponent<Line>();
			LINESTYLE style;
			if(idx <= 0)
			{
				style = GetStyle( true );
			}
			else
			{
				style = GetStyle( false );
			}
			
			if(idx >= -2 && idx <= 1)
				newLine.Init(idx, true, style);
			else
				newLine.Init(idx, false, style);
			
			queueObject.Enqueue(newLine);
			
			_lastLineIndex ++;
		}
	}
	
		
	void OutLine( )
	{
		// The queue is in creation order, so this removes the row furthest behind.
		Line line = queueObject.Dequeue();
		Destroy( line.gameObject );
		
	}
	
	public void CreateNewLine()
	{
		GameObject temp = (GameObject)GameObject.Instantiate(lineObject);
		Line newLine = temp.GetComponent<Line>();
		LINESTYLE style = GetStyle ( false) ;
		
		// Post-increment passes the current index and advances it before Init runs.
		newLine.Init(_lastLineIndex++, false, style);
		queueObject.Enqueue(newLine);
		
		OutLine( );
		
	}
	
	public LINESTYLE GetStyle( bool wantToGetGreenStyle)
	{
		LINESTYLE style = LINESTYLE.GREENLINE;
		
		bool okay = false;
		while(!okay)
		{
			style = (LINESTYLE)(Random.Range(0, 3));
			// Retries only when the draw matches all of the last 5 recorded styles.
			if(		lastStyle.Count >= 5 &&
			   		lastStyle[0] == style &&
			   		lastStyle[1] == style &&
			   		lastStyle[2] == style &&
			   		lastStyle[3] == style &&
			   		lastStyle[4] == style
			   )
			   	;
			else
				okay = true;
		}
		
		// Forced green rows still make a random draw but neither use nor record it.
		if(wantToGetGreenStyle)
			style = LINESTYLE.GREENLINE;
		else
		{
			if(lastStyle.Count >= 5)
				lastStyle.RemoveAt(0);
			lastStyle.Add(style);
		}
		
		return style;
	}
	
}
