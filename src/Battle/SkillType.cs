namespace Battle
{
	/// <summary>
	/// Skill categories; only ActorActive is active, the rest are passive kinds.
	/// </summary>
	public enum SkillType : int
	{
		ActorActive = 1,
		ActorPassiv = 2,
		TrumpPassiv = 3,
		PetPassive = 4
	}
}
