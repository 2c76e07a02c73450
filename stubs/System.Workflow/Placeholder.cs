namespace System.Workflow { }
