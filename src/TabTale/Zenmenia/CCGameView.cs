/*
 * Game view base that receives the injection binder through property injection, for subclasses to
 * use.
 */
using TabTale;
using UnityEngine;
using strange.extensions.injector.api;

namespace TabTale.Zenmenia
{
    public class CCGameView : GameView
    {
        #region Binder

        [Inject]
        public IInjectionBinder injectionBinder { get; set; }

        #endregion
    }

}
