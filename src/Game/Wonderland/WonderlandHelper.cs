/*
 * An empty class with only a default constructor, holding no state or behaviour.
 */
using UnityEngine;
using Game.Wonderland.Event;

namespace Game.Wonderland
{
    class WonderlandHelper
    {
        public WonderlandHelper()
        {

        }
    }
}
