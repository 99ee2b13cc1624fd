/*
 * Keeps one wall object and one floor object under this transform and swaps them by tag. SetBg
 * sorts a tag with IsWall or IsFloor and hands it to SetWall or SetFloor, which load the named
 * prefab and destroy the object it replaces. CurWallTag and CurFloorTag record the last tag asked
 * for, and UpdateBg reloads both from them. The two colliders are only stored here; the camera and
 * character scripts read them through FindObjectOfType.
 */
using UnityEngine;

//家园的墙纸与地板.
//修改墙纸和地板时修改.

public class HomeControlBg : MonoBehaviour 
{
    public GameObject FloorObj;
    public GameObject WallObj;

    public Collider BgCollider;                                                                 //用来射线来移动相机的碰撞器.
    public Collider CharacterCollider;                                                          //用来射线来移动宠物的碰撞器.

    public HomeItemTag CurWallTag = HomeItemTag.Wall_01;                                        //当前墙的类型.
    public HomeItemTag CurFloorTag = HomeItemTag.Floor_01;                                      //当前地板的类型.

    private static HomeControlBg mInstance;
    /// <summary>
    /// Instance returns whichever component ran this constructor last, and stays null until one has
    /// been created.
    /// </summary>
    private HomeControlBg() 
    {
        mInstance = this;
    }
    public static HomeControlBg Instance 
    {
        get { return mInstance; }    
    }

    /// <summary>
    /// 设置墙.
    /// </summary>
    /// <param name="tag"></param>
    private void SetWall(HomeItemTag tag)
    {
        // The tag is recorded before loading, so if the load returns null the tag still changes
        // while the old WallObj stays; a later UpdateBg tries that tag again.
        CurWallTag = tag;
        GameObject obj = CCLoad.LoadGameObject(HomeData.Instance.GetPrefabsName(tag), this.transform, true);

        if (null == obj) 
        {
            return;
        }

        // The old wall is destroyed only after a new one has loaded, so a failed load never leaves
        // the room without a wall.
        if (null != WallObj) 
        {
            GameObject.Destroy(WallObj);
            WallObj = null;
        }
        WallObj = obj;
    }
    /// <summary>
    /// 设置地板.
    /// </summary>
    /// <param name="tag"></param>
    private void SetFloor(HomeItemTag tag)
    {
        CurFloorTag = tag;

        GameObject obj = CCLoad.LoadGameObject(HomeData.Instance.GetPrefabsName(tag), this.transform, true);

        if (null == obj) 
        {
            return;
        }

        if (null != FloorObj) 
        {
            GameObject.Destroy(FloorObj);
            FloorObj = null;
        }
        FloorObj = obj;
    }

    /// <summary>
    /// 获得当前类型的标签.
    /// </summary>
    /// <param name="tag"></param>
    /// <returns></returns>
    public HomeItemTag getCurTypeTag(HomeItemTag tag)
    {
        if (IsWall(tag)) 
        {
            return CurWallTag;
        }
        if (IsFloor(tag)) 
        {
            return CurFloorTag;
        }                

        // A tag that is neither wall nor floor falls through to the current wall tag.
        return CurWallTag;
    }
    /// <summary>
    /// 设置背景.
    /// </summary>
    /// <param name="tag"></param>
    public void SetBg(HomeItemTag tag) 
    {
        // The wall and floor sets do not overlap, so at most one branch runs, and a tag matching
        // neither changes nothing.
        if (IsWall(tag)) 
        {
            SetWall(tag);
        }
        if (IsFloor(tag)) 
        {
            SetFloor(tag);
        }
    }
    /// <summary>
    /// 更新墙和地板.
    /// </summary>
    public void UpdateBg() 
    {
        // Each call reloads both pieces, destroying and replacing the current wall and floor
        // objects even when the tags are unchanged.
        SetBg(CurWallTag);
        SetBg(CurFloorTag);
    }

    /// <summary>
    /// 是否是墙纸类型.
    /// </summary>
    /// <param name="tag"></param>
    /// <returns></returns>
    public bool IsWall(HomeItemTag tag)
    {
        // Only Wall_01 to Wall_08 count; any other tag, floors included, returns false.
        switch (tag) 
        {
            case HomeItemTag.Wall_01:
            case HomeItemTag.Wall_02:
            case HomeItemTag.Wall_03:
            case HomeItemTag.Wall_04:
            case HomeItemTag.Wall_05:
            case HomeItemTag.Wall_06:
            case HomeItemTag.Wall_07:
            case HomeItemTag.Wall_08:
                return true;
        }
        return false;
    }
    /// <summary>
    /// 是否是地板类型.
    /// </summary>
    /// <param name="tag"></param>
    /// <returns></returns>
    public bool IsFloor(HomeItemTag tag) 
    {
        switch (tag) 
        {
            case HomeItemTag.Floor_01:
            case HomeItemTag.Floor_02:
            case HomeItemTag.Floor_03:
            case HomeItemTag.Floor_04:
            case HomeItemTag.Floor_05:
            case HomeItemTag.Floor_06:
            case HomeItemTag.Floor_07:
            case HomeItemTag.Floor_08:
                return true;
        }
        return false;
    }
}
