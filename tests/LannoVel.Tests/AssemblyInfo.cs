using Xunit;

// The program's forms share one UI thread's state (Application.OpenForms, the MDI parent), so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
