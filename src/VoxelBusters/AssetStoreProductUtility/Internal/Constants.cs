using UnityEngine;

namespace VoxelBusters.AssetStoreProductUtility.Internal
{
	internal class Constants : MonoBehaviour 
	{
		#region Constants
		
		internal const string						kCopyrights						= "Copyright © 2015 Voxel Busters Interactive LLP. All rights reserved.";

		// Button configurations
		internal const string						kButtonSkipVersion				= "Skip";
		/// <summary>
		/// Two download routes: the Asset Store page or a direct download.
		/// </summary>
		internal const string						kButtonDownloadFromAssetStore	= "Go To Asset Store";
		internal const string						kButtonDownloadFromOurServer	= "Download";

		#endregion
	}
}
