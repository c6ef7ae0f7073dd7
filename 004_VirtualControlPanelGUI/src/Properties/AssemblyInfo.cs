using System.Runtime.InteropServices;

// App.LockSingleInstance names the single-instance lock after this Guid.
[assembly: Guid("9c1dc1ae-a20b-4a9a-b17e-eae3f038f36f")]
