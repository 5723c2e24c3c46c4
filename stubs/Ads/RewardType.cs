// Stand-in for the game's ads plug-in: what a rewarded video pays out.
public enum RewardType {
	Cash
}
