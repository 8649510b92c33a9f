namespace NetProtocal {
}
