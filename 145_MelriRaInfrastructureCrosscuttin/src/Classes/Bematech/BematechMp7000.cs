/*
 * Decides whether ISS discounts are allowed on this Bematech printer driver by reading a fiscal
 * flags word through Bematech_FI_FlagsFiscais3MFD and testing one bit of it. The constructor runs
 * module initialization, and internal static helpers cast an untyped object to EcfDefault to reach
 * its members.
 */
using System.Runtime.CompilerServices;
using MelriRa.Infrastructure.Crosscutting.Ecf.Interfaces;
using ModuleInitialization;

namespace MelriRa.Infrastructure.Crosscutting.Ecf.Classes.Bematech
{
	public class BematechMp7000 : BematechDefault
	{
		/// <summary>
		/// The native call's return code goes to TratarRetornoDoComando before the flags are looked
		/// at. The flag then ends true only when the 8 bit is set.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void CarregarPermissaoDescontoIss()
		{
			var flags = 0;
			var retorno = BematechDeclaracoes.Bematech_FI_FlagsFiscais3MFD(ref flags);
			TratarRetornoDoComando(retorno);
			// Resets the flag first, so a true value from an earlier call does not survive when
			// the bit is now clear.
			PermiteDescontoIss = false;
			// Removing the 128, 64, 32 and 16 bits does not touch the 8 bit. For example, flags
			// 200 (128+64+8) becomes 8 and the permission is set, while 240 becomes 0 and it stays
			// false.
			if ((flags & 128) == 128)
			{
				flags -= 128;
			}
			if ((flags & 64) == 64)
			{
				flags -= 64;
			}
			if ((flags & 32) == 32)
			{
				flags -= 32;
			}
			if ((flags & 16) == 16)
			{
				flags -= 16;
			}
			if ((flags & 8) == 8)
			{
				PermiteDescontoIss = true;
			}
		}

		/// <summary>
		/// The base constructor runs before this body, then ModuleInitializer.Initialize.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public BematechMp7000()
		{
			InicializarModulo();
		}

		/// <summary>
		/// A non-EcfDefault argument throws InvalidCastException, and null throws
		/// NullReferenceException on the call.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void TratarRetorno(object ecf, int codigoRetorno)
        {
			((EcfDefault) ecf).TratarRetornoDoComando(codigoRetorno);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void DefinirPermiteDescontoIss(object ecf, bool value)
        {
			((EcfDefault) ecf).PermiteDescontoIss = value;
		}

		/// <summary>
		/// Returns a constant and reads no state.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static bool Verdadeiro()
        {
			return true;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static bool Falso()
        {
			return false;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void InicializarModulo()
        {
			ModuleInitializer.Initialize();
		}
	}
}
