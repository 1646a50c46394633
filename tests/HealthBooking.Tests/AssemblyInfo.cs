// The settings the brokers read and the stand-in host's activity stack are process-wide.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]
