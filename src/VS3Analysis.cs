/*
 * Compares the two sides over three indexed lanes for AI decisions. Analysis fills a ChlForce per
 * index for each side from the unit lists. It then derives a normalised advantage per index, the
 * indices of best and worst advantage, and the indices where the opponent is strongest or leads
 * most. It also builds riskChl from position and advantage thresholds, and sneakRaidChls from
 * indices with no counted opponent units. ToText prints riskChl.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

class VS3Analysis {
	public int mostAdv;
	public int leastAdv;

	// 对方战舰最强的部分
	public int mostEnemyPoint;
	// 对方战舰和我方战舰差距最大
	public int mostEnemyPointDiff;

	public ChlForce[] myData = new ChlForce[3];
	public ChlForce[] oppData = new ChlForce[3];

	/// <summary>
	/// 我方优势 = (my - opp) / (my + opp)
	/// </summary>
	public float[] adv = new float[3];
	public List<int> riskChl = new List<int>();
	public List<int> sneakRaidChls = new List<int>();

	public VS3Analysis() {
		for (int ii = 0; ii < myData.Length; ii++) {
			myData[ii] = new ChlForce();
		}
		for (int ii = 0; ii < oppData.Length; ii++) {
			oppData[ii] = new ChlForce();
		}
	}

	public void Analysis(CibaLinkedList<VSUnitAI>[] myChlUnits, CibaLinkedList<VSUnitAI>[] oppChlUnits) {
		for (int ii = 0; ii < myData.Length; ii++) {
			myData[ii].Calc(myChlUnits[ii], true);
		}
		for (int ii = 0; ii < oppData.Length; ii++) {
			oppData[ii].Calc(oppChlUnits[ii], false);
		}
		for (int ii = 0; ii < adv.Length; ii++) {
            // Both sides at zero would divide by zero, so that case counts as even. Example: my 10
            // and opp 30 give -20/40 = -0.5.
            if (myData[ii].point == 0 && oppData[ii].point == 0) {
                adv[ii] = 0;
            }
            else {
                adv[ii] = (myData[ii].point - oppData[ii].point);
                adv[ii] /= myData[ii].point + oppData[ii].point;
            }
		}
		// Strict comparisons keep the lowest index on ties. The -1 sentinel makes index 0 the
		// starting candidate.
		mostAdv = leastAdv = -1;
		float fMost = 0;
		float fLeast = 0;
		for (int ii = 0; ii < adv.Length; ii++) {
			if (mostAdv == -1 || fMost < adv[ii]) {
				mostAdv = ii;
				fMost = adv[ii];
			}
			if (leastAdv == -1 || fLeast > adv[ii]) {
				leastAdv = ii;
				fLeast = adv[ii];
			}
		}
		// Each stays -1 when no opponent point exceeds 0, or when the opponent leads nowhere.
		mostEnemyPoint = mostEnemyPointDiff = -1;
		int iMostPoint = 0;
		int iMostPointDiff = 0;
		for (int ii = 0; ii < myData.Length; ii++) {
			if (oppData[ii].point > iMostPoint) {
				iMostPoint = oppData[ii].point;
				mostEnemyPoint = ii;
			}
			if (oppData[ii].point - myData[ii].point > iMostPointDiff) {
				iMostPointDiff = oppData[ii].point - myData[ii].point;
				mostEnemyPointDiff = ii;
			}
		}

		int rr = 0;
		riskChl.Clear();
		// A random start index with modulo wrap visits each of the three indices once, only
		// changing the order of insertion.
		rr = UnityEngine.Random.Range(0, oppData.Length);
		for (int ii = 0; ii < 3; ii++) {
			// 平均位置高
			if (oppData[rr].averageDisRate > 0.7f)
			// 我方优势低
			if (adv[rr] <= -0.25f)
			if (oppData[rr].point - myData[rr].point >= 4)
			if (!riskChl.Contains(rr))
			{
				riskChl.Add(rr);
			}
			rr = (rr + 1) % oppData.Length;
		}
		rr = UnityEngine.Random.Range(0, oppData.Length);
		// Second pass: a far-forward single unit plus a larger deficit. Example: my 6 and opp 12
		// give adv -0.333 and a lead of 6, which passes if maxDisRate is above 0.85.
		for (int ii = 0; ii < 3; ii++) {
			// 最高位置高
			if (oppData[rr].maxDisRate > 0.85f)
			// 我方优势低
			if (adv[rr] <= -0.333f)
			if (oppData[rr].point - myData[rr].point >= 4)
			if (!riskChl.Contains(rr)) {
				riskChl.Add(rr);
			}
			rr = (rr + 1) % oppData.Length;
		}

		// Orders risky indices by ascending advantage, so the worst one comes first.
		riskChl.Sort(sm);
		// 空虚(对方无人)
		this.sneakRaidChls.Clear();
		// Not sorted afterwards, so the random start decides the order of the empty indices.
		rr = UnityEngine.Random.Range(0, oppData.Length);
		for (int ii = 0; ii < oppData.Length; ii++) {
			if (oppData[rr].count == 0) {
				this.sneakRaidChls.Add(rr);
			}
			rr = (rr + 1) % oppData.Length;
		}
	}

	public string ToText() {
		string text = string.Empty;
		text += "危险路:";
		for (int ii = 0; ii < riskChl.Count; ii++) {
			text += riskChl[ii].ToString(string.Empty) + ",";
		}
		text += "\n";
		return text;
	}

	/// <summary>
	/// Comparator for riskChl; it never returns 0.
	/// </summary>
	int sm(int x, int y) {
		return adv[x] < adv[y] ? -1 : 1;
	}

	public class ChlForce {
		public int point;
		public int count;
		/// <summary>
		/// 兵力位置,此项值越高,表示距离对手越进,所在兵力越靠前
		/// </summary>
		public float maxDisRate;
		public float averageDisRate;

		/// <summary>
		/// Skips null, special and isOtherUnit entries. Custom units score 30 points, and others
		/// score their rounded configured strength. Each y maps linearly to 0 at min and 1 at max,
		/// with the opponent's bounds negated so both sides are measured alike. maxDisRate starts
		/// at 0, so negative rates never lower it. With count 0, averageDisRate stays 0.
		/// </summary>
		public void Calc(CibaLinkedList<VSUnitAI> units, bool isMine) {
			count = 0;
			maxDisRate = 0;
			averageDisRate = 0;
			point = 0;
			float fAverage = 0;
			float min = isMine ? VSConst.battleVSStartPosY : -VSConst.battleVSStartPosY;
			float max = isMine ? -VSConst.battleVSBasePosY : VSConst.battleVSBasePosY;
			foreach (var uu in units) {
				if (uu == null) {
					continue;
				}
				if (uu.unit.isSpecial) {
					continue;
				}
				if (uu.isOtherUnit) {
					continue;
				}
				count++;
				float rate = (uu.unit.transform.position.y - min) / (max - min);
				fAverage += rate;
				if (rate > this.maxDisRate) {
					this.maxDisRate = rate;
				}
				if (uu.unit.unitClass == UnitClass.Custom) {
					point += 30;
				}
				else {
					point += Mathf.RoundToInt(VSUnitConfigDefine.Get(uu.unit.unitName).strength);
				}
			}
			if (count > 0) {
				averageDisRate = fAverage / count;
			}
		}
	}
}
