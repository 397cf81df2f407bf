/*
 * Orders items by an int, long or string key, comparing strings character by character through a
 * numeric key per character. GetSpellByOneChar turns each character into that key, and
 * FamilySortHelper.CompareTo compares the keys position by position. IncreasingSort and Reverse
 * each flip the sign of the result, so setting both restores the normal order.
 */
using System;
using System.Text;
using EVDEFEN;

//按一个字符左右的拼音排序
public class FamilySysSpellByOneChar
{
	//一个汉字返回的拼音索引
	public static int GetSpellByOneChar(char onechar)
	{
		string str = onechar.ToString();
		//获取字符串的字节数组
		byte[] arrCN = Encoding.Default.GetBytes(str);

		if (arrCN != null && arrCN.Length > 1) //中文字符
		{
			//第一个及第二个字节
			int area = (short)arrCN[0];
			int pos = (short)arrCN[1];
			// A multi-byte character combines its first two bytes; e.g. bytes 177 and 12 give
			// 177*256+12 = 45324, which lies in [45253, 45761) and returns 201.
			int code = (area << 8) + pos;

			int[] areacode = new int[] { 45217, 45253, 45761, 46318, 46826, 47010, 47297, 47614, 48119, 48119, 49062, 49324, 49896, 50371, 50614, 50622, 50906, 51387, 51446, 52218, 52698, 52698, 52698, 52980, 53689, 54481 };

			// Index i covers [areacode[i], areacode[i+1]), and the last range ends at 55290; equal
			// neighbours leave indices 8, 20 and 21 empty, and a code outside every range returns
			// 0.
			for (int i = 0; i < 26; ++i)
			{
				int max = 55290;
				if (i != 25) max = areacode[i + 1];
				if (areacode[i] <= code && code < max)
				{
					return i + 200; //避免和其他的字母相同
				}
			}
			return 0;
		}
		else if (arrCN != null && arrCN.Length > 0) //不是中文字符
		{
			// Single bytes from 95 to 122 are lowered by 32, so 'b' (98) becomes 66 and sorts with
			// 'B'.
			if (arrCN[0] > 94 && arrCN[0] < 123)
			{
				return arrCN[0] - 32;
			}
			return arrCN[0];
		}
		return 0;
	}
}

public class FamilySortHelper : IComparable
{
	int m_sortNum = 1;

	FamilySortType m_sortType = FamilySortType.String;
	int IComparable.CompareTo(object obj)
	{
		// obj must be a FamilySortHelper; anything else leaves temp null, and reading its fields
		// throws.
		FamilySortHelper temp = obj as FamilySortHelper;

		int reverse = Reverse ? -1 : 1;

		if (m_sortType == FamilySortType.Int)
		{
			if (temp.SortInt > SortInt)
			{
				return -m_sortNum * reverse;
			}

			else if (SortInt > temp.SortInt)
			{
				return m_sortNum * reverse;
			}
		}
		else if (m_sortType == FamilySortType.Long)
		{
			if (temp.SortLong > SortLong)
			{
				return -m_sortNum * reverse;
			}

			else if (SortLong > temp.SortLong )
			{
				return m_sortNum * reverse;
			}
		}
		else if (m_sortType == FamilySortType.String)
		{

			//取一个
			var length = Math.Min(temp.SortStr.Length, SortStr.Length);

			// Strings compare only up to the shorter length; if every key in that span ties, the
			// shorter string comes first in increasing order.
			for (int i = 0; i < length; ++i)
			{
				int sortNumI = FamilySysSpellByOneChar.GetSpellByOneChar(temp.SortStr[i]);
				int selfSortNumI = FamilySysSpellByOneChar.GetSpellByOneChar(SortStr[i]);

				if (sortNumI > selfSortNumI)
				{
					return -m_sortNum * reverse;
				}

				else if (selfSortNumI > sortNumI)
				{
					return m_sortNum * reverse;
				}
			}

			if (temp.SortStr.Length > SortStr.Length)
			{
				return -m_sortNum * reverse;
			}

			if (SortStr.Length > temp.SortStr.Length)
			{
				return m_sortNum * reverse;
			}
			return 0;
		}
		return 0;
	}

	public bool IncreasingSort
	{
		get
		{
			if (m_sortNum > 0)
			{
				return true;
			}
			return false;
		}
		set
		{
			if (value)
			{
				m_sortNum = 1;
			}
			else
			{
				m_sortNum = -1;
			}
		}
	}

	public FamilySortType SortType
	{
		set
		{
			m_sortType = value;
		}
	}

	public int SortInt { get; set; }
	public long SortLong { get; set; }
	public string SortStr { get; set; }
	public object Data { get; set; }
	public bool Reverse { get; set; }
}
