/*
 * Routes subscriptions to the control's events. Each explicit event accessor passes the handler,
 * unchanged, to the provider's add_ or remove_ method of the same name, and Finalize tears down
 * the COM connection. The events are implemented explicitly, so they can be reached only through
 * an IGalvolioEvents_Event reference, not on the provider type itself. The state kept by the class
 * is the connection point, the list of sink helpers and each helper's cookie. Finalize empties the
 * connection point and the list while holding a lock on this instance.
 */
namespace GarroVex
{
    using System;
    using System.Runtime.InteropServices;

    /// <summary>
    /// The event side of the provider: each IGalvolioEvents_Event event adds and removes its handler
    /// through the provider's add_ and remove_ methods, and Finalize unadvises every sink still
    /// connected.
    /// </summary>
    internal sealed partial class IGalvolioEvents_EventProvider
    {
        /// <summary>
        /// All twenty event blocks below share this shape; only the event name and its handler type
        /// change.
        /// </summary>
        event IGalvolioEvents_IdCodeRetornoAbatFlashEventHandler IGalvolioEvents_Event.IdCodeRetornoAbatFlash
        {
            // The accessor does no check of its own, so a null delegate reaches
            // add_IdCodeRetornoAbatFlash as null.
            add { add_IdCodeRetornoAbatFlash(value); }
            remove { remove_IdCodeRetornoAbatFlash(value); }
        }

        event IGalvolioEvents_FcmAbasteceuEventHandler IGalvolioEvents_Event.FcmAbasteceu
        {
            add { add_FcmAbasteceu(value); }
            remove { remove_FcmAbasteceu(value); }
        }

        event IGalvolioEvents_FcmMudancaDeEstadoEventHandler IGalvolioEvents_Event.FcmMudancaDeEstado
        {
            add { add_FcmMudancaDeEstado(value); }
            remove { remove_FcmMudancaDeEstado(value); }
        }

        event IGalvolioEvents_FcmVolumeEventHandler IGalvolioEvents_Event.FcmVolume
        {
            add { add_FcmVolume(value); }
            remove { remove_FcmVolume(value); }
        }

        event IGalvolioEvents_FcmTotalizadorEventHandler IGalvolioEvents_Event.FcmTotalizador
        {
            add { add_FcmTotalizador(value); }
            remove { remove_FcmTotalizador(value); }
        }

        event IGalvolioEvents_FcmPrecoPorLitroEventHandler IGalvolioEvents_Event.FcmPrecoPorLitro
        {
            add { add_FcmPrecoPorLitro(value); }
            remove { remove_FcmPrecoPorLitro(value); }
        }

        event IGalvolioEvents_FcmVersaoFcmSlaveEventHandler IGalvolioEvents_Event.FcmVersaoFcmSlave
        {
            add { add_FcmVersaoFcmSlave(value); }
            remove { remove_FcmVersaoFcmSlave(value); }
        }

        event IGalvolioEvents_RetornoEspecialEventHandler IGalvolioEvents_Event.RetornoEspecial
        {
            add { add_RetornoEspecial(value); }
            remove { remove_RetornoEspecial(value); }
        }

        event IGalvolioEvents_FcmEventoSlaveEventHandler IGalvolioEvents_Event.FcmEventoSlave
        {
            add { add_FcmEventoSlave(value); }
            remove { remove_FcmEventoSlave(value); }
        }

        event IGalvolioEvents_FcmErroDLLEventHandler IGalvolioEvents_Event.FcmErroDLL
        {
            add { add_FcmErroDLL(value); }
            remove { remove_FcmErroDLL(value); }
        }

        event IGalvolioEvents_IdCodeAbasteceuEventHandler IGalvolioEvents_Event.IdCodeAbasteceu
        {
            add { add_IdCodeAbasteceu(value); }
            remove { remove_IdCodeAbasteceu(value); }
        }

        event IGalvolioEvents_IdCodeMudancaDeEstadoEventHandler IGalvolioEvents_Event.IdCodeMudancaDeEstado
        {
            add { add_IdCodeMudancaDeEstado(value); }
            remove { remove_IdCodeMudancaDeEstado(value); }
        }

        event IGalvolioEvents_IdCodeVolumeEventHandler IGalvolioEvents_Event.IdCodeVolume
        {
            add { add_IdCodeVolume(value); }
            remove { remove_IdCodeVolume(value); }
        }

        event IGalvolioEvents_IdCodeTotalizadorEventHandler IGalvolioEvents_Event.IdCodeTotalizador
        {
            add { add_IdCodeTotalizador(value); }
            remove { remove_IdCodeTotalizador(value); }
        }

        event IGalvolioEvents_IdCodePrecoPorLitroEventHandler IGalvolioEvents_Event.IdCodePrecoPorLitro
        {
            add { add_IdCodePrecoPorLitro(value); }
            remove { remove_IdCodePrecoPorLitro(value); }
        }

        event IGalvolioEvents_IdCodeNumAbastOffEventHandler IGalvolioEvents_Event.IdCodeNumAbastOff
        {
            add { add_IdCodeNumAbastOff(value); }
            remove { remove_IdCodeNumAbastOff(value); }
        }

        event IGalvolioEvents_IdCodeValorBombaAbastEventHandler IGalvolioEvents_Event.IdCodeValorBombaAbast
        {
            add { add_IdCodeValorBombaAbast(value); }
            remove { remove_IdCodeValorBombaAbast(value); }
        }

        event IGalvolioEvents_IdCodeConfigMabEventHandler IGalvolioEvents_Event.IdCodeConfigMab
        {
            add { add_IdCodeConfigMab(value); }
            remove { remove_IdCodeConfigMab(value); }
        }

        event IGalvolioEvents_IdCodeInfoEventoEventHandler IGalvolioEvents_Event.IdCodeInfoEvento
        {
            add { add_IdCodeInfoEvento(value); }
            remove { remove_IdCodeInfoEvento(value); }
        }

        event IGalvolioEvents_IdCodeErroCrcTabEventHandler IGalvolioEvents_Event.IdCodeErroCrcTab
        {
            add { add_IdCodeErroCrcTab(value); }
            remove { remove_IdCodeErroCrcTab(value); }
        }

        /// <summary>
        /// Finalize can be called more than once. The first call releases the connection point and
        /// sets it to null, so a second call returns at the null check without touching COM.
        /// </summary>
        public void Finalize()
        {
            // Locking this instance keeps the teardown from interleaving with any other code that
            // locks the same provider.
            lock (this)
            {
                // A null connection point means there is nothing to unadvise or release, as after
                // an earlier Finalize.
                if (m_ConnectionPoint == null)
                {
                    return;
                }

                // Each helper is unadvised with the cookie stored in it. If an Unadvise call
                // throws, the exception leaves the lock, and the release and nulling below do not
                // run.
                foreach (IGalvolioEvents_SinkHelper sinkHelper in m_aEventSinkHelpers)
                {
                    m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                }

                // The connection point is released only after the loop, because each Unadvise is
                // called on it. ReleaseComObject drops the runtime wrapper's reference to the COM
                // object.
                Marshal.ReleaseComObject(m_ConnectionPoint);
                // Setting both fields to null is what makes a later Finalize stop at the null
                // check.
                m_ConnectionPoint = null;
                m_aEventSinkHelpers = null;
            }
        }
    }
}
