// The game keeps its state in statics (Core.Main, the player loop): its tests run one at a time.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]
