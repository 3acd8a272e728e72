/*
 * Holds flat and percent attribute bonuses keyed by name. A gain is add + baseValue * percent /
 * 100, and a missing key counts as 0. Example: add 5, percent 20 and base 50 give 15; the int
 * version truncates the result.
 */
using System.Collections.Generic;

public class SkillAttrCharGain {
	public Dictionary<string, float> attrAdd = new Dictionary<string, float>();
	public Dictionary<string, float> attrAddPercent = new Dictionary<string, float>();

	public float GetAttrGain(string attrName, float baseValue) {
		float add = 0f;
		float rate = 0f;

		attrAdd.TryGetValue(attrName, out add);
		attrAddPercent.TryGetValue(attrName, out rate);

		return add + baseValue * (rate / 100f);
	}

	public int GetAttrGainInt(string attrName, int baseValue) {
		float add = 0f;
		float rate = 0f;

		attrAdd.TryGetValue(attrName, out add);
		attrAddPercent.TryGetValue(attrName, out rate);

		return (int)(add + baseValue * (rate / 100f));
	}

	public void Clear() {
		attrAdd.Clear();
		attrAddPercent.Clear();
	}
}
