// Stand-in for StrangeIoC's injector: bindings (To, ToSingleton, ToValue, CrossContext) and [Inject]/[PostConstruct] injection.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;
using strange.framework.api;

namespace strange.extensions.injector.api
{
    public interface IInjectionBinder : IBinder
    {
        IInjectionBinding Bind<T>();
        IInjectionBinding ReBind<T>();
        T GetInstance<T>();
        object GetInstance(Type key);
        object Inject(object target);
    }

    public interface IInjectionBinding : IBinding
    {
        IInjectionBinding To<T>();
        IInjectionBinding ToSingleton();
        IInjectionBinding ToValue(object o);
        IInjectionBinding CrossContext();
    }
}

namespace strange.extensions.injector.impl
{
    using strange.extensions.injector.api;

    public class InjectionBinding : IInjectionBinding
    {
        internal InjectionBinder binder;
        internal Type key;
        internal Type concrete;
        internal bool isSingleton;
        internal object instance;
        internal bool isValue;
        internal bool toInject = true;

        public IInjectionBinding To<T>()
        {
            concrete = typeof(T);
            return this;
        }

        public IInjectionBinding ToSingleton()
        {
            isSingleton = true;
            return this;
        }

        public IInjectionBinding ToValue(object o)
        {
            isValue = true;
            instance = o;
            return this;
        }

        /// <summary>
        /// Shares this binding (and its singleton) with every context through the cross-context binder.
        /// </summary>
        public IInjectionBinding CrossContext()
        {
            if (binder.CrossContextBinder != null)
                binder.CrossContextBinder.m_Bindings[key] = this;
            return this;
        }
    }

    public class InjectionBinder : IInjectionBinder
    {
        // Objects injected so far: a View or a bound value is injected once (by identity, so a copy made by Instantiate is not).
        static ConditionalWeakTable<object, object> s_Injected = new ConditionalWeakTable<object, object>();

        internal Dictionary<Type, InjectionBinding> m_Bindings = new Dictionary<Type, InjectionBinding>();
        // A signal's payload, bound by type while the command binder injects a command.
        internal Dictionary<Type, object> m_Payload;

        public InjectionBinder CrossContextBinder { get; set; }

        public InjectionBinder()
        {
            Bind<IInjectionBinder>().ToValue(this);
        }

        internal static bool IsInjected(object target)
        {
            object mark;
            return s_Injected.TryGetValue(target, out mark);
        }

        /// <summary>
        /// Binding an already bound key returns the existing binding.
        /// </summary>
        public IInjectionBinding Bind<T>()
        {
            return Bind(typeof(T));
        }

        internal InjectionBinding Bind(Type key)
        {
            InjectionBinding binding;
            if (!m_Bindings.TryGetValue(key, out binding))
            {
                binding = new InjectionBinding { binder = this, key = key };
                m_Bindings[key] = binding;
            }
            return binding;
        }

        public IInjectionBinding ReBind<T>()
        {
            InjectionBinding old;
            if (m_Bindings.TryGetValue(typeof(T), out old))
            {
                m_Bindings.Remove(typeof(T));
                InjectionBinding shared;
                if (CrossContextBinder != null && CrossContextBinder.m_Bindings.TryGetValue(typeof(T), out shared) && shared == old)
                    CrossContextBinder.m_Bindings.Remove(typeof(T));
            }
            return Bind(typeof(T));
        }

        internal InjectionBinding GetBinding(Type key)
        {
            InjectionBinding binding;
            if (m_Bindings.TryGetValue(key, out binding))
                return binding;
            if (CrossContextBinder != null && CrossContextBinder.m_Bindings.TryGetValue(key, out binding))
                return binding;
            return null;
        }

        public T GetInstance<T>()
        {
            return (T)GetInstance(typeof(T));
        }

        public object GetInstance(Type key)
        {
            object value;
            if (m_Payload != null && m_Payload.TryGetValue(key, out value))
                return value;

            InjectionBinding binding = GetBinding(key);
            // Strange reports a missing binding with its own InjectionException, while this stub
            // throws InvalidOperationException, which Resolve catches to add the type and member
            // being injected.
            if (binding == null)
                throw new InvalidOperationException("[strange] no binding for " + key.FullName);

            if (binding.isValue)
            {
                if (binding.toInject && binding.instance != null && !IsInjected(binding.instance))
                    Inject(binding.instance);
                return binding.instance;
            }
            if (binding.isSingleton && binding.instance != null)
                return binding.instance;

            Type type = binding.concrete ?? key;
            if (type.IsAbstract || type.IsInterface)
                throw new InvalidOperationException("[strange] " + key.FullName + " is bound to no class");
            // Strange can fill constructor parameters, but this stub calls only a parameterless
            // constructor, public or not, so a type without one makes Activator throw
            // MissingMethodException.
            object instance = Activator.CreateInstance(type, true);
            // Kept before injecting, so members that ask for this singleton get the same one.
            if (binding.isSingleton)
                binding.instance = instance;
            Inject(instance);
            return instance;
        }

        /// <summary>
        /// Fills every [Inject] property and field (public or not, through the class chain), then runs the [PostConstruct] methods.
        /// </summary>
        public object Inject(object target)
        {
            s_Injected.AddOrUpdate(target, null);

            List<Type> chain = new List<Type>();
            for (Type t = target.GetType(); t != null && t != typeof(object); t = t.BaseType)
                chain.Add(t);

            const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
            HashSet<MethodInfo> done = new HashSet<MethodInfo>();
            foreach (Type t in chain)
            {
                foreach (FieldInfo field in t.GetFields(flags))
                {
                    if (field.IsDefined(typeof(Inject), true))
                        field.SetValue(target, Resolve(field.FieldType, target, field.Name));
                }
                foreach (PropertyInfo property in t.GetProperties(flags))
                {
                    MethodInfo setter = property.GetSetMethod(true);
                    if (setter == null || !property.IsDefined(typeof(Inject), true) || !done.Add(setter.GetBaseDefinition()))
                        continue;
                    property.SetValue(target, Resolve(property.PropertyType, target, property.Name));
                }
            }

            // Base classes first; an overridden method runs once.
            for (int i = chain.Count - 1; i >= 0; i--)
            {
                foreach (MethodInfo method in chain[i].GetMethods(flags))
                {
                    // Within one class the methods run in reflection order, with none of the
                    // priority ordering that Strange's PostConstruct attribute allows.
                    if (method.IsDefined(typeof(PostConstruct), true) && done.Add(method.GetBaseDefinition()))
                        method.Invoke(target, BindingFlags.DoNotWrapExceptions, null, null, null);
                }
            }
            return target;
        }

        object Resolve(Type type, object target, string member)
        {
            try
            {
                return GetInstance(type);
            }
            catch (InvalidOperationException e)
            {
                throw new InvalidOperationException(e.Message + " (injecting " + target.GetType().Name + "." + member + ")", e);
            }
        }
    }
}
