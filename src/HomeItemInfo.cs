/*
 * Identifies an item by tag and colour, converting to and from a "tag,color" string; two values
 * are equal only when both fields match.
 */
using LitJson;

//道具信息
public struct HomeItemInfo
{
	public HomeItemTag tag; //道具tag
	public HomeColor color; //道具颜色
	public HomeItemInfo(string str)
	{
		this.tag = default(HomeItemTag);
		this.color = default(HomeColor);
		string[] info = str.Split(',');
		// A string with fewer than two parts leaves both fields at their enum defaults, and parts
		// after the second are ignored.
		if(info.Length < 2){
			return;
		}
		this.tag = CCTool.GetEnmu<HomeItemTag>(info[0]);//tag
		this.color = CCTool.GetEnmu<HomeColor>(info[1]);//color
	}

	public HomeItemInfo(HomeItemTag _tag,HomeColor _color = HomeColor.Color_1)
	{
		this.tag = _tag;
		this.color = _color;
	}

	public override string ToString ()
	{
		return tag.ToString()+","+color.ToString();
	}

	public static bool operator ==(HomeItemInfo left, HomeItemInfo right) 
	{
		if(left.color == right.color && left.tag == right.tag)
		{
			return true;
		}
		return false;
	}

	public static bool operator !=(HomeItemInfo left, HomeItemInfo right)
	{
		return !(left == right);
	}

}
