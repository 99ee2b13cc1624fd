/*
 * Declares the dress scene's signals: a category click and a dress change, both carrying a dress
 * type; colour-bar initialisation carrying item data; and colour-bar visibility carrying a flag.
 */
using strange.extensions.signal.impl;
using TabTale.Zenmenia;

#region Category

public class DressSceneCategoryBtnClick : Signal<DressType> { }

#endregion

#region Color

public class DressColorInitSignal : Signal<CCDressItemData> { }

public class DressColorBarShowSignal : Signal<bool> { }
#endregion

#region Dress

public class DressSceneChangeDress : Signal<DressType> { }

#endregion
