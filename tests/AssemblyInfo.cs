using Xunit;

// The engine stand-in is global state (scenes, time, Application), so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
