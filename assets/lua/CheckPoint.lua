-- The start's check points: the key that signs them and the fields the client fills in.
CheckPoint = {
    md5Key = "checkpoint",
    platformID = "0",
    channelID = "0",
    accname = "",
}
