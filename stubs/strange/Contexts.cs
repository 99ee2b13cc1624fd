// Stand-in for StrangeIoC's contexts: Context (first context, context view), CrossContext (injection binder) and MVCSContext (command binder).
using strange.extensions.command.api;
using strange.extensions.command.impl;
using strange.extensions.injector.api;
using strange.extensions.injector.impl;

namespace strange.extensions.context.api
{
    public interface IContext
    {
    }

    public interface ICrossContextCapable
    {
        IInjectionBinder injectionBinder { get; set; }
    }
}

namespace strange.extensions.context.impl
{
    using strange.extensions.context.api;

    public class Context : IContext
    {
        /// <summary>
        /// The first context made; Views register with it. A context whose view was destroyed is no longer first.
        /// </summary>
        public static Context firstContext;

        public object contextView { get; set; }

        public Context(object view)
        {
            if (Live(firstContext) == null)
                firstContext = this;
            contextView = view;
        }

        internal static Context Live(Context context)
        {
            if (context != null && context.contextView is UnityEngine.Object && (UnityEngine.Object)context.contextView == null)
                return null;
            return context;
        }
    }

    public class CrossContext : Context, ICrossContextCapable
    {
        // Shared by all contexts; a new first context (a fresh game) starts a new one.
        static InjectionBinder s_CrossContextBinder;

        public IInjectionBinder injectionBinder { get; set; }

        public CrossContext(object view) : base(view)
        {
            if (firstContext == this || s_CrossContextBinder == null)
                s_CrossContextBinder = new InjectionBinder();
            injectionBinder = new InjectionBinder { CrossContextBinder = s_CrossContextBinder };
        }
    }

    public class MVCSContext : CrossContext
    {
        public ICommandBinder commandBinder { get; set; }

        public MVCSContext(object view) : base(view)
        {
            injectionBinder.Bind<ICommandBinder>().To<SignalCommandBinder>().ToSingleton();
            commandBinder = injectionBinder.GetInstance<ICommandBinder>();
        }
    }
}
