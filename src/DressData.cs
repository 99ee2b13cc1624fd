/*
 * Holds the number of items in each dress category in a singleton created on first use. It builds
 * icon paths and item names from a category and index, with index 0 standing for the empty choice.
 * It also says which categories offer colour swatches.
 */
using UnityEngine;
using System.Collections.Generic;
using TabTale.Zenmenia;

public class DressData
{
  public DressData()
  {
    Init();
  }

  private static DressData _this;

  /// <summary>
  /// Created on first access; the constructor fills the count table.
  /// </summary>
  public static DressData Instance
  {
    get
    {
      if (_this == null)
      {
        _this = new DressData();
      }
      return _this;
    }
  }

  private Dictionary<DressType, int> m_DressCount;

  public int GetCount(DressType category)
  {
    // A category missing from the table reports 0 items.
    if (m_DressCount.ContainsKey(category))
    {
      return m_DressCount[category];
    }
    return 0;
  }

  /// <summary>
  /// Bottom and Tattoo have no colour options; every other category does.
  /// </summary>
  public static bool EnableColor(DressType category)
  {
    if (category == DressType.Bottom || category == DressType.Tattoo)
    {
      return false;
    }
    return true;
  }

  /// <param name="index">start from 0 to count ,0 is for none</param>
  public static string GetDressIconPath(DressType category, int index)
  {
    string icon;
    string dir = CCEnum.Get(category);

    if (index == 0)
    {
      icon = "dressup_uiatlas_none";
    }
    else
    {
      // For example, index 5 in a category whose CCEnum string is top gives top/dressup_top_005.
      // Indices above 999 print more digits.
      icon = string.Format("{0}/dressup_{0}_{1:D3}", dir, index);
    }

    return icon;
  }

  /// <param name="index">start from 0 to count ,0 is for none</param>
  public static string GetDressItemName(DressType category, int index)
  {
    string name;
    if (index == 0)
    {
      name = string.Format("{0}_none", CCEnum.Get(category));
    }
    else
    {
      // Same rule without the folder part, for example top_005.
      name = string.Format("{0}_{1:D3}", CCEnum.Get(category), index);
    }
    return name;
  }


  private void Init()
  {
    m_DressCount = new Dictionary<DressType, int>();

    //Dress
    m_DressCount.Add(DressType.Top, 8);
    m_DressCount.Add(DressType.Bottom, 8);
    m_DressCount.Add(DressType.Choker, 12);
    m_DressCount.Add(DressType.Glass, 12);
    m_DressCount.Add(DressType.Headdress, 12);
    m_DressCount.Add(DressType.Shoes, 12);
    m_DressCount.Add(DressType.Tattoo, 12);
    m_DressCount.Add(DressType.Dress, 12);
  }
}
