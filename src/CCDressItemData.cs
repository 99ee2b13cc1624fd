/*
 * Holds one outfit item (type, design index and color index) and converts it to and from the comma
 * text that the character manager saves.
 */
using UnityEngine;

public struct CCDressItemData
{
    public DressType m_DressType;
    public int m_ColorIndex;
    public int m_index;
	/// <summary>
	/// The arguments run type, index, color, while the text form runs type, color, index.
	/// </summary>
	public CCDressItemData(DressType _type, int _index, int _colorIndex = 1)
	{
		m_DressType = _type;
		m_ColorIndex = _colorIndex;
		m_index = _index;
	}

    public CCDressItemData(string str) : this()
    {
        string[] fields = str.Split(new char[] { ',' });

        // Any field count other than three leaves all fields at their defaults; a non-numeric
        // number makes int.Parse throw.
        if (fields.Length != 3)
            return;

        this.m_DressType = CCTool.GetEnmu<DressType>(fields[0]);
        this.m_ColorIndex = int.Parse(fields[1]);
        this.m_index = int.Parse(fields[2]);

    }

	public void Init(DressType _type,int _index,int _colorIndex=1){
		m_DressType = _type;
		m_ColorIndex = _colorIndex;
		m_index = _index;
	}

    public override string ToString()
    {
        string str = string.Empty;
        // Headdress with index 10 and color 1 gives Headdress,1,10.
        str += m_DressType.ToString() + ",";
        str += m_ColorIndex.ToString() + ",";
        str += m_index.ToString();

        return str;
    }

    public static bool operator ==(CCDressItemData left, CCDressItemData right)
    {
        if (left.m_DressType == right.m_DressType &&
            left.m_ColorIndex == right.m_ColorIndex &&
            left.m_index == right.m_index)
        {
            return true; 
        }

        return false;
    }

    public static bool operator !=(CCDressItemData left, CCDressItemData right)
    {
        return !(left==right);
    }
}
