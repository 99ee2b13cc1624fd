/*
 * Declares two signals: one carrying a bool and one carrying a CCDragButton.
 */
using strange.extensions.signal.impl;

public class DragBtnEnableSingnal :Signal<bool>
{
    
}

public class DragButtonBroadcastSingnal : Signal<CCDragButton>
{

}
