/*
 * Declares a class with an empty constructor and no fields or methods.
 */
using Assets.Game.Proxy.Player;
using NetProtocal;
using TDStruct;

class OtherPlayerProxy {

    public OtherPlayerProxy()
    {
    }
}
