/*
 * Stores a large value as a mantissa `number` and a unit step `per`. At per 0 the value is
 * `number` itself, kept below one million; at per 1 it is `number` times one million; each further
 * step multiplies by another thousand. Add, Minus and Times change this instance in place, return
 * it for chaining, and then call balancePer or fixPer to bring `number` back into range. The
 * string methods first call UpdateCurrentNum, which fills `currentNum` with either the expanded
 * value or the mantissa. They then add a unit name from the shared units list, a short suffix or a
 * money symbol.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// 计算数据大小类
/// </summary>
public class BigNumber {
	public double number;
	public int per;
	/// <summary>
	/// Scratch value written by UpdateCurrentNum and read by the string formatters, so it only
	/// holds a meaningful value right after that call.
	/// </summary>
	private double currentNum;
	/// <summary>
	/// Unit names loaded from ModelManager on the first GetDanWei call and shared by every instance
	/// afterwards.
	/// </summary>
	private static List<UnitsModel> unitsList;

	public int Tmp = 1;

	public BigNumber() {
		number = 0;
		per = 0;
	}
	/// <summary>
	/// 给定一个数值构造一个BigNumber
	/// </summary>
	/// <param name="num">传入的数值</param>
	public BigNumber(double num) {
		this.number = num;
		// A raw value such as 2,500,000 is normalized here to number 2.5 with per 1.
		balancePer();
	}
	/// <summary>
	/// 给定一个数值已经单位数值构造一个BigNumber
	/// </summary>
	/// <param name="num">传入的数值</param>
	/// <param name="per">单位数值</param>
	public BigNumber(double num, int per) {
		this.number = num;
		this.per = per;
        // The given per is kept and can only be raised; a number below 1 with per above 0 is not
        // stepped down here.
        balancePer();
	}
	/// <summary>
	/// 重新设置数值
	/// </summary>
	/// <param name="num">传入的重新设置数值</param>
	public BigNumber setNumber(double num) {
		this.number = num;
		// Resetting per makes num read as a plain value before it is normalized.
		this.per = 0;
		balancePer();
		return this;
	}
	/// <summary>
	/// 重新设置数值以及单位数值
	/// </summary>
	/// <param name="num">传入的重新设置数值</param>
	/// <param name="_per">重新设置单位数值</param>
	public BigNumber @set(double num, int _per) {
		this.number = num;
		this.per = _per;
		balancePer();
		return this;
	}
	public BigNumber @set(BigNumber num) {
		// Copies both fields as they are, with no rebalancing afterwards.
		this.number = num.number;
		this.per = num.per;
		return this;
	}

	/// <summary>
	/// 比较两个数是否相等
	/// </summary>
	/// <param name="value">比较的数值</param>
	/// <returns>相等则返回true不相等则返回false</returns>
	public bool Equals(BigNumber value) {
		// Compares the stored pair, so two equal values match only when both are in the same
		// normalized form.
		if ((this.per == value.per) && (this.number == value.number)) {
			return true;
		} else {
			return false;
		}
	}

	/// <summary>
	/// 判断比较数是否大于该数
	/// </summary>
	/// <param name="big">比较的数</param>
	/// <returns>是大于等于则返回true,否则返回false</returns>
	public bool isBiggerThan(BigNumber big){
		// Within one unit step the mantissas decide; equal values also return true.
		if (this.per == big.per) {                  //数据在同数量级时
			if (this.number >= big.number) {
				return true;
			} else {
				return false;
			}
		} else {
			// Across different steps, per alone decides, which relies on both numbers being
			// normalized.
			if (this.per >= big.per) {
				return true;
			} else {
				return false;
			}
		}
	}

	/// <summary>
	/// 两个数相加
	/// </summary>
	/// <param name="addNumber">相加的数</param>
	/// <returns>返回相加后的数值</returns>
	public BigNumber Add(BigNumber addNumber){
		// getRealUnit turns per into a power of 1000, so the gap is how many thousands apart the
		// two magnitudes are; gaps above 4 are treated as 4.
		int unitGap = Math.Abs (getRealUnit () - addNumber.getRealUnit ());
		if (this.per > addNumber.per) {
			if (unitGap > 4) {
				unitGap = 4;
			}
			this.number += addNumber.number * Math.Pow (0.001, unitGap);

		} else {
			// The result takes the other operand's per. Example: this = 500,000 at per 0 plus 2 at
			// per 1 gives gap 2, so 2 + 500,000 × 0.000001 = 2.0005, which is 2,000,500.
			double add = addNumber.number;
			if (unitGap > 4) {
				unitGap = 4;
			} 
			if(unitGap == 0){
				add += this.number;
			} else {
				add += this.number * Math.Pow (0.001, unitGap);
			}
			this.number = add;
			this.per = addNumber.per;
		}
		balancePer ();                           //每次修改数值后调用平衡单位的方法

		return this;
	}

	public BigNumber Add(double num) {
		if (this.per != 0) {
			// Scales a plain value into this unit, since per + 1 is the power of 1000. Example: at
			// per 1, adding 500,000 adds 0.5 to number.
			num *= Math.Pow (0.001, this.per + 1);
		}
		this.number += num;
		balancePer ();
		return this;
	}

	/// <summary>
	/// 当前数值减去当前，注意：当前数值必须大于被减数
	/// </summary>
	/// <param name="minusNumber">减去的数值</param>
	public BigNumber Minus(BigNumber minusNumber){
		// Subtracts only when this has the same or a larger unit step and the gap is at most four;
		// otherwise number is left unchanged.
		if (this.per >= minusNumber.per) {
			int unitGap = this.getRealUnit() - minusNumber.getRealUnit();
			if(unitGap <= 4)
			{
				number -= minusNumber.number * Math.Pow(0.001, unitGap);
			}
		}

		// A result below zero is clamped to zero at per 0.
		if (number < 0) {
			number = 0;
			per = 0;
		}

		// Steps the unit down when number falls below 1. Example: 1 at per 1 minus 500,000 leaves
		// 0.5, which becomes 500,000 at per 0.
		fixPer ();
		
		return this;
	}

	/// <summary>
	/// 获取当前数值的单位排名
	/// </summary>
	/// <returns>返回单位数值</returns>
	private int getRealUnit(){
		// Per 1 counts as two powers of 1000 (one million) and each step above it adds one. So the
		// result is per + 1 for any positive per and 0 at per 0.
		int index = 0;
		for (int i = this.per; i > 0; i--) {
			if (i == 1) {
				index += 2;
			} else {
				index++;
			}
		}
        
		return index;
	}

	/// <summary>
	/// 当前数值与传入值相乘
	/// </summary>
	/// <param name="_time">相乘的数值</param>
	/// <returns>返回相乘后的数值</returns>
	public BigNumber Times(double _time) {
		this.number *= _time;
		// A factor of 1 or more can push number above range, and a smaller one can push it below
		// 1, so each case uses its own rebalancing.
		if (_time >= 1)
			balancePer();
		else
			fixPer();
		return this;
	}

	public BigNumber Times(BigNumber currentBigNumber) {
		this.number *= currentBigNumber.number;
		// Adds the power-of-1000 exponents; since realUnit is per + 1, two positive steps a and b
		// give per a + b + 1. Example: 2 at per 1 times 3 at per 1 gives 6 at per 3, which is 6 ×
		// 10^12.
		if (this.per == 0) {
			this.per += currentBigNumber.per;
		} else if (currentBigNumber.per != 0) {
			this.per += (currentBigNumber.per + 1);
		}

		balancePer();

		return this;
	}

	/// <summary>
	/// 平衡单位数值，保证单位数值正常
	/// </summary>
	private void fixPer() {
		// Each pass moves down one step while number is below 1. From per 1 it drops straight to
		// per 0 by multiplying by one million, which also ends the loop when number is zero.
		if (this.per > 0) {
			while (this.number < 1) {
				if (this.per > 1) {
					this.number = this.number * 1000;
					this.per -= 1;
				} else if (this.per == 1) {
					this.number = this.number * 1000000;
					this.per = 0;
					break;
				}
			}
		}
	}

	/// <summary>
	/// 平衡单位数值，保证单位数值正常
	/// </summary>
	public void balancePer() {
		// Only raises the unit. At per 0, a value of one million or more switches to per 1; then
		// each pass divides by 1000 while number exceeds 1000. Example: 5,000,000,000 becomes 5000
		// at per 1, then 5 at per 2. A negative number is replaced by 1.
		if (this.per == 0) {
			if (this.number / 1000000 >= 1) {
				this.number = this.number / 1000000;
				this.per ++;
			}
		}
		if (this.per > 0) {
			while (this.number > 1000) {
				this.number = this.number / 1000;
				this.per ++;
			}
		}
		if (this.number < 0) {
			this.number = 1;
		}
	}

    public string GetDanWeiAbbr()
    {
        string danWei = string.Empty;
        // per + 1 selects a short suffix for per 1 through 21; per 0 and any larger step give an
        // empty string.
        switch (per + 1)
        {

            case 2:
                danWei = "M";
                break;
            case 3:
                danWei = "B";
                break;
            case 4:
                danWei = "t";    //万亿
                break;
            case 5:
                danWei = "q";
                break;
            case 6:
                danWei = "Q";
                break;
            case 7:
                danWei = "s";
                break;
            case 8:
                danWei = "S";
                break;
            case 9:
                danWei = "o";
                break;
            case 10:
                danWei = "n";
                break;
            case 11:
                danWei = "d";
                break;
            case 12:
                danWei = "U";
                break;
            case 13:
                danWei = "D";
                break;
            case 14:
                danWei = "T";
                break;
            case 15:
                danWei = "Qt";
                break;
            case 16:
                danWei = "Qd";
                break;
            case 17:
                danWei = "Sd";
                break;
            case 18:
                danWei = "Se";
                break;
            case 19:
                danWei = "Oc";
                break;
            case 20:
                danWei = "No";
                break;
            case 21:
                danWei = "Vi";
                break;
            case 22:
                danWei = "Un";
                break;
            default:
                break;
        }
        return danWei;
    }

    /// <summary>
    /// 传入数值单位获取单位名称
    /// </summary>
    public string GetDanWei() {
        if (unitsList == null) {
            unitsList = Singleton<ModelManager>.Instance.GetUnitsModelList();
        }
        string danWei = string.Empty;
        // Entry per - 1 belongs to step per; per 0 or a step past the end of the list yields no
        // name.
        if (per>0&&per <= unitsList.Count) danWei = unitsList[per - 1].Units;
        return danWei;
    }



	/// <summary>
	/// 获取该单位是否要求有单位数值，如果需要则返回数值后座单位否则返回数值
	/// </summary>
	/// <param name="numStr">数值</param>
	/// <param name="startUnits">需要显示单位数值的单位数值</param>
	/// <param name="isNeedDanwei">是否需要单位</param>
    private string GetStringByDanwei(string numStr, int startUnits, bool isNeedDanwei) {
		// A unit name is added only when requested and when per is above startUnits, i.e. when the
		// text shows the mantissa rather than the expanded value.
		if (isNeedDanwei==true && this.per > startUnits) {
			return numStr + " " + GetDanWei();
		}

		return numStr;
	}

    private string GetStringByNoneComma(string numStr, int startUnits, bool isNeedDanwei)
    {
        // Formats currentNum with no group separators and no decimals.
        UpdateCurrentNum(startUnits);
        if (isNeedDanwei == true && this.per > startUnits)
        {
            return this.currentNum.ToString("#0", System.Globalization.CultureInfo.InvariantCulture) + " " + GetDanWei();
        }
        return this.currentNum.ToString("#0", System.Globalization.CultureInfo.InvariantCulture);
    }

	/// <summary>
	/// 获取该单位下显示的是否是带小数的值
	/// </summary>
	/// <param name="startUnits">需要显示小数的单位数值</param>
	private string GetStringByDemical(int startUnits) {
		// Reads per after UpdateCurrentNum, which may have run fixPer. Example: 2.5 at per 1 with
		// startUnits 0 gives 2.500, while a per 0 value gets two decimals.
		UpdateCurrentNum (startUnits);
		if (this.per == 0) {
			return this.currentNum.ToString ("#,0.00", System.Globalization.CultureInfo.InvariantCulture );
		}
        return this.currentNum.ToString("#,0.000", System.Globalization.CultureInfo.InvariantCulture );
	}

	/// <summary>
	/// 获取该单位下显示的是否是带数值,带小数的值
	/// </summary>
	/// <param name="startUnits">需要显示数值小数的单位数值</param>
	private string GetStringByInterger(int startUnits) {
		UpdateCurrentNum (startUnits);
		// Expanded values, with per at or below startUnits, show whole numbers; a mantissa shows
		// three decimals.
		if (this.per == 0 || this.per <= startUnits) {
			return this.currentNum.ToString ("#,0", System.Globalization.CultureInfo.InvariantCulture );
		}
        return this.currentNum.ToString("#,0.000", System.Globalization.CultureInfo.InvariantCulture);
	}

	private string GetStringByTotalInterger(int startUnits) {
		// Both branches use whole-number grouping, so this result never has decimals.
		UpdateCurrentNum (startUnits);
		if (this.per == 0) {
            return this.currentNum.ToString("#,0", System.Globalization.CultureInfo.InvariantCulture);
		}
		return this.currentNum.ToString ("#,0", System.Globalization.CultureInfo.InvariantCulture );
	}

	/// <summary>
	/// 更改当前数值
	/// </summary>
	/// <param name="startUnits">不需要返回单位名称的单位数值</param>
	private double UpdateCurrentNum(int startUnits) {
		// When per is within startUnits, currentNum becomes the full value: times one million for
		// step 1 and times 1000 for each step above it. Example: 2.5 at per 1 with startUnits 1
		// gives 2,500,000. Otherwise currentNum stays the mantissa and fixPer may adjust this
		// instance.
		this.currentNum = this.number;
		if (this.per <= startUnits) {
			for (int i = this.per; i > 0; i --) {
				if (i == 1) {
					this.currentNum *= 1000000;
				} else {
					this.currentNum *= 1000;
				}
			}
			return this.currentNum;
		} else {
			this.currentNum = this.number;
            fixPer();
			return this.number;
		}
	}

	/// <summary>
	/// 带有数量单位，只返回数值，比如10，000。相当于金币显示。
	/// </summary>
	public string ToAngelString(int startUnits,bool isNeedDanwei) {
		// Grouped whole number, or three decimals plus a unit name once per exceeds startUnits.
		return GetStringByDanwei (GetStringByInterger (startUnits),startUnits, isNeedDanwei);
	}

    public string ToIntegerString(int startUnits = 0, bool isNeedDanwei = true)
    {
        // Whole-number text, followed by a unit name when per exceeds startUnits and isNeedDanwei
        // is set.
        return GetStringByDanwei(GetStringByTotalInterger(startUnits), startUnits, isNeedDanwei);
    }
    
    public string ToIntegerNumString(int startUnits, bool isNeedDanwei) {
        // Like ToIntegerString, but the digits come out without group separators.
        return GetStringByNoneComma(GetStringByTotalInterger(startUnits), startUnits, isNeedDanwei);
    }

	/// <summary>
	/// 非阿拉伯返回单位，返回数据小数点后两位，比如10,000.00。主要用在排行榜中相当于金币显示
	/// </summary>
	public string ToStringNormal(bool isNeedDollars = true) {
        if (isNeedDollars)
        {
            // With startUnits 0, any value of one million or more is shown as its mantissa with
            // three decimals and a unit name, after the current money symbol.
            return LevelManager.Instance.GetCurrentMoneySymbol() + GetStringByDanwei(GetStringByDemical(0), 0, true);
        }
        else
        {
            return GetStringByDanwei(GetStringByDemical(0), 0, true);
        }
	}


    public string ToStringNormalWithDiffLine(bool isNeedDollars)
    {
        //组合 金币符 数值（显示数量的地方）需返回到自客户端的值。
        //参数 是否需要金币符号
        if (isNeedDollars)
        {
            // Puts the unit name on its own line below the symbol and number; without the symbol,
            // the result matches ToStringNormal(false).
            return LevelManager.Instance.GetCurrentMoneySymbol() + GetStringByDanwei(GetStringByDemical(0), 0, false) + "\n" + GetDanWei();
        }
        else
        {
            return GetStringByDanwei(GetStringByDemical(0), 0, true);
        }
    }

    // 商店界面处理
	public string ToStringWithOutUnits() {
        // Same figure as ToStringNormal with the symbol, but never followed by a unit name.
        return LevelManager.Instance.GetCurrentMoneySymbol() + GetStringByDanwei(GetStringByDemical(0), 0, false);
    }

	/// <summary>
	/// 返回完整数值，保留小数点后两位，比如10,000.00
	/// </summary>
	public string ToStringNumberTotal() {
		// int.MaxValue makes every value expand to its full figure with no unit, but per above 0
		// still selects three decimals. Example: 2.5 at per 1 gives 2,500,000.000.
		return GetStringByDanwei (GetStringByDemical(int.MaxValue),int.MaxValue, false);
	}
    public string ToStringAbbr()
    {
        string s = string.Empty;
        // Plain values above 1000 are shown in whole thousands with K, e.g. 12,345 gives 12K.
        // Higher steps round number and append the short suffix, e.g. 2.4 at per 1 gives 2M.
        if (per == 0)
        {
            if (number > 1000)
            {
                double thousands = number / 1000;
                return string.Format("{0}K", thousands.ToString("0"));
            }
            else
            {
                return number.ToString("0");
            }
        }
        s = number.ToString("0") + GetDanWeiAbbr();
        return s;
    }

    public double ToRealNumber()  //返回真实数值,当per大于0时单位数值会越界
    {
        double realNumber = number;
        if (per != 0)
        {
            // Same expansion as UpdateCurrentNum: one million for step 1 and 1000 for each step
            // above it.
            realNumber *= Math.Pow(10, 6) * Math.Pow(1000, per - 1);
        }
        return realNumber;
    }
    /// <summary>
    /// 开根号
    /// </summary>
    public BigNumber Sqrt()
    {
        int exponent = 0;
        if (per == 0)
        {
            number = Math.Sqrt(number);
        }
        else
        {
            // Works on the decimal exponent, three digits per power of 1000. An odd exponent
            // borrows a factor of 10 so it can be halved. Example: 9 at per 2 (9 × 10^9) becomes
            // √90 ≈ 9.487 with exponent 4, giving about 94,868 at per 0.
            exponent = 6 + (per - 1) * 3;
            if (exponent % 2 == 1)
            {
                number = Math.Sqrt(number * 10);
                exponent -= 1;
            }
            else
            {
                number = Math.Sqrt(number);
            }
            exponent /= 2;
            if (exponent < 6)
            {
                number = number * Math.Pow(10, exponent);
                per = 0;
            }
            else
            {
                // An exponent of six or more becomes per 1 plus one step for each further three
                // digits, with the remainder folded into number. Example: 4 at per 5 (4 × 10^18)
                // gives 2 with exponent 9, which becomes 2 at per 2, i.e. 2 × 10^9.
                exponent -= 6;
                per = 1;
                number = number * Math.Pow(10, exponent % 3);
                per += Mathf.FloorToInt(exponent / 3.0f);
            }
        }
        return this;
    }
    public bool Empty()
    {
        // Checks only number, so a zero at any per counts as empty.
        if (number == 0)
            return true;
        return false;
    }

    //返回large数值占small数值百分比1%-100%
    public static float Percent(BigNumber big1, BigNumber big2)
    {
        // Both branches compute big1 / big2 as a plain ratio, not multiplied by 100: the mantissas
        // are divided and the exponent gap applied. Example: 500,000 over 2 at per 1 gives 250,000
        // × 1000^-2 = 0.25.
        double ratio = 0;
        if (big1.isBiggerThan(big2))
        {
            BigNumber big3 = new BigNumber(big1.number, big1.per);
            big3.per = 0;
            big3.number = big3.number / big2.number * Math.Pow(1000, big1.getRealUnit() - big2.getRealUnit());
            big3.balancePer();
            if (big3.per != 0)
            {
                ratio = big3.number * Math.Pow(10, 6) * Math.Pow(1000, big3.per - 1);
            }
            else
            {
                ratio = big3.number;
            }
        }
        else
        {
            BigNumber big3 = new BigNumber(big2.number, big2.per);
            big3.per = 0;
            big3.number = big1.number / big2.number * Math.Pow(1000, big1.getRealUnit() - big2.getRealUnit());
            big3.balancePer();
            if (big3.per != 0)
            {
                ratio = big3.number * Math.Pow(10, 6) * Math.Pow(1000, big3.per - 1);
            }
            else
            {
                ratio = big3.number;
            }
        }
        return (float)ratio;
    }

}
