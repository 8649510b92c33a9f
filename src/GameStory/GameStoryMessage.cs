/*
 * Plain data holders for story code. StoryPlayData carries a video resource name and time for the
 * ui_story_video notification, and WordsPos tracks one untagged text segment while TypeWriter
 * reveals it.
 */
using System.Collections.Generic;
using UnityEngine;
using HutongGames.PlayMaker;

namespace GameStory
{
    public class GameStoryData
    {
        public int _stroy_id;
        public GameObject _obj;
        public PlayMakerFSM _fsm;
        public List<int> _storys;
        /// <summary>
        /// Initialises _storys here, so the list is non-null on any freshly built instance.
        /// </summary>
        public GameStoryData()
        {
            _storys = new List<int>();
        }
    }

    public class StoryPlayData
    {
        public string _res;
        public float _time;
    }

    public class StoryShakeData
    {
        public StoryShakeType _type;
        public StoryShake _shake;
        public float _space_time;
        public float _shake_time;
        public float _total_time;
    }

    public class StoryCameraMoveData
    {
        public Vector3 _end_pos;
        public float _move_time;
    }

    public class WordsPos
    {
        public string _str;
        /// <summary>
        /// Start offset of this segment in the full tagged string; TypeWriter inserts characters at
        /// _index + _read_pos.
        /// </summary>
        public int _index;
        /// <summary>
        /// Count of this segment's characters already inserted, starting at 0 for each new
        /// WordsPos.
        /// </summary>
        public int _read_pos;
    }
}
