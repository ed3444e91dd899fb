// Stand-in for the Fyber ad SDK: only the namespace that ScratchOffManager's `using Fyber;` names.
namespace Fyber
{
	internal static class FyberStandIn { }
}
