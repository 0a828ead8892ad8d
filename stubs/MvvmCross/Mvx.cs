// Stand-in for MvvmCross 5 (not served by any registry here): the static service locator and its
// IoC container, with constructor injection and lazy singletons, and the trace.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using MvvmCross.Platform.IoC;
using MvvmCross.Platform.Platform;

namespace MvvmCross.Platform
{
    public static class Mvx
    {
        public static T Resolve<T>() where T : class => (T)MvxSimpleIoCContainer.Instance.Resolve(typeof(T));

        public static bool CanResolve<T>() where T : class => MvxSimpleIoCContainer.Instance.CanResolve(typeof(T));

        public static void RegisterSingleton<TInterface>(TInterface theObject) where TInterface : class
            => MvxSimpleIoCContainer.Instance.Register(typeof(TInterface), () => theObject);

        public static void LazyConstructAndRegisterSingleton<TInterface, TType>()
            where TInterface : class
            where TType : class, TInterface
        {
            var instance = new Lazy<object>(() => IocConstruct(typeof(TType)));
            MvxSimpleIoCContainer.Instance.Register(typeof(TInterface), () => instance.Value);
        }

        public static void RegisterType(Type interfaceType, Type implementationType)
            => MvxSimpleIoCContainer.Instance.Register(interfaceType, () => IocConstruct(implementationType));

        public static object IocConstruct(Type type) => MvxSimpleIoCContainer.Instance.Construct(type);

        public static void Trace(string format, params object[] args) => MvxTrace.Trace(format, args);
    }
}

namespace MvvmCross.Platform.IoC
{
    public class MvxSimpleIoCContainer
    {
        private readonly Dictionary<Type, Func<object>> _resolvers = new Dictionary<Type, Func<object>>();

        public static MvxSimpleIoCContainer Instance { get; private set; } = new MvxSimpleIoCContainer();

        /// <summary>
        /// Starts a new, empty container, as a platform setup does once at its start.
        /// </summary>
        public static MvxSimpleIoCContainer Initialize() => Instance = new MvxSimpleIoCContainer();

        public void Register(Type type, Func<object> resolver)
        {
            lock (_resolvers)
            {
                _resolvers[type] = resolver;
            }
        }

        public bool CanResolve(Type type)
        {
            lock (_resolvers)
            {
                return _resolvers.ContainsKey(type);
            }
        }

        public object Resolve(Type type)
        {
            Func<object> resolver;
            lock (_resolvers)
            {
                if (!_resolvers.TryGetValue(type, out resolver))
                {
                    // An unregistered type throws InvalidOperationException in this stub, whereas
                    // MvvmCross throws its own MvxIoCResolveException.
                    throw new InvalidOperationException($"Failed to resolve type {type.FullName}");
                }
            }

            return resolver();
        }

        /// <summary>
        /// Takes the public constructor with the most parameters and resolves each of them.
        /// </summary>
        public object Construct(Type type)
        {
            var constructor = type.GetConstructors().OrderByDescending(c => c.GetParameters().Length).First();
            var arguments = constructor.GetParameters().Select(p => Resolve(p.ParameterType)).ToArray();
            return constructor.Invoke(arguments);
        }
    }

    public static class MvxTypeExtensions
    {
        public static IEnumerable<Type> CreatableTypes(this Assembly assembly)
            => assembly.GetTypes().Where(t => t.IsClass && !t.IsAbstract && t.GetConstructors().Any());

        public static IEnumerable<Type> EndingWith(this IEnumerable<Type> types, string endingWith)
            => types.Where(t => t.Name.EndsWith(endingWith, StringComparison.Ordinal));

        public static IEnumerable<ServiceTypeAndImplementationTypePair> AsInterfaces(this IEnumerable<Type> types)
            => types.Select(t => new ServiceTypeAndImplementationTypePair(t.GetInterfaces().ToList(), t));

        public static void RegisterAsDynamic(this IEnumerable<ServiceTypeAndImplementationTypePair> pairs)
        {
            foreach (var pair in pairs)
            {
                pair.ServiceTypes.ForEach(serviceType => Mvx.RegisterType(serviceType, pair.ImplementationType));
            }
        }

        /// <summary>
        /// A class and the interfaces it is registered under.
        /// </summary>
        public class ServiceTypeAndImplementationTypePair
        {
            public ServiceTypeAndImplementationTypePair(List<Type> serviceTypes, Type implementationType)
            {
                ServiceTypes = serviceTypes;
                ImplementationType = implementationType;
            }

            public List<Type> ServiceTypes { get; }

            public Type ImplementationType { get; }
        }
    }
}

namespace MvvmCross.Platform.Platform
{
    public static class MvxTrace
    {
        public static void Trace(string format, params object[] args)
            => System.Diagnostics.Debug.WriteLine(args.Length == 0 ? format : string.Format(format, args));
    }
}
