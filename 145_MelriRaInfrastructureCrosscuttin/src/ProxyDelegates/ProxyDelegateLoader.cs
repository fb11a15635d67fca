/*
 * Reflection helpers that resolve types and methods from a module by metadata token, build
 * delegates from resolved methods and set field values. Each helper is a non-inlined static method
 * taking untyped arguments. The static constructor runs ModuleInitializer.Initialize and then
 * caches this assembly's manifest module in manifestModule. The instance constructor runs the same
 * initialization and then hands itself to the HU46yhMlenchY0Bcr6u callback.
 */
using System;
using System.Reflection;
using System.Runtime.CompilerServices;
using ModuleInitialization;

namespace ProxyDelegates
{
	internal partial class ProxyDelegateLoader
	{
		/// <summary>
		/// Typed as object, so ResolveType and ResolveMethod cast it back to Module.
		/// </summary>
		internal static object manifestModule;

		/// <summary>
		/// The instance callback the constructor hands itself to; nothing in the assembly assigns
		/// it, and nothing constructs this class.
		/// </summary>
		internal static ProxyCallback HU46yhMlenchY0Bcr6u;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public ProxyDelegateLoader()
		{
			EnsureInitialized();
			// The field must be assigned before any instance is created. When it is null, this
			// invocation throws NullReferenceException.
			HU46yhMlenchY0Bcr6u(this);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		static ProxyDelegateLoader()
		{
			EnsureInitialized();
			// GetTypeFromHandle on typeof(...).TypeHandle yields the same Type as typeof. Its
			// Assembly is this one, and that assembly's ManifestModule is stored.
			manifestModule = ProxyDelegateLoader.GetManifestModule(ProxyDelegateLoader.GetTypeFromHandle(typeof(ProxyDelegateLoader).TypeHandle).Assembly);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static Type ResolveType(object module, int token)
        {
			// The token must name a type within the given module, otherwise Module.ResolveType
			// throws.
			return ((Module) module).ResolveType(metadataToken: token);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static int GetMetadataToken(object member)
        {
			// Reads MetadataToken after casting, so a non-MemberInfo argument throws
			// InvalidCastException.
			return ((MemberInfo) member).MetadataToken;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object ResolveMethod(object module, int token)
        {
			return ((Module) module).ResolveMethod(metadataToken: token);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object CreateDelegate(Type type, object method)
        {
			// Creates a delegate with no bound target object. A method whose signature does not
			// fit the delegate type throws ArgumentException.
			return Delegate.CreateDelegate(type: type, method: (MethodInfo) method);
		}

		/// <summary>
		/// For a static field the target is ignored and may be null.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetFieldValue(object field, object target, object value)
        {
			((FieldInfo) field).SetValue(obj: target, value: value);
		}

		/// <summary>
		/// Each returns a constant and reads no state.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static bool ReturnTrue()
        {
			return true;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static bool ReturnFalse()
        {
			return false;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void EnsureInitialized()
		{
			ModuleInitializer.Initialize();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static Type GetTypeFromHandle(RuntimeTypeHandle handle)
        {
			return Type.GetTypeFromHandle(handle);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetManifestModule(object assembly)
        {
			return ((Assembly) assembly).ManifestModule;
		}

		/// <summary>
		/// Signature shared by HU46yhMlenchY0Bcr6u here and RP9dusM3cS8VDNom7Ut in
		/// ModuleInitializer. Both constructors pass the new instance as object.
		/// </summary>
		internal delegate void ProxyCallback(object o);
	}
}
