using Xunit;

// The platform's application, session, services and store are process-wide, and so are the forms.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
