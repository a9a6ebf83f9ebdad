/*
 * Subclasses NPDisabledFeatureDemo without adding members, so it behaves exactly like it.
 */
using UnityEngine;

namespace VoxelBusters.NativePlugins.Demo
{
	public class CloudServicesDemo : NPDisabledFeatureDemo
	{}
}
