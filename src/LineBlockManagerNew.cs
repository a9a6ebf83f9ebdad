/*
 * Loads map block templates at startup and streams them ahead of the player as a queue of
 * LineBlock instances. InitDatas loads the templates from a platform-specific source and registers
 * them with Spawner. InitLines then resets the track and places a start block, an optional
 * tutorial block and two main blocks. CreateNewLine is then called with the score; it retires the
 * oldest block and appends one block when the track end is close, alternating main blocks from a
 * shuffled index queue with filler blocks. _lastLineIndex marks where the next block begins, and
 * Awake runs InitDatas before any of this.
 */
using UnityEngine;
using System.Linq;
using System.Collections.Generic;
using System.IO;

public class LineBlockManagerNew : MonoBehaviour
{
    public static LineBlockManagerNew instance { get; private set; }

    private void Awake()
    {
        instance = this;
        InitDatas();
    }

    public GameObject startlines;
    public GameObject tutorial;
    public GameObject[] normalLines;
    public GameObject[] hardLines;
    public GameObject[] filerLines;
    public GameObject[] hardfilerLines;

    public TextAsset[] textFiles;
    public TextAsset[] textFilesFiler;

    public List<GameObject> lines = new List<GameObject>();

    /// <summary>
    /// Spawned blocks in track order; index 0 is the oldest and the only one OutLine looks at.
    /// </summary>
    List<LineBlock> listObject = new List<LineBlock>();
    /// <summary>
    /// Queue of indices into `lines` for upcoming main blocks, front at index 0, refilled by
    /// GenerateRandomMap.
    /// </summary>
    List<int> listPopIndex = new List<int>();

    public bool debug = false;

    private int gameLevel = 0;
    /// <summary>
    /// Position in the main/filler cycle: 0 means the next block is a main block, 1 means a main
    /// block was just placed.
    /// </summary>
    private int addCount;
    /// <summary>
    /// Flips between 0 and 1 on each block from CreateNewLine, so the second LineBlock.Init
    /// argument is true on alternate blocks.
    /// </summary>
    private int createCount;
    public int offset;
    /// <summary>
    /// Line index where the next block starts; each placed block advances it by its lineCount,
    /// starting from -8 after a reset.
    /// </summary>
    private int _lastLineIndex = -8;
    public int lastLineIndex
    {
        get
        {
            return _lastLineIndex;
        }
    }

    /// <summary>
    /// Returns every tracked block to Spawner and resets the start index; the pick queue and the
    /// counters are left as they are.
    /// </summary>
    public void ReleaseAllLines()
    {
        _lastLineIndex = -8;
        for (int i = 0; i < listObject.Count; ++i)
        {
            var lb = listObject[i];
            Spawner.Disable(lb.gameObject);
        }
        listObject.Clear();
    }

    public void InitDatas()
    {
        int arg = 0;
        List<GameObject> normalLinesAmt = new List<GameObject>();
        List<GameObject> filerLinesAmt = new List<GameObject>();
        // Each branch fills the two lists from its own source; on any other platform they stay
        // empty, so all four arrays end up empty.
        if (Application.platform == RuntimePlatform.Android)
        {
            Debug.Log("slkdjflsjdflksjdfkljsdklfsj");
            string path = Application.streamingAssetsPath + "/";
            foreach (string item in Directory.GetFiles(path))
            {
                // Keeps paths containing "bytes" but skips Unity .meta sidecars; MapCreator gets
                // the name without its extension.
                if (item.Contains("bytes") && !item.Contains("bytes.meta"))
                {
                    var fileName = Path.GetFileNameWithoutExtension(item);
                    var mapLine = MapCreator.instance.LoadMapData(path, fileName);
                    // Loaded templates are parked away from the track, 20 units apart along -z
                    // from z = -100, so the third lands at z = -140.
                    mapLine.transform.position = Vector3.back * 100 + Vector3.back * arg * 20;
                    normalLinesAmt.Add(mapLine);
                    ++arg;
                }
            }
            arg = 0;
            path = Application.streamingAssetsPath + "/FilerLines/";
            foreach (string item in Directory.GetFiles(path))
            {
                if (item.Contains("bytes") && !item.Contains("bytes.meta"))
                {
                    var fileName = Path.GetFileNameWithoutExtension(item);
                    var mapLine = MapCreator.instance.LoadMapData(path, fileName);
                    // Filler templates sit at x = 50, only 2 units apart along -z from z = -100.
                    mapLine.transform.position = Vector3.right * 50 + Vector3.back * 100 + Vector3.back * arg * 2;
                    filerLinesAmt.Add(mapLine);
                    ++arg;
                }
            }
        }
        else if (Application.platform == RuntimePlatform.WindowsEditor)
        {
            Debug.Log("Editor Editor Editor Editor Editor Editor Editor Editor Editor Editor ");
            string path = Application.dataPath + "/Resources/TileData/";
            foreach (string item in Directory.GetFiles(path))
            {
                if (item.Contains("bytes") && !item.Contains("bytes.meta"))
                {
                    var fileName = Path.GetFileNameWithoutExtension(item);
                    // MapCreator gets the folder as written under Resources, not the full path
                    // enumerated above.
                    var mapLine = MapCreator.instance.LoadMapData("TileData/", fileName);
                    mapLine.transform.position = Vector3.back * 100 + Vector3.back * arg * 20;
                    normalLinesAmt.Add(mapLine);
                    ++arg;
                }
            }
            arg = 0;
            path = Application.dataPath + "/Resources/TileData/FilerLines/";
            foreach (string item in Directory.GetFiles(path))
            {
                if (item.Contains("bytes") && !item.Contains("bytes.meta"))
                {
                    var fileName = Path.GetFileNameWithoutExtension(item);
                    var mapLine = MapCreator.instance.LoadMapData("TileData/FilerLines/", fileName);
                    mapLine.transform.position = Vector3.right * 50 + Vector3.back * 100 + Vector3.back * arg * 2;
                    filerLinesAmt.Add(mapLine);
                    ++arg;
                }
            }
        }

        else if (Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.OSXPlayer || Application.platform == RuntimePlatform.OSXEditor)
        {
            Debug.Log("==============================================================");
            arg = 0;
            // Here templates come from TextAssets set in the inspector instead of a directory
            // scan.
            foreach (var item in textFiles)
            {
                var mapLine = MapCreator.instance.LoadMapData(item, item.name);
                mapLine.transform.position = Vector3.back * 100 + Vector3.back * arg * 20;
                normalLinesAmt.Add(mapLine);
                ++arg;
            }
            arg = 0;
            foreach (var item in textFilesFiler)
            {
                var mapLine = MapCreator.instance.LoadMapData(item, item.name);
                mapLine.transform.position = Vector3.right * 50 + Vector3.back * 100 + Vector3.back * arg * 2;
                filerLinesAmt.Add(mapLine);
                ++arg;
            }
        }

        // The hard arrays hold the same loaded objects as the normal and filler arrays.
        normalLines = normalLinesAmt.ToArray();
        hardLines = normalLinesAmt.ToArray();
        filerLines = filerLinesAmt.ToArray();
        hardfilerLines = filerLinesAmt.ToArray();

        // Each template is registered with Spawner with a per-group count: 2 for main blocks, 50
        // for fillers, 15 for hard fillers.
        for (int i = 0; i < normalLines.Length; i++)
        {
            Spawner.Register(normalLines[i], 2, ObjectCache.Type.Recycle);
        }
        for (int i = 0; i < hardLines.Length; i++)
        {
            Spawner.Register(hardLines[i], 2, ObjectCache.Type.Recycle);
        }
        for (int i = 0; i < filerLines.Length; i++)
        {
            Spawner.Register(filerLines[i], 50, ObjectCache.Type.Recycle);
        }
        for (int i = 0; i < hardfilerLines.Length; i++)
        {
            Spawner.Register(hardfilerLines[i], 15, ObjectCache.Type.Recycle);
        }
    }

    /// <summary>
    /// Blocks are chained by passing lastLineIndex to Init and then adding lineCount, so each Init
    /// must precede its += step.
    /// </summary>
    public void InitLines()
    {
        ReleaseAllLines();

        startlines = MapCreator.instance.GetStartField();
        GameObject instance = Spawner.Spawn(startlines);
        LineBlock t = instance.GetComponent<LineBlock>();
        t.Init(lastLineIndex, false);
        listObject.Add(t);
        _lastLineIndex += t.lineCount;

        // The tutorial block is inserted only when bestscore is 0.
        if (RecordManager.instance.bestscore == 0)
        {
            tutorial = MapCreator.instance.GetTutorialField();
            GameObject tutorialInstance = Spawner.Spawn(tutorial);
            LineBlock tutorialScript = tutorialInstance.GetComponent<LineBlock>();
            tutorialScript.Init(lastLineIndex, false);
            listObject.Add(tutorialScript);
            _lastLineIndex += tutorialScript.lineCount;
        }

        // Must run before the loop below, which reads the front of the fresh queue.
        GenerateRandomMap(true);

        // Places two main blocks; in debug the front is not removed, so both use the same index.
        for (int i = 1; i < 3; i++)
        {
            var a = Spawner.Spawn(lines[listPopIndex[0]]);
            var lb = a.GetComponent<LineBlock>();
            lb.Init(lastLineIndex, false);
            listObject.Add(lb);
            _lastLineIndex += lb.lineCount;
            if (!debug)
            {
                listPopIndex.RemoveAt(0);
            }
        }
    }

    /// <summary>
    /// 라인 섞기.
    /// </summary>
    private void GenerateRandomMap(bool init)
    {
        // With init the level returns to 0 and the queue is emptied; otherwise indices are
        // appended, which CreateNewLine does only once the queue is empty.
        if (init)
        {
            gameLevel = 0;
            listPopIndex.Clear();
        }
        lines.Clear();

        List<int> checkList = new List<int>();
        // Level 0 uses normal blocks and level 2 and above use hard ones. Level 1 uses normal then
        // hard, with hard indices offset by normalLines.Length: with 3 normal blocks, 0-2 are
        // normal and 3-5 hard.
        if (gameLevel == 0)
        {
            for (int i = 0; i < normalLines.Length; i++)
            {
                checkList.Add(i);
                lines.Add(normalLines[i]);
            }
        }
        else if (gameLevel == 1)
        {
            for (int i = 0; i < normalLines.Length; i++)
            {
                checkList.Add(i);
                lines.Add(normalLines[i]);
            }
            for (int i = 0; i < hardLines.Length; i++)
            {
                checkList.Add(i + normalLines.Length);
                lines.Add(hardLines[i]);
            }
        }
        else if (gameLevel >= 2)
        {
            for (int i = 0; i < hardLines.Length; i++)
            {
                checkList.Add(i);
                lines.Add(hardLines[i]);
            }
        }
        // Each call advances one level, so the initial call builds level 0, the first refill level
        // 1, and later refills level 2 and above.
        gameLevel++;

        // Each pass moves a random remaining index to the queue, giving a random permutation; the
        // loop ends because checkList loses one entry per pass.
        for(int i = 0; i < checkList.Count;)
        {
            int index = UnityEngine.Random.Range(0, checkList.Count);
            listPopIndex.Add(checkList[index]);
            checkList.RemoveAt(index);
        }
    }

    /// <summary>
    /// 카메라를 기준으로 일정 점수가 되면 무조건 새로 만든당...
    /// </summary>
    public void CreateNewLine(int score)
    {
        // Retires at most one old block per call before deciding whether to add one.
        OutLine();

        // At most one block is added per call, and only while the track end is within score +
        // offset: with offset 20 and score 10, blocks are added until _lastLineIndex exceeds 30.
        if (_lastLineIndex > score + offset)
            return;

        GameObject instance = null;

        // addCount 0 places a main block from the queue front, or always lines[0] in debug.
        if (addCount == 0)
        {
            if(debug)
            {
                instance = Spawner.Spawn(lines[0]);
            }
            else
            {
                instance = Spawner.Spawn(lines[listPopIndex[0]]);
            }
            ++addCount;
        }
        else
        {
            bool checkHardLine = true;
            ++addCount;

            if (_lastLineIndex < 54)
                addCount %= 3;
            else if (_lastLineIndex < 108)
                addCount %= 4;
            else
            {
                addCount %= 5;
                checkHardLine = false;
            }

            if (debug)
            {
                instance = Spawner.Spawn(filerLines[0]);
            }
            else if (checkHardLine)
            {
                instance = Spawner.Spawn(filerLines[UnityEngine.Random.Range(0, filerLines.Length)]);
            }
            else
            {
                instance = Spawner.Spawn(hardfilerLines[UnityEngine.Random.Range(0, hardfilerLines.Length)]);
            }
        }

        if (instance != null)
        {
            createCount++;
            createCount %= 2;
            LineBlock lb = instance.GetComponent<LineBlock>();
            lb.Init(lastLineIndex, debug || createCount == 1);
            listObject.Add(lb);
            _lastLineIndex += lb.lineCount;
            // A main block (addCount is 1 only right after one) drops the queue front. An empty
            // queue triggers the next shuffle at a higher level.
            if (listPopIndex.Count > 0 && addCount == 1)
            {
                listPopIndex.RemoveAt(0);
            }

            if (listPopIndex.Count <= 0)
            {
                GenerateRandomMap(false);
            }
        }
    }

    /// <summary>
    /// Disables the oldest block once the player is at least 15 units from it along z, in either
    /// direction.
    /// </summary>
    private void OutLine()
    {
        if (listObject.Count <= 0) return;

        if (Mathf.Abs(Player.instance.transform.position.z - listObject[0].transform.position.z) < 15)
            return;

        Spawner.Disable(listObject[0].gameObject);
        listObject.RemoveAt(0);
    }
}
