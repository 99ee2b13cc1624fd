// Stand-in for StrangeIoC's View: a MonoBehaviour that is injected by the first context on Awake (or on Start if no context existed yet).
using UnityEngine;
using strange.extensions.context.api;
using strange.extensions.context.impl;
using strange.extensions.injector.impl;

namespace strange.extensions.mediation.api
{
    public interface IView
    {
        bool registeredWithContext { get; set; }
    }
}

namespace strange.extensions.mediation.impl
{
    using strange.extensions.mediation.api;

    public class View : MonoBehaviour, IView
    {
        public bool registeredWithContext { get; set; }

        protected virtual void Awake()
        {
            // A copy made by Instantiate carries the original's flag but was never injected itself.
            registeredWithContext = InjectionBinder.IsInjected(this);
            if (!registeredWithContext)
                RegisterWithContext();
        }

        protected virtual void Start()
        {
            if (!registeredWithContext)
                RegisterWithContext();
        }

        protected virtual void OnDestroy()
        {
        }

        void RegisterWithContext()
        {
            ICrossContextCapable context = Context.Live(Context.firstContext) as ICrossContextCapable;
            if (context == null)
                return;
            registeredWithContext = true;
            context.injectionBinder.Inject(this);
        }
    }
}
