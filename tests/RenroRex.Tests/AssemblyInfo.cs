// The host's settings (Global) and the project look-ups (SCProjectCollections) are static, so the
// tests run one at a time.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]
