/*
 * Declares a COM event interface and a matching set of .NET delegate types for callbacks raised by
 * a COM component. The interface is dispatch-only, so the component calls its members through
 * IDispatch::Invoke. Each call is routed by the DispId on the member, not by its name. Members
 * fall into two families: Fcm* members are keyed by a Slave byte and IdCode* members by a Mab
 * byte, and most are further narrowed by Bomba and Bico bytes. Each delegate repeats the parameter
 * list of one interface member, so handlers written against a delegate take the same arguments the
 * sink receives.
 */
namespace GarroVex {
    using System;
    using System.Runtime.InteropServices;

    /// <summary>
    /// ComImport with this Guid marks the interface as defined outside .NET. The Guid is the
    /// interface identifier that the component's events are bound by, so changing it would stop
    /// this sink from matching the source. FDispatchable lets the interface be reached through
    /// IDispatch, and FNonExtensible marks its dispatch member set as fixed at runtime.
    /// </summary>
    [ComImport()]
    [Guid("18B9FD51-4B14-4BBB-B215-6FFD806B588D")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [TypeLibType(TypeLibTypeFlags.FDispatchable | TypeLibTypeFlags.FNonExtensible)]
    public interface IGalvolioEvents {
        
        /// <summary>
        /// Arguments arrive by position through Invoke, so parameter order and types must stay
        /// exactly as declared here. Each int value is directly followed by a byte whose name ends
        /// in CasaDecimal, and the two should be read together. This member has the same full
        /// signature as IdCodeAbasteceu (DispId 212), so only the DispId tells the two calls apart.
        /// The two strings are marshaled from BSTRs into managed strings.
        /// </summary>
        [DispId(201)]
        void IdCodeRetornoAbatFlash([In()] byte Mab, [In()] byte Bomba, [In()] byte Bico, [In()] int Volume, [In()] byte VolumeCasaDecimal, [In()] int TotalInicial, [In()] byte TotalInicialCasaDecimal, [In()] int TotalFinal, [In()] byte TotalFinalCasaDecimal, [In()] int PrecoPorLitro, [In()] byte PrecoPorLitroCasaDecimal, [In()] int Data, [In()] int Hora, [In()] [MarshalAs(UnmanagedType.BStr)] string TagFrentista, [In()] [MarshalAs(UnmanagedType.BStr)] string TagCliente, [In()] byte FlagAbastecimentoOff, [In()] int NumeroAbastecimento);
        
        /// <summary>
        /// The argument layout differs from the IdCode members. All four int values come first, and
        /// their four CasaDecimal bytes follow in the same order. Hora also comes before Data here,
        /// while the IdCode members pass Data before Hora. Reading one family's layout as if it
        /// were the other's would mix up the values.
        /// </summary>
        [DispId(203)]
        void FcmAbasteceu([In()] byte Slave, [In()] byte Bomba, [In()] byte Bico, [In()] int Volume, [In()] int TotalInicial, [In()] int TotalFinal, [In()] int PrecoPorLitro, [In()] byte VolumeCasaDecimal, [In()] byte TotalInicialCasaDecimal, [In()] byte TotalFinalCasaDecimal, [In()] byte PrecoPorLitroCasaDecimal, [In()] int Hora, [In()] int Data);
        
        [DispId(204)]
        void FcmMudancaDeEstado([In()] byte Slave, [In()] byte Bomba, [In()] byte Bico, [In()] byte Estado);
        
        [DispId(205)]
        void FcmVolume([In()] byte Slave, [In()] byte Bomba, [In()] byte Bico, [In()] int Volume, [In()] byte VolumeCasaDecimal);
        
        [DispId(206)]
        void FcmTotalizador([In()] byte Slave, [In()] byte Bomba, [In()] byte Bico, [In()] int Totalizador, [In()] byte TotalizadorCasaDecimal);
        
        [DispId(207)]
        void FcmPrecoPorLitro([In()] byte Slave, [In()] byte Bomba, [In()] byte Bico, [In()] int PrecoPorLitro, [In()] byte PrecoPorLitroCasaDecimal);
        
        [DispId(208)]
        void FcmVersaoFcmSlave([In()] byte Slave, [In()] int Versao);
        
        [DispId(209)]
        void RetornoEspecial([In()] byte Slave, [In()] byte Bomba, [In()] byte Bico, [In()] int CodigoRetorno, [In()] int Retorno1, [In()] int Retorno2, [In()] int Retorno3);
        
        [DispId(210)]
        void FcmEventoSlave([In()] byte Slave, [In()] byte Bomba, [In()] byte Bico, [In()] int Evento);
        
        [DispId(211)]
        void FcmErroDLL([In()] byte Erro);
        
        /// <summary>
        /// Takes the same parameters, in the same order, as IdCodeRetornoAbatFlash. A handler that
        /// needs to tell the two calls apart has to be attached to each event separately, because
        /// the signature alone does not distinguish them.
        /// </summary>
        [DispId(212)]
        void IdCodeAbasteceu([In()] byte Mab, [In()] byte Bomba, [In()] byte Bico, [In()] int Volume, [In()] byte VolumeCasaDecimal, [In()] int TotalInicial, [In()] byte TotalInicialCasaDecimal, [In()] int TotalFinal, [In()] byte TotalFinalCasaDecimal, [In()] int PrecoPorLitro, [In()] byte PrecoPorLitroCasaDecimal, [In()] int Data, [In()] int Hora, [In()] [MarshalAs(UnmanagedType.BStr)] string TagFrentista, [In()] [MarshalAs(UnmanagedType.BStr)] string TagCliente, [In()] byte FlagAbastecimentoOff, [In()] int NumeroAbastecimento);
        
        [DispId(213)]
        void IdCodeMudancaDeEstado([In()] byte Mab, [In()] byte Bomba, [In()] byte Bico, [In()] byte Estado);
        
        [DispId(214)]
        void IdCodeVolume([In()] byte Mab, [In()] byte Bomba, [In()] byte Bico, [In()] int Volume, [In()] byte VolumeCasaDecimal);
        
        [DispId(215)]
        void IdCodeTotalizador([In()] byte Mab, [In()] byte Bomba, [In()] byte Bico, [In()] int Totalizador, [In()] byte TotalizadorCasaDecimal);
        
        [DispId(216)]
        void IdCodePrecoPorLitro([In()] byte Mab, [In()] byte Bomba, [In()] byte Bico, [In()] int PrecoPorLitro, [In()] byte PrecoPorLitroCasaDecimal);
        
        [DispId(217)]
        void IdCodeNumAbastOff([In()] byte Mab, [In()] int NumeroAbastecimantosOffline);
        
        [DispId(218)]
        void IdCodeValorBombaAbast([In()] byte Mab, [In()] byte Bomba, [In()] byte Bico, [In()] int Valor, [In()] byte ValorCasaDecimal);
        
        [DispId(219)]
        void IdCodeConfigMab([In()] byte Mab, [In()] byte NumeroBombas, [In()] byte ModoOperacao, [In()] byte TipoBomba);
        
        [DispId(220)]
        void IdCodeInfoEvento([In()] byte Mab, [In()] byte Bomba, [In()] byte Bico, [In()] byte Evento);
        
        /// <summary>
        /// This is the highest DispId in the interface. Like IdCodeNumAbastOff, it carries only the
        /// Mab byte and one int, with no Bomba or Bico.
        /// </summary>
        [DispId(221)]
        void IdCodeErroCrcTab([In()] byte Mab, [In()] int Crc);
    }
    
    /// <summary>
    /// ComVisible(false) keeps each delegate out of any type library exported from this assembly,
    /// so the delegates are for managed code only and COM clients never see them. This delegate and
    /// IGalvolioEvents_IdCodeAbasteceuEventHandler have identical signatures, so a single method
    /// can be bound to both.
    /// </summary>
    [ComVisible(false)]
    public delegate void IGalvolioEvents_IdCodeRetornoAbatFlashEventHandler([In()] byte Mab, [In()] byte Bomba, [In()] byte Bico, [In()] int Volume, [In()] byte VolumeCasaDecimal, [In()] int TotalInicial, [In()] byte TotalInicialCasaDecimal, [In()] int TotalFinal, [In()] byte TotalFinalCasaDecimal, [In()] int PrecoPorLitro, [In()] byte PrecoPorLitroCasaDecimal, [In()] int Data, [In()] int Hora, [In()] [MarshalAs(UnmanagedType.BStr)] string TagFrentista, [In()] [MarshalAs(UnmanagedType.BStr)] string TagCliente, [In()] byte FlagAbastecimentoOff, [In()] int NumeroAbastecimento);
    
    /// <summary>
    /// Mirrors FcmAbasteceu, including its layout of values first and decimal bytes after, and its
    /// Hora-before-Data order. Any code that forwards sink calls to this delegate must pass the
    /// arguments through in exactly that order.
    /// </summary>
    [ComVisible(false)]
    public delegate void IGalvolioEvents_FcmAbasteceuEventHandler([In()] byte Slave, [In()] byte Bomba, [In()] byte Bico, [In()] int Volume, [In()] int TotalInicial, [In()] int TotalFinal, [In()] int PrecoPorLitro, [In()] byte VolumeCasaDecimal, [In()] byte TotalInicialCasaDecimal, [In()] byte TotalFinalCasaDecimal, [In()] byte PrecoPorLitroCasaDecimal, [In()] int Hora, [In()] int Data);
    
    [ComVisible(false)]
    public delegate void IGalvolioEvents_FcmMudancaDeEstadoEventHandler([In()] byte Slave, [In()] byte Bomba, [In()] byte Bico, [In()] byte Estado);
    
    [ComVisible(false)]
    public delegate void IGalvolioEvents_FcmVolumeEventHandler([In()] byte Slave, [In()] byte Bomba, [In()] byte Bico, [In()] int Volume, [In()] byte VolumeCasaDecimal);
    
    [ComVisible(false)]
    public delegate void IGalvolioEvents_FcmTotalizadorEventHandler([In()] byte Slave, [In()] byte Bomba, [In()] byte Bico, [In()] int Totalizador, [In()] byte TotalizadorCasaDecimal);
    
    [ComVisible(false)]
    public delegate void IGalvolioEvents_FcmPrecoPorLitroEventHandler([In()] byte Slave, [In()] byte Bomba, [In()] byte Bico, [In()] int PrecoPorLitro, [In()] byte PrecoPorLitroCasaDecimal);
    
    [ComVisible(false)]
    public delegate void IGalvolioEvents_FcmVersaoFcmSlaveEventHandler([In()] byte Slave, [In()] int Versao);
    
    [ComVisible(false)]
    public delegate void IGalvolioEvents_RetornoEspecialEventHandler([In()] byte Slave, [In()] byte Bomba, [In()] byte Bico, [In()] int CodigoRetorno, [In()] int Retorno1, [In()] int Retorno2, [In()] int Retorno3);
    
    [ComVisible(false)]
    public delegate void IGalvolioEvents_FcmEventoSlaveEventHandler([In()] byte Slave, [In()] byte Bomba, [In()] byte Bico, [In()] int Evento);
    
    [ComVisible(false)]
    public delegate void IGalvolioEvents_FcmErroDLLEventHandler([In()] byte Erro);
    
    /// <summary>
    /// Its signature matches IGalvolioEvents_IdCodeRetornoAbatFlashEventHandler exactly, so the
    /// compiler will accept a handler meant for one event on the other. Check which event a handler
    /// is attached to before changing what it does with the arguments.
    /// </summary>
    [ComVisible(false)]
    public delegate void IGalvolioEvents_IdCodeAbasteceuEventHandler([In()] byte Mab, [In()] byte Bomba, [In()] byte Bico, [In()] int Volume, [In()] byte VolumeCasaDecimal, [In()] int TotalInicial, [In()] byte TotalInicialCasaDecimal, [In()] int TotalFinal, [In()] byte TotalFinalCasaDecimal, [In()] int PrecoPorLitro, [In()] byte PrecoPorLitroCasaDecimal, [In()] int Data, [In()] int Hora, [In()] [MarshalAs(UnmanagedType.BStr)] string TagFrentista, [In()] [MarshalAs(UnmanagedType.BStr)] string TagCliente, [In()] byte FlagAbastecimentoOff, [In()] int NumeroAbastecimento);
    
    [ComVisible(false)]
    public delegate void IGalvolioEvents_IdCodeMudancaDeEstadoEventHandler([In()] byte Mab, [In()] byte Bomba, [In()] byte Bico, [In()] byte Estado);
    
    [ComVisible(false)]
    public delegate void IGalvolioEvents_IdCodeVolumeEventHandler([In()] byte Mab, [In()] byte Bomba, [In()] byte Bico, [In()] int Volume, [In()] byte VolumeCasaDecimal);
    
    [ComVisible(false)]
    public delegate void IGalvolioEvents_IdCodeTotalizadorEventHandler([In()] byte Mab, [In()] byte Bomba, [In()] byte Bico, [In()] int Totalizador, [In()] byte TotalizadorCasaDecimal);
    
    [ComVisible(false)]
    public delegate void IGalvolioEvents_IdCodePrecoPorLitroEventHandler([In()] byte Mab, [In()] byte Bomba, [In()] byte Bico, [In()] int PrecoPorLitro, [In()] byte PrecoPorLitroCasaDecimal);
    
    [ComVisible(false)]
    public delegate void IGalvolioEvents_IdCodeNumAbastOffEventHandler([In()] byte Mab, [In()] int NumeroAbastecimantosOffline);
    
    [ComVisible(false)]
    public delegate void IGalvolioEvents_IdCodeValorBombaAbastEventHandler([In()] byte Mab, [In()] byte Bomba, [In()] byte Bico, [In()] int Valor, [In()] byte ValorCasaDecimal);
    
    [ComVisible(false)]
    public delegate void IGalvolioEvents_IdCodeConfigMabEventHandler([In()] byte Mab, [In()] byte NumeroBombas, [In()] byte ModoOperacao, [In()] byte TipoBomba);
    
    [ComVisible(false)]
    public delegate void IGalvolioEvents_IdCodeInfoEventoEventHandler([In()] byte Mab, [In()] byte Bomba, [In()] byte Bico, [In()] byte Evento);
    
    /// <summary>
    /// Like every delegate above it, this parameter list matches its interface member exactly,
    /// including the [In] attributes. A change to either one has to be made to the other as well.
    /// </summary>
    [ComVisible(false)]
    public delegate void IGalvolioEvents_IdCodeErroCrcTabEventHandler([In()] byte Mab, [In()] int Crc);
}
