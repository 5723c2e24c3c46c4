// Stand-in for the game's ads plug-in: how a rewarded video ended.
public enum RewardVideoResults {
	Completed,
	Skipped,
	Failed
}
