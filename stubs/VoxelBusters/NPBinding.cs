// Stand-in for VoxelBusters Native Plugins' NPBinding: the entry to the phone services, each a plain
// stand-in here. Reset() makes them all new and drops the billing listeners (for tests that run the
// game more than once in one process).
namespace VoxelBusters.NativePlugins
{
	public static class NPBinding
	{
		public static NotificationService NotificationService { get; private set; }
		public static Billing Billing { get; private set; }
		public static GameServices GameServices { get; private set; }
		public static Sharing Sharing { get; private set; }

		static NPBinding() { Make(); }

		static void Make()
		{
			NotificationService = new NotificationService();
			Billing = new Billing();
			GameServices = new GameServices();
			Sharing = new Sharing();
		}

		public static void Reset()
		{
			Make();
			Billing.ClearEvents();
		}
	}
}

namespace VoxelBusters.NativePlugins.Demo
{
	// Stand-in for the plugin's demo base for features that are switched off: an empty behaviour.
	public class NPDisabledFeatureDemo : UnityEngine.MonoBehaviour
	{
	}
}
