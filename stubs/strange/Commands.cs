// Stand-in for StrangeIoC's signal command binder: a bound signal's Dispatch creates, injects and executes its commands.
using System;
using System.Collections.Generic;
using strange.framework.api;
using strange.extensions.injector.api;
using strange.extensions.injector.impl;
using strange.extensions.signal.api;

namespace strange.extensions.command.api
{
    public interface ICommand
    {
        void Execute();
        void Retain();
        void Release();
        void Fail();
        bool retain { get; }
    }

    public interface ICommandBinder : IBinder
    {
        ICommandBinding Bind<T>();
    }

    public interface ICommandBinding : IBinding
    {
        ICommandBinding To<T>();
    }
}

namespace strange.extensions.command.impl
{
    using strange.extensions.command.api;

    public class Command : ICommand
    {
        internal SignalCommandBinder commandBinder;

        [Inject]
        public IInjectionBinder injectionBinder { get; set; }

        public bool retain { get; set; }

        /// <summary>
        /// Without an override, this does nothing here, unlike StrangeIoC's Command, whose Execute
        /// throws a CommandException asking for an override.
        /// </summary>
        public virtual void Execute()
        {
        }

        /// <summary>
        /// Keeps the command alive after Execute returns, until Release.
        /// </summary>
        public virtual void Retain()
        {
            retain = true;
        }

        public virtual void Release()
        {
            retain = false;
            if (commandBinder != null)
                commandBinder.ReleaseCommand(this);
        }

        public virtual void Fail()
        {
            Release();
        }
    }

    public class SignalCommandBinding : ICommandBinding
    {
        internal List<Type> commands = new List<Type>();

        public ICommandBinding To<T>()
        {
            commands.Add(typeof(T));
            return this;
        }
    }

    public class SignalCommandBinder : ICommandBinder
    {
        Dictionary<Type, SignalCommandBinding> m_Bindings = new Dictionary<Type, SignalCommandBinding>();
        List<ICommand> m_Retained = new List<ICommand>();

        [Inject]
        public IInjectionBinder injectionBinder { get; set; }

        /// <summary>
        /// Listens to the signal's singleton (binding it as one if it is unbound).
        /// </summary>
        public ICommandBinding Bind<T>()
        {
            SignalCommandBinding binding;
            if (m_Bindings.TryGetValue(typeof(T), out binding))
                return binding;

            binding = new SignalCommandBinding();
            m_Bindings[typeof(T)] = binding;
            InjectionBinder binder = (InjectionBinder)injectionBinder;
            if (binder.GetBinding(typeof(T)) == null)
                binder.Bind<T>().ToSingleton();
            IBaseSignal signal = (IBaseSignal)binder.GetInstance(typeof(T));
            signal.AddListener((s, args) => Run(binding, s, args));
            return binding;
        }

        void Run(SignalCommandBinding binding, IBaseSignal signal, object[] args)
        {
            InjectionBinder binder = (InjectionBinder)injectionBinder;
            List<Type> types = signal.GetTypes();
            Dictionary<Type, object> payload = new Dictionary<Type, object>();
            for (int i = 0; i < args.Length && i < types.Count; i++)
                payload[types[i]] = args[i];

            foreach (Type type in binding.commands.ToArray())
            {
                ICommand command = (ICommand)Activator.CreateInstance(type, true);
                // The payload is bound by its types for this injection only.
                Dictionary<Type, object> outer = binder.m_Payload;
                binder.m_Payload = payload;
                try
                {
                    binder.Inject(command);
                }
                finally
                {
                    binder.m_Payload = outer;
                }

                if (command is Command)
                    ((Command)command).commandBinder = this;
                command.Execute();
                if (command.retain && !m_Retained.Contains(command))
                    m_Retained.Add(command);
            }
        }

        internal void ReleaseCommand(ICommand command)
        {
            m_Retained.Remove(command);
        }
    }
}
