// The library keeps its settings, action lists and throttle table in static fields and files in
// the base folder, so the tests run one at a time.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]
