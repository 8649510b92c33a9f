/*
 * Holds a player's id, name and level, with Level virtual so subclasses may override it.
 */
using NetProtocal;
using TDStruct;

namespace Assets.Game.Proxy.Player
{
    public class BasePlayerInfo
    {
        public long id;
		public string name;
        protected int _level;
        public virtual int Level
        {
            get { return _level; }
            set
            {
                _level = value;
            }
        }

    }
}
