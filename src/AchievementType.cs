/// <summary>
/// The member names serve as the identifiers. The trailing comments are their only readable labels,
/// and ToString returns the name.
/// </summary>
public enum AchievementType
{
	CgkIouXy1LAcEAIQAQ, // PET5
	CgkIouXy1LAcEAIQBA,	// FREEDOM_STEPS
	CgkIouXy1LAcEAIQEg,	// BEST_SERVE
	CgkIouXy1LAcEAIQKA, // Collector
	CgkIouXy1LAcEAIQKw,	// ClashColector
	CgkIouXy1LAcEAIQHg,	// magnet
	CgkIouXy1LAcEAIQDw, // magicClock
	CgkIouXy1LAcEAIQFQ, // bomb
	CgkIouXy1LAcEAIQJQ,	// spike
	CgkIouXy1LAcEAIQLg,	// stars
	CgkIouXy1LAcEAIQHA, //BIG
	CgkIouXy1LAcEAIQIg, // freezing
	CgkIouXy1LAcEAIQGA, // rage
	CgkIouXy1LAcEAIQMQ,	// stamina
	CgkIouXy1LAcEAIQHw //candy trio
}
