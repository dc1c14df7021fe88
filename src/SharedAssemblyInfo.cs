using System.Reflection;

[assembly: AssemblyCopyright("Copyright © Example Software 2021")]
[assembly: AssemblyFileVersion("1.0.0.0")]
[assembly: AssemblyInformationalVersion("1.0.0.0")]
