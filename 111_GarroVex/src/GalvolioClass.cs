/*
 * Declares on the coclass the twenty control events that Galvolio also exposes through
 * IGalvolioEvents_Event, in the same order and with the same handler types as that interface.
 * Because they are extern, these events have no accessor bodies here. Because they are virtual, a
 * derived class may override them.
 */
namespace GarroVex
{
    /// <summary>
    /// The coclass's events, bound by the runtime to the control's IGalvolioEvents source interface.
    /// </summary>
    public partial class GalvolioClass
    {
        /// <summary>
        /// This is the first of eleven events prefixed IdCode. The other ten follow the Fcm group.
        /// </summary>
        public virtual extern event IGalvolioEvents_IdCodeRetornoAbatFlashEventHandler IdCodeRetornoAbatFlash;
        /// <summary>
        /// These are the eight events prefixed Fcm, with RetornoEspecial placed among them. Five of
        /// their suffixes (Abasteceu, MudancaDeEstado, Volume, Totalizador, PrecoPorLitro) recur
        /// among the IdCode events below.
        /// </summary>
        public virtual extern event IGalvolioEvents_FcmAbasteceuEventHandler FcmAbasteceu;
        public virtual extern event IGalvolioEvents_FcmMudancaDeEstadoEventHandler FcmMudancaDeEstado;
        public virtual extern event IGalvolioEvents_FcmVolumeEventHandler FcmVolume;
        public virtual extern event IGalvolioEvents_FcmTotalizadorEventHandler FcmTotalizador;
        public virtual extern event IGalvolioEvents_FcmPrecoPorLitroEventHandler FcmPrecoPorLitro;
        public virtual extern event IGalvolioEvents_FcmVersaoFcmSlaveEventHandler FcmVersaoFcmSlave;
        public virtual extern event IGalvolioEvents_RetornoEspecialEventHandler RetornoEspecial;
        public virtual extern event IGalvolioEvents_FcmEventoSlaveEventHandler FcmEventoSlave;
        public virtual extern event IGalvolioEvents_FcmErroDLLEventHandler FcmErroDLL;
        /// <summary>
        /// Each handler is its own delegate type, so a handler built for one event cannot be
        /// attached to another, even if the signatures match.
        /// </summary>
        public virtual extern event IGalvolioEvents_IdCodeAbasteceuEventHandler IdCodeAbasteceu;
        public virtual extern event IGalvolioEvents_IdCodeMudancaDeEstadoEventHandler IdCodeMudancaDeEstado;
        public virtual extern event IGalvolioEvents_IdCodeVolumeEventHandler IdCodeVolume;
        public virtual extern event IGalvolioEvents_IdCodeTotalizadorEventHandler IdCodeTotalizador;
        public virtual extern event IGalvolioEvents_IdCodePrecoPorLitroEventHandler IdCodePrecoPorLitro;
        public virtual extern event IGalvolioEvents_IdCodeNumAbastOffEventHandler IdCodeNumAbastOff;
        public virtual extern event IGalvolioEvents_IdCodeValorBombaAbastEventHandler IdCodeValorBombaAbast;
        public virtual extern event IGalvolioEvents_IdCodeConfigMabEventHandler IdCodeConfigMab;
        public virtual extern event IGalvolioEvents_IdCodeInfoEventoEventHandler IdCodeInfoEvento;
        public virtual extern event IGalvolioEvents_IdCodeErroCrcTabEventHandler IdCodeErroCrcTab;
    }
}
