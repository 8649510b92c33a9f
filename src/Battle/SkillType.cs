namespace Battle
{
	/// <summary>
	/// Skill categories: ActorActive is clicked in the panel, the Passiv kinds are passive, and
	/// Skil2 and Action are cast by code only.
	/// </summary>
	public enum SkillType : int
	{
		ActorActive = 1,
		ActorPassiv = 2,
		TrumpPassiv = 3,
		PetPassive = 4,
		Skil2 = 5,
		Action = 6
	}
}
