// Stand-in for the Unity engine (not Unity's code): the scripts only import this namespace, and a
// namespace exists in an assembly only through a type.
namespace UnityEngine.SocialPlatforms
{
	internal static class Namespace { }
}
