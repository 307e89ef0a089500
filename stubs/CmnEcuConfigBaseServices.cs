// Stand-in for the host's assembly torneTec.CmnEcuConfigBaseServices, the ECU configuration model,
// which cannot be had here: the members the Dap plug-in calls, and a module configuration kept in
// memory that the example and the tests fill in the host's place.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Reflection;

namespace torneTec.CmnEcuConfigBaseServices
{
    /// <summary>A module or a container of a module.</summary>
    public interface IModuleContainer
    {
        string GetName();
        string Description { get; set; }
    }

    /// <summary>A module of the configuration.</summary>
    public interface IModule : IModuleContainer
    {
        /// <summary>The container or system element that the reference names, or null.</summary>
        object GetReferenceTarget(string reference);
    }

    /// <summary>A list of containers, owned by a container.</summary>
    public interface IContainerSource
    {
        object Parent { get; }
    }

    /// <summary>The child containers of one kind that a container owns.</summary>
    public interface IContainers<T> : IList<T>, IContainerSource where T : IModuleContainer
    {
        T AddNew(string name);
        /// <summary>The child of that name, or null.</summary>
        T GetContainerByName(string name);
    }

    /// <summary>The values of a parameter that may hold several.</summary>
    public interface IParameters<T> : IList<T>
    {
    }

    /// <summary>The configuration that holds the modules.</summary>
    public interface IModuleConfiguration
    {
    }

    [AttributeUsage(AttributeTargets.Interface)]
    public class DefinitionRefAttribute : Attribute
    {
        public DefinitionRefAttribute(string definitionRef)
        {
            DefinitionRef = definitionRef;
        }

        public string DefinitionRef { get; }
    }

    [AttributeUsage(AttributeTargets.Interface)]
    public class RefinedDefinitionRefAttribute : Attribute
    {
        public RefinedDefinitionRefAttribute(string definitionRef)
        {
            DefinitionRef = definitionRef;
        }

        public string DefinitionRef { get; }
    }

    /// <summary>
    /// The object behind every module and container, made by DispatchProxy for the module's or
    /// container's interface: a property stores its value; a list or sub-container is made on its
    /// first read and owned by this container.
    /// </summary>
    public class ContainerBase : DispatchProxy
    {
        private readonly Dictionary<string, object> values = new Dictionary<string, object>();

        /// <summary>The IContainerSource it was added to, the owning container of a sub-container, or null for a module.</summary>
        public object Parent { get; private set; }

        internal string Name { get; private set; }

        internal ModuleConfiguration Configuration { get; private set; }

        internal static ContainerBase Create(Type interfaceType, string name, object parent, ModuleConfiguration configuration)
        {
            var container = (ContainerBase)DispatchProxy.Create(interfaceType, typeof(ContainerBase));
            container.Name = name;
            container.Parent = parent;
            container.Configuration = configuration;
            return container;
        }

        /// <summary>The '/'-separated names from the module down; a list adds no segment. The plug-in passes false, the one form the stand-in has.</summary>
        public string GetQualifiedName(bool option)
        {
            var owner = Parent as ContainerBase ?? (Parent as IContainerSource)?.Parent as ContainerBase;
            return (owner == null ? string.Empty : owner.GetQualifiedName(option)) + "/" + Name;
        }

        /// <summary>The child container of that name, in a list or as a sub-container, or null.</summary>
        internal ContainerBase Child(string childName)
        {
            return values.Values
                .SelectMany(value => value is IContainerSource ? ((IEnumerable)value).OfType<ContainerBase>() : new[] { value as ContainerBase })
                .FirstOrDefault(child => child != null && child.Name == childName);
        }

        protected override object Invoke(MethodInfo targetMethod, object[] args)
        {
            if (targetMethod.Name == nameof(IModuleContainer.GetName))
                return Name;
            if (targetMethod.Name == nameof(IModule.GetReferenceTarget))
                return Configuration.Resolve((string)args[0]);

            string property = targetMethod.Name.Substring("get_".Length);
            if (targetMethod.Name.StartsWith("set_"))
            {
                values[property] = args[0];
                return null;
            }
            if (!values.TryGetValue(property, out object value))
                values[property] = value = NewValue(targetMethod.ReturnType, property);
            return value;
        }

        private object NewValue(Type type, string property)
        {
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(IContainers<>))
                return Activator.CreateInstance(typeof(Containers<>).MakeGenericType(type.GetGenericArguments()), this);
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(IParameters<>))
                return Activator.CreateInstance(typeof(Parameters<>).MakeGenericType(type.GetGenericArguments()));
            if (typeof(IModuleContainer).IsAssignableFrom(type))
                return Create(type, property, this, Configuration);
            return type.IsValueType ? Activator.CreateInstance(type) : null;
        }
    }

    /// <summary>A list of child containers; each one added is made for T and owned by the list.</summary>
    public class Containers<T> : Collection<T>, IContainers<T> where T : IModuleContainer
    {
        public Containers(ContainerBase parent)
        {
            Parent = parent;
        }

        public object Parent { get; }

        public T AddNew(string name)
        {
            var container = (T)(object)ContainerBase.Create(typeof(T), name, this, ((ContainerBase)Parent).Configuration);
            Add(container);
            return container;
        }

        public T GetContainerByName(string name)
        {
            return this.FirstOrDefault(container => container.GetName() == name);
        }
    }

    public class Parameters<T> : List<T>, IParameters<T>
    {
    }

    /// <summary>
    /// A module configuration: makes modules by interface and name, and holds the system elements
    /// (data elements, operations) that the modules' references name, by path.
    /// </summary>
    public class ModuleConfiguration : IModuleConfiguration
    {
        private readonly List<ContainerBase> modules = new List<ContainerBase>();
        private readonly Dictionary<string, object> elements = new Dictionary<string, object>();

        public T AddModule<T>(string name) where T : IModule
        {
            var module = ContainerBase.Create(typeof(T), name, null, this);
            modules.Add(module);
            return (T)(object)module;
        }

        public void AddElement(string path, object element)
        {
            elements[path] = element;
        }

        /// <summary>The container whose qualified name is the path, else the element held under it, else null.</summary>
        internal object Resolve(string path)
        {
            if (path == null)
                return null;
            var segments = path.Split('/', StringSplitOptions.RemoveEmptyEntries);
            var target = modules.FirstOrDefault(module => segments.Length > 0 && module.Name == segments[0]);
            foreach (var segment in segments.Skip(1))
                target = target?.Child(segment);
            return (object)target ?? elements.GetValueOrDefault(path);
        }
    }
}
