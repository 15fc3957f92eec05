// The Realm stand-in and Xamarin.Forms' Application.Current are one per process, so tests run one
// at a time.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]
