// The game keeps static singletons and flags, so tests run one at a time.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]
