/*
 * Plain data holders for guide progress: group conditions and sub-step finish conditions are built
 * from integer type codes and string parameters. The save record keeps the finished sub-step ids,
 * which round-trip through a comma-separated string via GetSubList and SetSubList.
 */
using TDStruct;
using System.Collections.Generic;
using System;

namespace GuideStruct
{

    public class GuideCache
    {
        public string _opened_ui;
    }

    public class GuideGroupCondition
    {
        public ConditionType _type;
        public string _para;
        public GuideGroupCondition(int p_type ,string p_para)
        {
            _type = (ConditionType)p_type;
            _para = p_para;
        }
    }

    public class GuideSubState
    {
        public int _id;
        public bool _finish;
        public int _next;
    }

    public class GuideSubCondition
    {
        public GuideFinishType _type;
        public string _para;
        public GuideSubCondition(int p_type, string p_para)
        {
            _type = (GuideFinishType)p_type;
            _para = p_para;
        }
    }

    public class GuideSaveItem
    {
        public int _group_id;
        public List<int> _finish_sub_list;
        public int _version;
        public GuideSaveItem()
        {
            _finish_sub_list = new List<int>();
        }

        public string GetSubList()
        {
            // Each id is followed by a comma, so a list of [3, 7] gives "3,7," and an empty list
            // gives an empty string.
            string progress = string.Empty;
            for(int i = 0; i < _finish_sub_list.Count; ++i)
            {
                progress += _finish_sub_list[i];
                progress += ",";
            }
            return progress;
        }

        public void SetSubList(string p_progress)
        {
            // The list is replaced rather than merged.
            _finish_sub_list.Clear();
            // RemoveEmptyEntries drops the trailing comma that GetSubList writes, so "3,7," reads
            // back as [3, 7]. An unparsable entry still adds 0, because TryParse leaves id at 0.
            string[] sub_finishs = p_progress.Split(new char[]{ ',' }, StringSplitOptions.RemoveEmptyEntries);

            for(int i = 0; i < sub_finishs.Length; ++i)
            {
                if(string.IsNullOrEmpty(sub_finishs[i]))
                    continue;
                int id = 0;
                int.TryParse(sub_finishs[i], out id);
                _finish_sub_list.Add(id);
            }

        }
    }

    public class GuideTable
    {
        public GuideSaveItem _linear;
        public List<GuideSaveItem> _nonlinear;
    }

}
