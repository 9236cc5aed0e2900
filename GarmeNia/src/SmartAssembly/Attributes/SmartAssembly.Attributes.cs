using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.ExceptionServices;
using System.Runtime.CompilerServices;

namespace SmartAssembly.Attributes
{
	/// <summary>
	/// These attributes have empty bodies; they take effect only through SmartAssembly processing
	/// the built assembly, not at run time.
	/// </summary>
	[AttributeUsage( AttributeTargets.Class | AttributeTargets.Struct | AttributeTargets.Constructor | AttributeTargets.Method )]
	public sealed class DoNotCaptureVariablesAttribute : Attribute
	{
		/// <summary>
		/// Create a new instance of DoNotCaptureVariablesAttribute.
		/// </summary>
		public DoNotCaptureVariablesAttribute()
		{}
	}

	[AttributeUsage(AttributeTargets.Class | AttributeTargets.Struct | AttributeTargets.Field, Inherited = true)]
	[DoNotPrune]
	[DoNotObfuscate]
	public sealed class DoNotCaptureAttribute : Attribute
	{
		/// <summary>
		/// Create a new instance of DoNotCaptureAttribute.
		/// </summary>
		public DoNotCaptureAttribute()
		{ }
	}

	/// <summary>
	/// Marks a method for SmartAssembly exception reporting; nothing here reads it.
	/// </summary>
	[AttributeUsage(AttributeTargets.Method)]
	public sealed class ReportExceptionAttribute : Attribute
	{
		/// <summary>
		/// Create a new instance of ReportExceptionAttribute.
		/// </summary>
		public ReportExceptionAttribute()
		{
		}
	}

	/// <summary>
	/// Both constructors discard their arguments; the feature name exists only as attribute data in
	/// metadata.
	/// </summary>
	[AttributeUsage(AttributeTargets.Method | AttributeTargets.Constructor)]
	public class ReportUsageAttribute : Attribute
	{
		/// <summary>
		/// Create a new instance of ReportUsageAttribute.
		/// </summary>
		public ReportUsageAttribute()
		{ }

		/// <summary>
		/// Create a new instance of ReportUsageAttribute with a given feature name.
		/// </summary>
		/// <param name="featureName">The feature name.</param>
		public ReportUsageAttribute(string featureName)
		{ }
	}

	[AttributeUsage( AttributeTargets.Assembly | AttributeTargets.Module | AttributeTargets.Class | AttributeTargets.Struct | AttributeTargets.Constructor | AttributeTargets.Method )]
	public sealed class ExcludeFromMemberRefsProxyAttribute : Attribute
	{
		/// <summary>
		/// Create a new instance of ExcludeFromMemberRefsProxyAttribute.
		/// </summary>
		public ExcludeFromMemberRefsProxyAttribute()
		{ }
	}

	#region Attributes for use with SmartAssembly

	/// <summary>
	/// The newName argument is not stored; SmartAssembly reads it from the attribute data in
	/// metadata.
	/// </summary>
	[AttributeUsage(AttributeTargets.Class | AttributeTargets.Struct | AttributeTargets.Enum | AttributeTargets.Method | AttributeTargets.Field | AttributeTargets.Interface)]
	public sealed class ObfuscateToAttribute : Attribute
	{
		/// <summary>
		/// Create a new instance of ObfuscateToAttribute.
		/// </summary>
		public ObfuscateToAttribute(string newName)
		{ }
	}
	
    /// <summary>
    /// Covers the widest set of targets of these attributes, down to assembly and delegate.
    /// </summary>
    [AttributeUsage(AttributeTargets.Assembly | AttributeTargets.Module | AttributeTargets.Class | AttributeTargets.Struct | 
        AttributeTargets.Enum | AttributeTargets.Method | AttributeTargets.Field | 
        AttributeTargets.Interface | AttributeTargets.Delegate)]
	public sealed class DoNotObfuscateAttribute : Attribute
	{
		/// <summary>
		/// Create a new instance of DoNotObfuscateAttribute.
		/// </summary>
		public DoNotObfuscateAttribute()
		{ }
    }

    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Struct | AttributeTargets.Enum | AttributeTargets.Interface)]
	public sealed class DoNotObfuscateTypeAttribute : Attribute
	{
		/// <summary>
		/// Create a new instance of DoNotObfuscateTypeAttribute.
		/// </summary>
		public DoNotObfuscateTypeAttribute()
		{ }
    }

	[AttributeUsage(AttributeTargets.Class | AttributeTargets.Struct | AttributeTargets.Enum | AttributeTargets.Interface)]
	public sealed class ObfuscateNamespaceToAttribute : Attribute
	{
		/// <summary>
		/// Create a new instance of ObfuscateNamespaceToAttribute.
		/// </summary>
		public ObfuscateNamespaceToAttribute(string newName)
		{ }
	}
	
	/// <summary>
	/// Can be placed on nearly every kind of member, so any single item can be kept out of pruning.
	/// </summary>
	[AttributeUsage(AttributeTargets.Assembly | AttributeTargets.Module | AttributeTargets.Class | AttributeTargets.Struct | AttributeTargets.Enum | AttributeTargets.Constructor | AttributeTargets.Method | AttributeTargets.Property | AttributeTargets.Field | AttributeTargets.Event | AttributeTargets.Interface | AttributeTargets.Parameter | AttributeTargets.Delegate)]
	public sealed class DoNotPruneAttribute : Attribute
	{
		/// <summary>
		/// Create a new instance of DoNotPruneAttribute.
		/// </summary>
		public DoNotPruneAttribute()
		{ }
	}

	[AttributeUsage(AttributeTargets.Class | AttributeTargets.Struct | AttributeTargets.Enum | AttributeTargets.Interface)]
	public sealed class DoNotPruneTypeAttribute : Attribute
	{
		/// <summary>
		/// Create a new instance of DoNotPruneTypeAttribute.
		/// </summary>
		public DoNotPruneTypeAttribute()
		{ }
    }

    /// <summary>
    /// The only one of these without an explicit constructor or summary, as it takes no arguments.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class DoNotSealTypeAttribute : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Struct | AttributeTargets.Constructor | AttributeTargets.Method)]
    public sealed class DoNotObfuscateControlFlowAttribute : Attribute
    {
        /// <summary>
        /// Create a new instance of DoNotObfuscateControlFlowAttribute.
        /// </summary>
        public DoNotObfuscateControlFlowAttribute()
        {
        }
    }

    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Struct | AttributeTargets.Constructor | AttributeTargets.Method)]
    public sealed class ObfuscateControlFlowAttribute : Attribute
    {
        /// <summary>
        /// Create a new instance of ObfuscateControlFlowAttribute.
        /// </summary>
        public ObfuscateControlFlowAttribute()
        {
        }
    }


    [AttributeUsage(AttributeTargets.Assembly | AttributeTargets.Module | AttributeTargets.Class | AttributeTargets.Struct | AttributeTargets.Constructor | AttributeTargets.Method)]
    public sealed class DoNotEncodeStringsAttribute : Attribute
    {
        /// <summary>
        /// Create a new instance of DoNotEncodeStringsAttribute.
        /// </summary>
        public DoNotEncodeStringsAttribute()
        {
        }
    }

    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Struct | AttributeTargets.Constructor | AttributeTargets.Method)]
    public sealed class EncodeStringsAttribute : Attribute
    {
        /// <summary>
        /// Create a new instance of EncodeStringsAttribute.
        /// </summary>
        public EncodeStringsAttribute()
        {
        }
    }

	#endregion
}
