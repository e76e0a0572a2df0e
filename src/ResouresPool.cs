/*
 * Keeps four shared materials. Each is loaded from its fixed resource path on first access and
 * then reused, so callers share one material object per kind for the life of the singleton.
 */
using UnityEngine;

public class ResouresPool : Singleton<ResouresPool>
{
	private Material _BlueItemMaterial;
	private Material _GreenItemMaterial;
	private Material _GoldMaterial;
	private Material _SilverMaterial;

	public ResouresPool()
	{
	}

	public Material BlueItemMaterial{
		get{ 
			// If loading yields null, the field stays null and the next read tries again.
			if (_BlueItemMaterial == null) { 
				_BlueItemMaterial = ResourceUtils.LoadMeterial("Atlas/Common/Material/BlueMainItem");
			}
			return _BlueItemMaterial; 
		}
	} 
	public Material GreenItemMaterial{
		get{ 
			if (_GreenItemMaterial == null) { 
				_GreenItemMaterial = ResourceUtils.LoadMeterial("Atlas/Common/Material/GreenMainItem");
			}
			return _GreenItemMaterial; 
		} 
	}
	public Material GoldMaterial{
		get{ 
			if (_GoldMaterial == null) { 
				_GoldMaterial = ResourceUtils.LoadMeterial("Atlas/Common/Material/GoldMaterial");
			}
			return _GoldMaterial; 
		} 
	}
	public Material SilverMaterial{
		get{ 
			if (_SilverMaterial == null) { 
				_SilverMaterial = ResourceUtils.LoadMeterial("Atlas/Common/Material/SilverMaterial");
			}
			return _SilverMaterial; 
		} 
	}


}
