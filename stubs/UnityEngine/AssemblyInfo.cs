// Stand-in for the Unity engine: the plug-in stand-ins deliver their callbacks through its messages.
[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("Plugins")]
