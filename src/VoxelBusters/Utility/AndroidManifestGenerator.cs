/*
 * Defines Feature, a value that pairs a manifest feature name with a flag saying whether the
 * feature is required.
 */
namespace VoxelBusters.Utility
{
	//--------------------------------------
	// AndroidManifestGenerator
	//--------------------------------------
	public class AndroidManifestGenerator 
	{
		/// <summary>
		/// Both properties have private setters, so their values are fixed by the constructor; a
		/// default Feature has a null name and Required set to false.
		/// </summary>
		public struct Feature
		{
			public Feature(string _name, bool _required) 
			{
				Name							= _name;
				Required						= _required;
			}

			//	Properties
			public string									Name							{ get; private set; }
			public bool										Required						{ get; private set; }
		}
	}
}
