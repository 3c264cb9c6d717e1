using Xunit;

// The command tests capture the console and the device tests share ports: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
