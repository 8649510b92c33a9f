/*
 * Builds a monster's stats from its config id: the id and level come from MonsterConfig, then the
 * base template is added and current hp filled.
 */
using Assets.Game.Proxy.Player;
using TDStruct;

namespace Assets.Game.Proxy.Player
{
    class MonsterInfo : BaseAttribInfo
    {
        public int id;

        public MonsterInfo(int cfgId)
        {
            id = cfgId;
            Level = Cfg.Monster_lv;
            RefreshAttrib();
        }

        public Monster Cfg
        {
            get { return Singleton<MonsterConfig>.instance.Get(id); } 
        }
        public void RefreshAttrib()
        {
            var cfg = Cfg;
            var baseAttrib = Singleton<BaseAttrTemplateConfig>.instance.Get(cfg.Base_attr_template_id);
            AddBaseAttribTemplate(baseAttrib);
            // A curHp of 0 counts as unset and takes full hp; calling RefreshAttrib again adds the
            // base template twice.
            curHp = curHp == 0 ? hp : curHp;
        }
    }
}
