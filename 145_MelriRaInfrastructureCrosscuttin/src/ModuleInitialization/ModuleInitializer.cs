using System.Runtime.CompilerServices;

namespace ModuleInitialization
{
	internal partial class ModuleInitializer
	{
		/// <summary>
		/// Empty body, so callers may invoke it any number of times at no cost.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void Initialize()
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public ModuleInitializer()
		{
			ModuleInitializer.RP9dusM3cS8VDNom7Ut(this);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		static ModuleInitializer()
		{
		}

		/// <summary>
		/// No method shown here reads or writes this flag.
		/// </summary>
		private static bool initialized;

		/// <summary>
		/// The instance callback the constructor hands itself to; nothing in the assembly assigns
		/// it, and nothing constructs this class.
		/// </summary>
		internal static ProxyDelegates.ProxyDelegateLoader.ProxyCallback RP9dusM3cS8VDNom7Ut;
	}
}
