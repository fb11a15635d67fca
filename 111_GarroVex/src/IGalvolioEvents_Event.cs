/*
 * Presents the twenty callbacks of the control's IGalvolioEvents source interface as ordinary .NET
 * events, so a caller subscribes with += instead of implementing a sink itself. ComVisible false
 * keeps this interface out of COM's view, and FHidden marks it hidden in the type library.
 * Galvolio inherits it, so the events can be reached from a Galvolio reference.
 */
namespace GarroVex
{
    using System.Runtime.InteropServices;

    /// <summary>
    /// Interop declaration of the control's events as .NET events: each one is the IGalvolioEvents
    /// method of the same name, delivered through IGalvolioEvents_EventProvider.
    /// </summary>
    [ComEventInterface(typeof(IGalvolioEvents), typeof(IGalvolioEvents_EventProvider))]
    [TypeLibType(TypeLibTypeFlags.FHidden)]
    [ComVisible(false)]
    public interface IGalvolioEvents_Event
    {
        /// <summary>
        /// The order and handler types match GalvolioClass. Because the provider implements this
        /// interface, every event added here needs a matching add and remove pair there.
        /// </summary>
        event IGalvolioEvents_IdCodeRetornoAbatFlashEventHandler IdCodeRetornoAbatFlash;
        event IGalvolioEvents_FcmAbasteceuEventHandler FcmAbasteceu;
        event IGalvolioEvents_FcmMudancaDeEstadoEventHandler FcmMudancaDeEstado;
        event IGalvolioEvents_FcmVolumeEventHandler FcmVolume;
        event IGalvolioEvents_FcmTotalizadorEventHandler FcmTotalizador;
        event IGalvolioEvents_FcmPrecoPorLitroEventHandler FcmPrecoPorLitro;
        event IGalvolioEvents_FcmVersaoFcmSlaveEventHandler FcmVersaoFcmSlave;
        event IGalvolioEvents_RetornoEspecialEventHandler RetornoEspecial;
        event IGalvolioEvents_FcmEventoSlaveEventHandler FcmEventoSlave;
        event IGalvolioEvents_FcmErroDLLEventHandler FcmErroDLL;
        /// <summary>
        /// From here on only IdCode events follow. Subscribing to any of them goes through the
        /// provider's add_ method of the same name.
        /// </summary>
        event IGalvolioEvents_IdCodeAbasteceuEventHandler IdCodeAbasteceu;
        event IGalvolioEvents_IdCodeMudancaDeEstadoEventHandler IdCodeMudancaDeEstado;
        event IGalvolioEvents_IdCodeVolumeEventHandler IdCodeVolume;
        event IGalvolioEvents_IdCodeTotalizadorEventHandler IdCodeTotalizador;
        event IGalvolioEvents_IdCodePrecoPorLitroEventHandler IdCodePrecoPorLitro;
        event IGalvolioEvents_IdCodeNumAbastOffEventHandler IdCodeNumAbastOff;
        event IGalvolioEvents_IdCodeValorBombaAbastEventHandler IdCodeValorBombaAbast;
        event IGalvolioEvents_IdCodeConfigMabEventHandler IdCodeConfigMab;
        event IGalvolioEvents_IdCodeInfoEventoEventHandler IdCodeInfoEvento;
        event IGalvolioEvents_IdCodeErroCrcTabEventHandler IdCodeErroCrcTab;
    }
}
