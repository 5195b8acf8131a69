// Stand-in for the Unity engine: the UnityEngineInternal namespace, which converted scripts import but do not use.
namespace UnityEngineInternal
{
	public static class Reproduction { }
}
