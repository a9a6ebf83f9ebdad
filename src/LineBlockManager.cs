/*
 * Streams pooled LineBlock prefabs end to end along z, with _lastLineIndex as the first free row.
 * InitLines recycles every block, then places the start block, the tutorial when no best score
 * exists, and two blocks from a fresh shuffle. Each CreateNewLine call recycles at most one
 * far-behind block and adds at most one block while the player's score plus offset has reached the
 * end. Blocks follow a cycle of one pattern block from the shuffled list and then filler blocks;
 * fillers grow in number and become hard ones with distance. Each time the shuffle runs out,
 * GenerateRandomMap refills it and raises the difficulty.
 */
using UnityEngine;
using System.Collections.Generic;

public class LineBlockManager : MonoBehaviour {
	
	public static LineBlockManager instance{get;private set;}

	public GameObject startlines;
	public GameObject tutorial;

	public GameObject[] normalLines;
	public GameObject[] hardLines;

	public GameObject[] filerLines;
	public GameObject[] hardfilerLines;

	public bool debug = false;

	/// <summary>
	/// The prefab pool for the current difficulty; listPopIndex entries index into it.
	/// </summary>
	List<GameObject> lines = new List<GameObject>();
	/// <summary>
	/// Active blocks, oldest first, so index 0 is the next to recycle.
	/// </summary>
	List<LineBlock> listObject = new List<LineBlock>();
	/// <summary>
	/// Shuffled order of pattern blocks still to use; entry 0 is next.
	/// </summary>
	List<int> listPopIndex = new List<int> ();
	
	void Awake()
	{
		instance = this;
	}

	int _lastLineIndex = -8;
	
	public int lastLineIndex
	{
		get{ return _lastLineIndex;}
	}


	/// <summary>
	/// Counts refills: 0 gives normal blocks, 1 gives normal and hard, and 2 or more gives hard
	/// only.
	/// </summary>
	int gameLevel = 0;

	public void ReleaseAllLines()
	{

		// Resets the layout start so the next InitLines builds from row -8.
		_lastLineIndex = -8;
        for (int i = 0; i < listObject.Count; i++)
        {
            LineBlock obj = listObject[i];
            Spawner.Disable(obj.gameObject);
        }
        listObject.Clear();
	}

	public void InitLines()
	{
        
        ReleaseAllLines();
        GameObject temp = Spawner.Spawn(startlines);
        LineBlock newLine = temp.GetComponent<LineBlock>();
			
		newLine.Init(lastLineIndex , false);

		listObject.Add(newLine);
			
		_lastLineIndex += newLine.lineCount;

		// The tutorial block is inserted only while the recorded best score is 0.
		if(RecordManager.instance.bestscore == 0)
		{
            temp = Spawner.Spawn(tutorial);
			newLine = temp.GetComponent<LineBlock>();
			
			newLine.Init(lastLineIndex , false);

			listObject.Add(newLine);
			
			_lastLineIndex += newLine.lineCount;
		}
		
		// Resets difficulty and builds the first shuffle; afterwards gameLevel is 1.
		this.GenerateRandomMap ( true );
		

		// Places two shuffled blocks; in debug mode the index is not popped, so the same block
		// repeats.
		for(int idx = 1; idx < 3; ++idx)
		{
            temp = Spawner.Spawn(lines[listPopIndex[0]]);
			newLine = temp.GetComponent<LineBlock>();
			
			newLine.Init(lastLineIndex , false);

			listObject.Add(newLine);

			_lastLineIndex += newLine.lineCount;

			if(!debug) listPopIndex.RemoveAt(0);
		}
		
	}

	/// <summary>
	/// Position in the pattern and filler cycle; 0 means the next block is a pattern block.
	/// </summary>
	int addCount = 0;

	void GenerateRandomMap(bool init)
	{
		if (init) {
			gameLevel = 0;
			listPopIndex.Clear();
		}
			
		lines.Clear ();

		List<int> temp = new List<int> ();

		if (gameLevel == 0) {
			for (int i=0; i<normalLines.Length; i++) {

				temp.Add(i);
				lines.Add(normalLines[i]);

			}
		} else if (gameLevel == 1) {

			for (int i=0; i<normalLines.Length; i++) {
				
				temp.Add(i);
				lines.Add(normalLines[i]);
				
			}

			for (int i=0; i<hardLines.Length; i++) {
				
				// Hard indices follow the normal ones in lines, so with 3 normal blocks the first
				// hard block gets index 3.
				temp.Add(i + normalLines.Length);
				lines.Add(hardLines[i]);
				
			}
		} else if(gameLevel >= 2) {

			for (int i=0; i<hardLines.Length; i++) {
				
				temp.Add(i);
				lines.Add(hardLines[i]);
			}
		}


		gameLevel += 1;
		

		
		// The loop has no increment and ends once temp is empty; drawing without replacement
		// yields a random permutation of the indices.
		for (int i=0; i<temp.Count;) {
			int index = Random.Range(0, temp.Count);
			listPopIndex.Add(temp[index]);
			temp.RemoveAt(index);
		}

	}

	/// <summary>
	/// Toggles per placed block so that coins appear on every other block.
	/// </summary>
	int createCount = 0;

	public int offset = 0;

	public void CreateNewLine(int score)
	{
        
		OutLine();

		int offsetScore = score + offset;

		// Adds nothing until the player's score plus offset reaches the end of the layout.
		if (_lastLineIndex > offsetScore)
			return;
		
		GameObject objectToSpawn = null;
		
		if (addCount == 0){
            if (debug)
                objectToSpawn = Spawner.Spawn(lines[0]);
            else
                objectToSpawn = Spawner.Spawn(lines[listPopIndex[0]]);
            addCount++;
						
		} else {

			bool useEasyObstacle = true;

			addCount++;
			
			// Below row 54 the cycle runs 1, 2, 0 (two fillers per pattern block); below 108 it
			// runs 1, 2, 3, 0; beyond that it runs 1, 2, 3, 4, 0 with hard fillers.
			if (_lastLineIndex < 54 ) {
				addCount = addCount % 3;
			} else if (_lastLineIndex < 108) {
				addCount = addCount % 4;
			} else {
				addCount = addCount % 5;
				useEasyObstacle = false;
			}

            if (debug)
                objectToSpawn = Spawner.Spawn(filerLines[0]);
            else if (useEasyObstacle)
                objectToSpawn = Spawner.Spawn(filerLines[Random.Range(0, filerLines.Length)]);
            else
            {
                objectToSpawn = Spawner.Spawn(hardfilerLines[Random.Range(0, hardfilerLines.Length)]);
            }

        }

        if (objectToSpawn != null) {
			createCount += 1;
			createCount %= 2;
			LineBlock newLine = objectToSpawn.GetComponent<LineBlock>();
			// createCount alternates 1, 0, 1, so a coin is spawned on every second block, or on
			// all of them in debug mode.
			newLine.Init (_lastLineIndex, debug || createCount == 1);
			listObject.Add (newLine);
			_lastLineIndex += newLine.lineCount;

			// The shuffle entry is consumed only right after a pattern block was placed, when
			// addCount is 1.
			if(listPopIndex.Count > 0 && addCount == 1)
				listPopIndex.RemoveAt (0);

			if (listPopIndex.Count <= 0) {
				GenerateRandomMap (false);
			}
		}
		
	}
	
	void OutLine()
	{
		if(listObject.Count <= 0)
			return;

		// The oldest block is recycled only once the player is at least 15 units from it along z,
		// and at most one per call.
		if(Mathf.Abs(Player.instance.transform.position.z - listObject[0].transform.position.z) < 15)
			return;
        Spawner.Disable(listObject[0].gameObject);
        listObject.RemoveAt(0);
    }
}
