/*
 * Toggles EasyTouch picking options and adds or removes layers 8, 9 and 10 in its 3D pickable
 * layer mask.
 */
using UnityEngine;
using HedgehogTeam.EasyTouch;

public class MultiLayerUI : MonoBehaviour 
{
	public void SetAutoSelect(bool value)
	{
		EasyTouch.SetEnableAutoSelect(value);
	}

	public void SetAutoUpdate(bool value)
	{
		EasyTouch.SetAutoUpdatePickedObject(value);
	}
	
	public void Layer1(bool value)
	{
		int mask = EasyTouch.Get3DPickableLayer();
		
		if (value)
		{
			// Sets bit 8 and leaves the other layers as they were; setting a bit that is already
			// set changes nothing.
			mask = mask | (1 << 8);
		}
		else
		{
			// The two complements clear the bit, because ~(~mask | bit) equals mask & ~bit: a mask
			// of 0b1_0000_0001 becomes 0b1. Layer2 and Layer3 do the same with bits 9 and 10.
			mask = ~mask;
			mask = ~(mask | (1 << 8));
		}
		EasyTouch.Set3DPickableLayer(mask);
	}
	
	public void Layer2(bool value)
	{
		int mask = EasyTouch.Get3DPickableLayer();
		
		if (value)
		{
			mask = mask | (1 << 9);
		}
		else
		{
			mask = ~mask;
			mask = ~(mask| (1 << 9));
		}
		EasyTouch.Set3DPickableLayer(mask);
	}

	public void Layer3(bool value)
	{
		int mask = EasyTouch.Get3DPickableLayer();
		
		if (value)
		{
			mask = mask | (1 << 10);
		}
		else
		{
			mask = ~mask;
			mask = ~(mask | (1 << 10));
		}
		EasyTouch.Set3DPickableLayer(mask);
	}
}
