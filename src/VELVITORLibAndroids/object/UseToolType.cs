/// <summary>
/// Two tool-use kinds: UseVipCard (zero) or UseChallengeBook (one).
/// </summary>
public enum UseToolType {
	UseVipCard,
	UseChallengeBook
}
