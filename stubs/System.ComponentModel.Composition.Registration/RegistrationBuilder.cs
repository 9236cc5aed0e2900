// Stand-in for System.ComponentModel.Composition.Registration (RegistrationBuilder, part of .NET Framework,
// absent from Mono): only ForTypesDerivedFrom<T>().Export().SetCreationPolicy(...), the members the callers use.
// A catalog built with this reflection context sees [Export] and [PartCreationPolicy] on every matching type.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace System.ComponentModel.Composition.Registration
{
    public class RegistrationBuilder : ReflectionContext
    {
        private readonly List<PartBuilder> builders = new List<PartBuilder>();

        public PartBuilder ForTypesDerivedFrom<T>()
        {
            var builder = new PartBuilder(type => type != typeof(T) && typeof(T).IsAssignableFrom(type));
            builders.Add(builder);
            return builder;
        }

        public override Assembly MapAssembly(Assembly assembly)
        {
            return assembly;
        }

        /// <summary>
        /// A matching type is seen through a TypeDelegator that adds the convention attributes.
        /// </summary>
        public override TypeInfo MapType(TypeInfo type)
        {
            var declared = type.GetCustomAttributes(false).ToList();
            var added = builders.Where(b => b.Matches(type)).SelectMany(b => b.Attributes(declared)).ToList();
            return added.Count == 0 ? type : new ConventionType(type, declared.Concat(added).ToArray());
        }

        private class ConventionType : TypeDelegator
        {
            private readonly object[] attributes;

            public ConventionType(Type type, object[] attributes) : base(type)
            {
                this.attributes = attributes;
            }

            public override object[] GetCustomAttributes(bool inherit)
            {
                return (object[])attributes.Clone();
            }

            public override object[] GetCustomAttributes(Type attributeType, bool inherit)
            {
                var found = attributes.Where(attributeType.IsInstanceOfType).ToArray();
                var result = Array.CreateInstance(attributeType, found.Length);
                Array.Copy(found, result, found.Length);
                return (object[])result;
            }

            public override bool IsDefined(Type attributeType, bool inherit)
            {
                return attributes.Any(attributeType.IsInstanceOfType);
            }

            public override IList<CustomAttributeData> GetCustomAttributesData()
            {
                return typeImpl.GetCustomAttributesData();
            }
        }
    }

    public class PartBuilder
    {
        private readonly Predicate<Type> filter;
        private bool export;
        private CreationPolicy? policy;

        internal PartBuilder(Predicate<Type> filter)
        {
            this.filter = filter;
        }

        internal bool Matches(Type type)
        {
            return !type.IsAbstract && type.IsClass && filter(type);
        }

        public PartBuilder Export()
        {
            export = true;
            return this;
        }

        public PartBuilder SetCreationPolicy(CreationPolicy creationPolicy)
        {
            policy = creationPolicy;
            return this;
        }

        internal IEnumerable<object> Attributes(List<object> declared)
        {
            // The type is exported under its own type, as ExportAttribute() on the class does.
            if (export)
            {
                yield return new ExportAttribute();
            }
            if (policy.HasValue && !declared.OfType<PartCreationPolicyAttribute>().Any())
            {
                yield return new PartCreationPolicyAttribute(policy.Value);
            }
        }
    }
}
