// The tests share singletons, the engine stand-in's player loop and process settings: one at a time.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]
