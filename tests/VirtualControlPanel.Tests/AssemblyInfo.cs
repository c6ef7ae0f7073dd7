using Xunit;

// Several parts' tests listen on the fixed ports that the code names (8003, 502): run them one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
