/*
 * Exposes a COM coclass to .NET as GalvolioClass. Creating it with new activates the registered
 * object by its CLSID, and the runtime forwards each method call to that object. The class holds
 * no fields, so all state lives in the COM object. The methods form two families: Fcm ones
 * addressed by Slave, Bomba and Bico bytes, and IdCode ones addressed by a Mab byte, each family
 * with its own Open and Close. Events come through the IGalvolioEvents source interface named on
 * the class.
 */
namespace GarroVex
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    [ComImport, ComSourceInterfaces("GarroVex.IGalvolioEvents\0\0"), TypeLibType((short) 2), ClassInterface((short) 0), Guid("2276708D-2206-4FDE-8E3E-78809562E5F8")]
    public partial class GalvolioClass : IGalvolio, Galvolio, IGalvolioEvents_Event
    {
        /// <summary>
        /// Each method here is extern with InternalCall, so the runtime supplies the body as a COM
        /// call. PreserveSig hands back the int unchanged instead of turning it into an exception,
        /// so callers must check it themselves. The DispId ties the member to its dispatch slot:
        /// 0xc9 is 201, and the 42 members use each id from 201 to 242 exactly once, so reusing one
        /// would make two members claim the same slot.
        /// </summary>
        [DispId(0xc9), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public virtual extern int FcmOpen([In] byte NumeroMaster);
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(0xed)]
        public virtual extern int IdCodeObtemConfiguracaoMab([In] byte Mab);
        /// <summary>
        /// All four arguments are bytes, so an int must be cast first; in an unchecked context
        /// (byte)300 becomes 44, and an out-of-range value is silently truncated before it reaches
        /// the COM object.
        /// </summary>
        [DispId(0xcc), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public virtual extern int FcmConfigConcentrador([In] byte Slave, [In] byte Bomba, [In] byte ModoOperacao, [In] byte TipoMsgAbastecimento);
        [DispId(0xec), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public virtual extern int IdCodeConfiguraMab([In] byte Mab, [In] byte NumeroBombas, [In] byte TipoBomba, [In] byte ModoOperacao);
        [DispId(0xe8), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public virtual extern int IdCodeLimpaAbastFlash([In] byte Mab);
        [DispId(0xdf), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public virtual extern int IdCodeObtemUltimoVolume([In] byte Mab, [In] byte Bomba, [In] byte Bico);
        /// <summary>
        /// The int PrecoPorLitro and the byte PrecoPorLitroCasaDecimal travel as independent
        /// arguments, and nothing on the managed side checks them against each other.
        /// </summary>
        [DispId(0xe2), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public virtual extern int IdCodeTrocaPrecoPorLitro([In] byte Mab, [In] byte Bomba, [In] byte Bico, [In] int PrecoPorLitro, [In] byte PrecoPorLitroCasaDecimal);
        [DispId(0xe7), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public virtual extern int IdCodeObtemNumAbastOff([In] byte Mab);
        /// <summary>
        /// Tag is marshaled as a BSTR: for the call the interop layer copies the .NET string into a
        /// newly allocated BSTR and frees it afterwards, so the COM side must not keep that
        /// pointer.
        /// </summary>
        [DispId(220), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public virtual extern int IdCodeSalvaTag([In] byte Mab, [In, MarshalAs(UnmanagedType.BStr)] string Tag, [In] byte FlagTag, [In] int IndexTag, [In] int Codigo);
        [DispId(0xf1), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public virtual extern int IdCodeVersaoDll();
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(0xce)]
        public virtual extern int FcmSolicitaVersaoSlave([In] byte Slave);
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(0xd7)]
        public virtual extern int FcmObtemStatusBomba([In] byte Slave, [In] byte Bomba);
        [DispId(0xcb), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public virtual extern int FcmConfiguraSlave([In] byte Slave, [In] byte Bomba);
        [DispId(0xe1), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public virtual extern int IdCodeObtemPrecoPorLitro([In] byte Mab, [In] byte Bomba, [In] byte Bico);
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(0xcd)]
        public virtual extern int FcmVersaoFcmMaster();
        [DispId(0xea), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public virtual extern int IdCodeObtemAbastFlash([In] byte Mab, [In] int NumeroAbastecimento);
        [DispId(0xe4), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public virtual extern int IdCodeAutorizaAbastecimento([In] byte Mab, [In] byte Bomba, [In] byte Bico);
        [DispId(0xcf), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public virtual extern int FcmAutorizaAbastecimento([In] byte Slave, [In] byte Bomba, [In] byte Bico);
        [DispId(0xca), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public virtual extern int FcmSetNumSlaves([In] byte NumeroSlave);
        [DispId(0xd4), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public virtual extern int FcmProgramaPrePago([In] byte Slave, [In] byte Bomba, [In] byte Bico, [In] int Volume, [In] byte VolumeCasaDecimal);
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(0xd8)]
        public virtual extern int FcmConfigTotalizador([In] byte Slave, [In] byte Bomba, [In] byte Bico, [In] int Totalizador);
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(0xe3)]
        public virtual extern int IdCodeSetaPrePago([In] byte Mab, [In] byte Bomba, [In] byte Bico, [In] int Volume, [In] byte VolumeCasaDecimal);
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(0xef)]
        public virtual extern int IdCodeObtemStatusBomba([In] byte Mab, [In] byte Bomba);
        [DispId(0xee), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public virtual extern int IdCodeClose();
        /// <summary>
        /// CmdEspecial has DispId 0xd9 (217), which falls in the Fcm block of 201 to 218 rather
        /// than the IdCode block. It takes the same Slave, Bomba and Bico bytes as the Fcm methods,
        /// plus four ints passed through unchanged.
        /// </summary>
        [DispId(0xd9), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public virtual extern int CmdEspecial([In] byte Slave, [In] byte Bomba, [In] byte Bico, [In] int Codigo, [In] int Param1, [In] int Param2, [In] int Param3);
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(0xd2)]
        public virtual extern int FcmSolicitaPrecoPorLitro([In] byte Slave, [In] byte Bomba, [In] byte Bico);
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(0xd0)]
        public virtual extern int FcmSolicitaUltimoVolume([In] byte Slave, [In] byte Bomba, [In] byte Bico);
        /// <summary>
        /// FcmClose at 0xda (218) is the highest id in the Fcm block.
        /// </summary>
        [DispId(0xda), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public virtual extern int FcmClose();
        /// <summary>
        /// IdCodeOpen at 0xdb (219) starts the IdCode block, which runs to 0xf2 (242).
        /// </summary>
        [DispId(0xdb), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public virtual extern int IdCodeOpen([In] byte NumeroMabs);
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(0xf2)]
        public virtual extern int IdCodeAlteraFlagTag([In] byte Mab, [In] byte Tag, [In] byte Flag);
        /// <summary>
        /// Tag is marshaled the same way as in IdCodeSalvaTag; a null string goes across as a null
        /// BSTR, not as an empty one.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(0xdd)]
        public virtual extern int IdCodeTestaTag([In] byte Mab, [In, MarshalAs(UnmanagedType.BStr)] string Tag, [In] int IndexTag);
        /// <summary>
        /// Declared with DispId 0xf0 (240). Declaration order in this class does not follow DispId
        /// order, so read each id from its attribute rather than from its position.
        /// </summary>
        [DispId(0xf0), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public virtual extern int IdCodeObtemAbastecimento([In] byte FlagObtemAbastecimento);
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(0xd3)]
        public virtual extern int FcmTrocaPreco([In] byte Slave, [In] byte Bomba, [In] byte Bico, [In] int PrecoPorLitro, [In] byte PrecoPorLitroCasaDecimal);
        /// <summary>
        /// Crc travels as a signed int, so a 32-bit value above 0x7FFFFFFF needs an unchecked cast;
        /// for example, unchecked((int)0xFFFFFFFF) is -1, and the bit pattern reaches the COM
        /// object intact.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(0xe9)]
        public virtual extern int IdCodeArmazenaCrcTab([In] byte Mab, [In] int Crc);
        [DispId(0xe0), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public virtual extern int IdCodeObtemTotalizador([In] byte Mab, [In] byte Bomba, [In] byte Bico);
        [DispId(0xd1), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public virtual extern int FcmSolicitaTotalizador([In] byte Slave, [In] byte Bomba, [In] byte Bico);
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(0xeb)]
        public virtual extern int IdCodeApagaTabFrentista([In] byte Mab);
        /// <summary>
        /// FcmTravaBomba and FcmDesTravaBomba take only Slave and Bomba, while IdCodeTravaBomba and
        /// IdCodeDestravaBomba also take a Bico byte, so the two families do not map call for call.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(0xd5)]
        public virtual extern int FcmTravaBomba([In] byte Slave, [In] byte Bomba);
        [DispId(0xd6), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public virtual extern int FcmDesTravaBomba([In] byte Slave, [In] byte Bomba);
        [DispId(0xe6), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public virtual extern int IdCodeDestravaBomba([In] byte Mab, [In] byte Bomba, [In] byte Bico);
        /// <summary>
        /// Takes a tag as a BSTR like IdCodeTestaTag, but without the IndexTag argument.
        /// </summary>
        [DispId(0xde), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public virtual extern int IdCodeProcuraTag([In] byte Mab, [In, MarshalAs(UnmanagedType.BStr)] string Tag);
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(0xe5)]
        public virtual extern int IdCodeTravaBomba([In] byte Mab, [In] byte Bomba, [In] byte Bico);
    }
}
