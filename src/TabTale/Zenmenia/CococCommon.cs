/*
 * Defines plain data holders. One is a category layout for the UI, one pair holds phone message
 * content Unity can serialize into inspector fields, and SceneStarValue pairs a star state with
 * its values.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace TabTale.Zenmenia
{

    public class TallenorUICategoryData
    {
        public GameSceneID targetSceneId;
        public string categoryName;
        public string categoryPrefabName;
        public string itemPrefabName;
        public AssetCategoryType[] assetCategoryTypes;
        /// <summary>
        /// By default items are spaced 20 units apart vertically and 0 horizontally.
        /// </summary>
        public Vector2 itemGrideSpace = Vector2.up * 20f;
        public Vector2 itemGrideCellVec;
        public Vector3 cameraPos;
        public Vector3 characterPos;
        public bool canChangeColor;
    }

    [Serializable]
    public class PhoneMsgContent
    {
        public string name;
        public PhoneMsgType type;
        public Transform trans;
        public PhoneContentItem[] content;
    }
    [Serializable]
    public class PhoneContentItem
    {
        public string contentLocalization;
        public GameSceneID btnSceneId;
        public PhoneSenderType sender;
        public string[] btnLocalization;
    }
}
public struct SceneStarValue
{
    public SceneStarState state;
    public List<int> starValue;


    public SceneStarValue(SceneStarState _state, params int[] _starvalue)
    {
        state = _state;
        // The params values are copied into a new list, so calling with no values gives an empty
        // list. A default(SceneStarValue) still leaves starValue null.
        starValue = new List<int> (_starvalue);
    }
}
