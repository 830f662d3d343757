using Xunit;

// The engine stand-in is static (scene, PlayerPrefs, Time), so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
