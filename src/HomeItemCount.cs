/*
 * Keeps an integer count per HomeColor and converts it to and from text of the form
 * "color,count|color,count".
 */
using System.Collections.Generic;

public class HomeItemCount
{
    private Dictionary<HomeColor, int> m_data = new Dictionary<HomeColor, int>();

    /// <summary>
    /// Parses each '|'-separated "color,count" pair, skipping empty segments, so a trailing '|' is
    /// allowed. Repeated colors are summed through Add: "A,2|A,3" gives A = 5. A segment without a
    /// comma, or a count that is not an integer, throws.
    /// </summary>
    public HomeItemCount(string str)
    {
        string[] dataElements = str.Split('|');
        for (int index = 0; index < dataElements.Length; index++)
        {
            string element = dataElements[index];
            if (string.IsNullOrEmpty(element))
            {
                continue;
            }
            string[] infos = element.Split(',');
            var color = CCTool.GetEnmu<HomeColor>(infos[0]);
            var count = int.Parse(infos[1]);
            Add(color, count);
        }
    }

    public HomeItemCount()
    {
        ;
    }

    /// <summary>
    /// Adds to the stored count, starting a missing color at 0; a negative num lowers it.
    /// </summary>
    public void Add(HomeColor color, int num)
    {
        if (!m_data.ContainsKey(color))
        {
            m_data.Add(color, 0);
        }
        int current = m_data[color];
        current += num;
        m_data[color] = current;
    }

    public void Set(HomeColor color, int count)
    {
        if (!m_data.ContainsKey(color))
        {
            m_data.Add(color, count);
        }
        else
        {
            m_data[color] = count;
        }
    }

    /// <summary>
    /// A color that was never added reads as 0 rather than throwing.
    /// </summary>
    public int Get(HomeColor color)
    {
        if (!m_data.ContainsKey(color))
        {
            return 0;
        }
        return m_data[color];
    }

    public override string ToString()
    {
        string str = string.Empty;
        foreach (var item in this.m_data)
        {
            var color = item.Key;
            var count = item.Value;
            string text = color.ToString() + "," + count.ToString() + "|";
            str += text;
        }
        // The last '|' is dropped, so the text parses back through the string constructor. An
        // empty table gives an empty string.
        if (str.Length > 0)
        {
            str = str.Remove(str.Length - 1);
        }

        return str;
    }
}
