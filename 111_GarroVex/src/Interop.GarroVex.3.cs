/*
 * Declares the managed view of a COM dual interface with forty-two methods, reached through the
 * runtime callable wrapper of a COM object that answers to the interface ID below. Early-bound
 * calls go through vtable slots taken from each member's position, while DispId values 201 to 242
 * serve late-bound IDispatch callers. The members form an Fcm group, plus CmdEspecial, and an
 * IdCode group, and each group has its own Open and Close method. Every method returns a raw int
 * and takes only by-value inputs, so that int is the only thing a call hands back.
 */
namespace GarroVex
{
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    /// <summary>
    /// ComImport means no managed code implements this interface. A cast of a COM object to it runs
    /// QueryInterface with the Guid below, and if the object lacks that ID the cast throws
    /// InvalidCastException, so the Guid must match the native interface exactly.
    /// </summary>
    [ComImport]
    [TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
    [Guid("158A65BF-12F0-4053-B26D-2BCCE31D3AAD")]
    public interface IGalvolio
    {
        /// <summary>
        /// PreserveSig hands back the native int as it is, rather than turning a failing HRESULT
        /// into an exception, and every member here uses it. A failure shows only in this number,
        /// so each call site has to check it itself.
        /// </summary>
        [DispId(201)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        int FcmOpen(
            [In] byte NumeroMaster);
        
        [DispId(202)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        int FcmSetNumSlaves(
            [In] byte NumeroSlave);
        
        [DispId(203)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        int FcmConfiguraSlave(
            [In] byte Slave, [In] byte Bomba);
        
        [DispId(204)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        int FcmConfigConcentrador(
            [In] byte Slave, [In] byte Bomba, 
            [In] byte ModoOperacao, 
            [In] byte TipoMsgAbastecimento);
        
        [DispId(205)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        int FcmVersaoFcmMaster();
        
        [DispId(206)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        int FcmSolicitaVersaoSlave(
            [In] byte Slave);
        
        [DispId(207)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        int FcmAutorizaAbastecimento(
            [In] byte Slave, [In] byte Bomba, [In] byte Bico);
        
        [DispId(208)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        int FcmSolicitaUltimoVolume(
            [In] byte Slave, [In] byte Bomba, [In] byte Bico);
        
        [DispId(209)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        int FcmSolicitaTotalizador(
            [In] byte Slave, [In] byte Bomba, [In] byte Bico);
        
        [DispId(210)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        int FcmSolicitaPrecoPorLitro(
            [In] byte Slave, [In] byte Bomba, [In] byte Bico);
        
        [DispId(211)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        int FcmTrocaPreco(
            [In] byte Slave, [In] byte Bomba, [In] byte Bico, 
            [In] int PrecoPorLitro, 
            [In] byte PrecoPorLitroCasaDecimal);
        
        [DispId(212)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        int FcmProgramaPrePago(
            [In] byte Slave, [In] byte Bomba, [In] byte Bico, 
            [In] int Volume, 
            [In] byte VolumeCasaDecimal);
        
        [DispId(213)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        int FcmTravaBomba(
            [In] byte Slave, [In] byte Bomba);
        
        [DispId(214)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        int FcmDesTravaBomba(
            [In] byte Slave, [In] byte Bomba);
        
        [DispId(215)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        int FcmObtemStatusBomba(
            [In] byte Slave, [In] byte Bomba);
        
        [DispId(216)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        int FcmConfigTotalizador(
            [In] byte Slave, [In] byte Bomba, [In] byte Bico, 
            [In] int Totalizador);
        
        [DispId(217)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        int CmdEspecial(
            [In] byte Slave, [In] byte Bomba, [In] byte Bico, [In] int Codigo, 
            [In] int Param1, 
            [In] int Param2, 
            [In] int Param3);
        
        /// <summary>
        /// FcmClose takes no arguments, so it can only act on state the COM object itself holds,
        /// not on anything the caller passes.
        /// </summary>
        [DispId(218)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        int FcmClose();
        
        [DispId(219)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        int IdCodeOpen(
            [In] byte NumeroMabs);
        
        [DispId(220)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        int IdCodeSalvaTag(
            [In] byte Mab, [In, MarshalAs(UnmanagedType.BStr)] string Tag, 
            [In] byte FlagTag, 
            [In] int IndexTag, 
            [In] int Codigo);
        
        [DispId(221)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        int IdCodeTestaTag(
            [In] byte Mab, [In, MarshalAs(UnmanagedType.BStr)] string Tag, 
            [In] int IndexTag);
        
        [DispId(222)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        int IdCodeProcuraTag(
            [In] byte Mab, [In, MarshalAs(UnmanagedType.BStr)] string Tag);
        
        [DispId(223)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        int IdCodeObtemUltimoVolume(
            [In] byte Mab, [In] byte Bomba, [In] byte Bico);
        
        [DispId(224)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        int IdCodeObtemTotalizador(
            [In] byte Mab, [In] byte Bomba, [In] byte Bico);
        
        [DispId(225)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        int IdCodeObtemPrecoPorLitro(
            [In] byte Mab, [In] byte Bomba, [In] byte Bico);
        
        [DispId(226)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        int IdCodeTrocaPrecoPorLitro(
            [In] byte Mab, [In] byte Bomba, [In] byte Bico, 
            [In] int PrecoPorLitro, 
            [In] byte PrecoPorLitroCasaDecimal);
        
        [DispId(227)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        int IdCodeSetaPrePago(
            [In] byte Mab, [In] byte Bomba, [In] byte Bico, 
            [In] int Volume, 
            [In] byte VolumeCasaDecimal);
        
        [DispId(228)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        int IdCodeAutorizaAbastecimento(
            [In] byte Mab, [In] byte Bomba, [In] byte Bico);
        
        [DispId(229)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        int IdCodeTravaBomba(
            [In] byte Mab, [In] byte Bomba, [In] byte Bico);
        
        [DispId(230)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        int IdCodeDestravaBomba(
            [In] byte Mab, [In] byte Bomba, [In] byte Bico);
        
        [DispId(231)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        int IdCodeObtemNumAbastOff(
            [In] byte Mab);
        
        [DispId(232)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        int IdCodeLimpaAbastFlash(
            [In] byte Mab);
        
        [DispId(233)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        int IdCodeArmazenaCrcTab(
            [In] byte Mab, [In] int Crc);
        
        [DispId(234)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        int IdCodeObtemAbastFlash(
            [In] byte Mab, [In] int NumeroAbastecimento);
        
        [DispId(235)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        int IdCodeApagaTabFrentista(
            [In] byte Mab);
        
        [DispId(236)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        int IdCodeConfiguraMab(
            [In] byte Mab, [In] byte NumeroBombas, [In] byte TipoBomba, 
            [In] byte ModoOperacao);
        
        [DispId(237)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        int IdCodeObtemConfiguracaoMab(
            [In] byte Mab);
        
        /// <summary>
        /// IdCodeClose is not the last IdCode member, and the members declared after it keep their
        /// place, since their vtable slots depend on it.
        /// </summary>
        [DispId(238)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        int IdCodeClose();
        
        /// <summary>
        /// This method's DispId is 239, after IdCodeClose's 238. Moving it next to
        /// FcmObtemStatusBomba would shift its vtable slot and that of everything after it.
        /// </summary>
        [DispId(239)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        int IdCodeObtemStatusBomba(
            [In] byte Mab, [In] byte Bomba);
        
        [DispId(240)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        int IdCodeObtemAbastecimento(
            [In] byte FlagObtemAbastecimento);
        
        [DispId(241)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        int IdCodeVersaoDll();
        
        [DispId(242)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        int IdCodeAlteraFlagTag(
            [In] byte Mab, [In] byte Tag, [In] byte Flag);
    }
}
