// The engine stand-in is one world per process: tests run one at a time, and every run, in this
// process or a started one, draws the same random numbers.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

internal static class Seed
{
    [System.Runtime.CompilerServices.ModuleInitializer]
    internal static void Fix() { System.Environment.SetEnvironmentVariable("UNITY_RANDOM_SEED", "1"); }
}
