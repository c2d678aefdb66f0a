using Xunit;

// The app's ServiceLocator and SimpleIoc are process-wide, so test classes take turns.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
