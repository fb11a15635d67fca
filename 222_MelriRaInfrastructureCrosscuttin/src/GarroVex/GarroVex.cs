/*
 * Declares COM event-handler delegate types for the GarroVex library. Each carries a
 * TypeIdentifier with the same scope GUID and its full type name, so the runtime treats these
 * local declarations as equivalent to the library's own types. There are two families, Fcm
 * handlers keyed by Slave and IdCode handlers keyed by Mab. Each family covers a completed
 * abastecimento, a state change and a totalizer reading. Amounts arrive as int values paired with
 * byte CasaDecimal parameters, and scaling is left to the handler.
 */
using System.Runtime.InteropServices;

namespace GarroVex {
	/// <summary>
	/// Parameter order must match the COM signature exactly. Here all four CasaDecimal bytes follow
	/// the int amounts, and Hora comes before Data, the reverse of the IdCode handler.
	/// </summary>
	[TypeIdentifier("189573c9-3086-4e7d-9898-30ea2ec190bb", "GarroVex.IGalvolioEvents_FcmAbasteceuEventHandler")]
	public delegate void IGalvolioEvents_FcmAbasteceuEventHandler([In] byte Slave, [In] byte Bomba, [In] byte Bico, [In] int Volume, [In] int TotalInicial, [In] int TotalFinal, [In] int PrecoPorLitro, [In] byte VolumeCasaDecimal, [In] byte TotalInicialCasaDecimal, [In] byte TotalFinalCasaDecimal, [In] byte PrecoPorLitroCasaDecimal, [In] int Hora, [In] int Data);

	[TypeIdentifier("189573c9-3086-4e7d-9898-30ea2ec190bb", "GarroVex.IGalvolioEvents_FcmMudancaDeEstadoEventHandler")]
	public delegate void IGalvolioEvents_FcmMudancaDeEstadoEventHandler([In] byte Slave, [In] byte Bomba, [In] byte Bico, [In] byte Estado);

	[TypeIdentifier("189573c9-3086-4e7d-9898-30ea2ec190bb", "GarroVex.IGalvolioEvents_FcmTotalizadorEventHandler")]
	public delegate void IGalvolioEvents_FcmTotalizadorEventHandler([In] byte Slave, [In] byte Bomba, [In] byte Bico, [In] int Totalizador, [In] byte TotalizadorCasaDecimal);

	/// <summary>
	/// This is the only version handler; it is keyed by Slave alone, with no Bomba or Bico.
	/// </summary>
	[TypeIdentifier("189573c9-3086-4e7d-9898-30ea2ec190bb", "GarroVex.IGalvolioEvents_FcmVersaoFcmSlaveEventHandler")]
	public delegate void IGalvolioEvents_FcmVersaoFcmSlaveEventHandler([In] byte Slave, [In] int Versao);

	/// <summary>
	/// The two tag strings arrive as BSTR through MarshalAs and are converted to managed strings.
	/// Each amount is followed directly by its CasaDecimal byte, and Data comes before Hora.
	/// </summary>
	[TypeIdentifier("189573c9-3086-4e7d-9898-30ea2ec190bb", "GarroVex.IGalvolioEvents_IdCodeAbasteceuEventHandler")]
	public delegate void IGalvolioEvents_IdCodeAbasteceuEventHandler([In] byte Mab, [In] byte Bomba, [In] byte Bico, [In] int Volume, [In] byte VolumeCasaDecimal, [In] int TotalInicial, [In] byte TotalInicialCasaDecimal, [In] int TotalFinal, [In] byte TotalFinalCasaDecimal, [In] int PrecoPorLitro, [In] byte PrecoPorLitroCasaDecimal, [In] int Data, [In] int Hora, [MarshalAs(UnmanagedType.BStr), In] string TagFrentista, [MarshalAs(UnmanagedType.BStr), In] string TagCliente, [In] byte FlagAbastecimentoOff, [In] int NumeroAbastecimento);

	/// <summary>
	/// Reports a Mab's configuration as bytes: NumeroBombas, ModoOperacao and TipoBomba.
	/// </summary>
	[TypeIdentifier("189573c9-3086-4e7d-9898-30ea2ec190bb", "GarroVex.IGalvolioEvents_IdCodeConfigMabEventHandler")]
	public delegate void IGalvolioEvents_IdCodeConfigMabEventHandler([In] byte Mab, [In] byte NumeroBombas, [In] byte ModoOperacao, [In] byte TipoBomba);

	/// <summary>
	/// Same layout as the Fcm state-change handler, with Mab in place of Slave.
	/// </summary>
	[TypeIdentifier("189573c9-3086-4e7d-9898-30ea2ec190bb", "GarroVex.IGalvolioEvents_IdCodeMudancaDeEstadoEventHandler")]
	public delegate void IGalvolioEvents_IdCodeMudancaDeEstadoEventHandler([In] byte Mab, [In] byte Bomba, [In] byte Bico, [In] byte Estado);

	/// <summary>
	/// Mirrors the Fcm totalizer handler, with Mab in place of Slave.
	/// </summary>
	[TypeIdentifier("189573c9-3086-4e7d-9898-30ea2ec190bb", "GarroVex.IGalvolioEvents_IdCodeTotalizadorEventHandler")]
	public delegate void IGalvolioEvents_IdCodeTotalizadorEventHandler([In] byte Mab, [In] byte Bomba, [In] byte Bico, [In] int Totalizador, [In] byte TotalizadorCasaDecimal);
}
