/*
 * Stores named float and string parameters on a GameObject. The static helpers fetch the
 * BLEEDParameters component and match names case-insensitively, taking the first match. A missing
 * object, component, list, name or index gives 0, string.Empty or null, or does nothing at all.
 */
using UnityEngine;

[System.Serializable]
public class BLEEDParam {
	public string name = "Param Name";
	public float value = 0;
	public string stringValue = string.Empty;
	
	/// <summary>
	/// Returns a new instance holding the same name, value and string, so changes to the clone's
	/// fields leave this one unchanged.
	/// </summary>
	public virtual BLEEDParam Clone()
	{
		BLEEDParam bleedParam = new BLEEDParam();
		
		bleedParam.name = name;
		bleedParam.value = value;
		bleedParam.stringValue = stringValue;
		
		return bleedParam;
	}

}


[System.Serializable]
public class BLEEDParameters : UnityEngine.MonoBehaviour {
	
	public BLEEDParam[] BLEEDParameterList;
	
	public static float GetValueByName(GameObject obj, string name ) {
		// Both sides are lowercased, so "Speed" finds "speed". A null name or a list entry with a
		// null name throws here or at the comparison.
		name = name.ToLower();
		float retval = 0;
		if(obj)
		{
			BLEEDParameters @params = obj.GetComponent(typeof(BLEEDParameters)) as BLEEDParameters;
			if (@params && @params.BLEEDParameterList != null)
			{
				foreach(BLEEDParam param in @params.BLEEDParameterList)
				{
					if(param.name.ToLower() == name)
					{
						retval = param.value;
						break;
					}
				}
			}
		}
		// Gives 0 when nothing matches, so an absent name looks the same as a stored 0.
		return retval;
	}
	
	public static void SetValueByName(GameObject obj, string name, float value ) {
		name = name.ToLower();
		if(obj)
		{
			BLEEDParameters @params = obj.GetComponent(typeof(BLEEDParameters)) as BLEEDParameters;
			if (@params && @params.BLEEDParameterList != null)
			{
				foreach(BLEEDParam param in @params.BLEEDParameterList)
				{
					if(param.name.ToLower() == name)
					{
						param.value = value;
						break;
					}
				}
			}
		}
	}

	/// <summary>
	/// An out-of-range index is ignored; an index of 2 on a list of length 2 changes nothing.
	/// </summary>
	public static void SetValueByIndex(GameObject obj, int index, float value ) {
		if(obj)
		{
			BLEEDParameters @params = obj.GetComponent(typeof(BLEEDParameters)) as BLEEDParameters;
			if (@params && @params.BLEEDParameterList != null && index >= 0 && index < @params.BLEEDParameterList.Length )
			{
				@params.BLEEDParameterList[index].value = value;
			}
		}
	}

	public static string GetStringValueByName(GameObject obj, string name ) {
		name = name.ToLower();
		string retval = string.Empty;
		if(obj)
		{
			BLEEDParameters @params = obj.GetComponent(typeof(BLEEDParameters)) as BLEEDParameters;
			if (@params && @params.BLEEDParameterList != null)
			{
				foreach(BLEEDParam param in @params.BLEEDParameterList)
				{
					if(param.name.ToLower() == name)
					{
						retval = param.stringValue;
						break;
					}
				}
			}
		}
		// Gives string.Empty when nothing matches.
		return retval;
	}
	
	public static void SetStringValueByName(GameObject obj, string name, string stringValue ) {
		name = name.ToLower();
		if(obj)
		{
			BLEEDParameters @params = obj.GetComponent(typeof(BLEEDParameters)) as BLEEDParameters;
			if (@params && @params.BLEEDParameterList != null)
			{
				foreach(BLEEDParam param in @params.BLEEDParameterList)
				{
					if(param.name.ToLower() == name)
					{
						param.stringValue = stringValue;
						break;
					}
				}
			}
		}
	}

	public static void SetStringValueByIndex(GameObject obj, int index, string stringValue ) {
		if(obj)
		{
			BLEEDParameters @params = obj.GetComponent(typeof(BLEEDParameters)) as BLEEDParameters;
			if (@params && @params.BLEEDParameterList != null && index >= 0 && index < @params.BLEEDParameterList.Length )
			{
				@params.BLEEDParameterList[index].stringValue = stringValue;
			}
		}
	}
	
	/// <summary>
	/// Returns the component's own array, so edits to its elements change the component's
	/// parameters.
	/// </summary>
	public static BLEEDParam[] GetParameters(GameObject obj) {
		BLEEDParam[] retval = null;
		if(obj)
		{
			BLEEDParameters @params = obj.GetComponent(typeof(BLEEDParameters)) as BLEEDParameters;
			if (@params && @params.BLEEDParameterList != null)
			{
				retval = @params.BLEEDParameterList;
			}
		}
		return retval;
	}
	
	public static void SetParameters(GameObject obj, BLEEDParam[] @params) {
		if(obj)
		{
			BLEEDParameters bleedParams = obj.GetComponent(typeof(BLEEDParameters)) as BLEEDParameters;
			// The array is replaced only when a list already exists. The caller's array is stored
			// as it is, so later changes to it show up on the component.
			if (bleedParams && bleedParams.BLEEDParameterList != null)
			{
				bleedParams.BLEEDParameterList = @params;
			}
		}
	}
	
}
