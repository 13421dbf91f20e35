using System.Reflection;

[assembly: AssemblyFileVersionAttribute( "1.7.1166.24703" )] 
[assembly: AssemblyVersionAttribute( "1.7.1166.24703" )]
