using System.IO;
using NetProtocal;
using ProtoBuf;
using Xunit;

public class ProtocolTests
{
    // The client and the server stand-in exchange these bodies: a required zero must still travel.
    [Fact]
    public void MessageBodySurvivesTheWire()
    {
        var stream = new MemoryStream();
        Serializer.Serialize(stream, new s2c_pvp_change_focus { battle_id = 0 });
        Assert.True(stream.Length > 0);
        stream.Position = 0;
        Assert.Equal(0, Serializer.Deserialize<s2c_pvp_change_focus>(stream).battle_id);
    }
}
