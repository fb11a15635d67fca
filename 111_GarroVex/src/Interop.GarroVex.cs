/*
 * Routes events raised by a COM source through the IGalvolioEvents interface to managed delegates.
 * The sink holds one public delegate field per event. Each interface method checks its field and,
 * if it is set, invokes it with the arguments unchanged and in the same order; otherwise it
 * returns with no effect. The internal constructor leaves every field null, so nothing is
 * delivered until a handler is assigned. m_dwCookie starts at zero and is never read within this
 * class.
 */
namespace GarroVex
{
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;


    /// <summary>
    /// Event sink for the IGalvolioEvents source interface. ClassInterfaceType.None exposes no class
    /// interface of its own, so COM callers reach this object only through IGalvolioEvents, and
    /// FHidden keeps the type out of type-library browsers.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None), TypeLibType(TypeLibTypeFlags.FHidden)]
    public sealed class IGalvolioEvents_SinkHelper : IGalvolioEvents
    {
        /// <summary>
        /// There is one handler slot per event. A null slot means that event is discarded. Because
        /// the fields are public, assigning one replaces any handler already there rather than
        /// adding to it, unless the caller combines delegates itself.
        /// </summary>
        public IGalvolioEvents_FcmAbasteceuEventHandler m_FcmAbasteceuDelegate;
        public IGalvolioEvents_FcmMudancaDeEstadoEventHandler m_FcmMudancaDeEstadoDelegate;
        public IGalvolioEvents_FcmVolumeEventHandler m_FcmVolumeDelegate;
        public IGalvolioEvents_FcmTotalizadorEventHandler m_FcmTotalizadorDelegate;
        public IGalvolioEvents_FcmPrecoPorLitroEventHandler m_FcmPrecoPorLitroDelegate;
        public IGalvolioEvents_FcmVersaoFcmSlaveEventHandler m_FcmVersaoFcmSlaveDelegate;
        public IGalvolioEvents_RetornoEspecialEventHandler m_RetornoEspecialDelegate;
        public IGalvolioEvents_FcmEventoSlaveEventHandler m_FcmEventoSlaveDelegate;
        public IGalvolioEvents_FcmErroDLLEventHandler m_FcmErroDLLDelegate;
        public IGalvolioEvents_IdCodeAbasteceuEventHandler m_IdCodeAbasteceuDelegate;
        public IGalvolioEvents_IdCodeMudancaDeEstadoEventHandler m_IdCodeMudancaDeEstadoDelegate;
        public IGalvolioEvents_IdCodeVolumeEventHandler m_IdCodeVolumeDelegate;
        public IGalvolioEvents_IdCodeTotalizadorEventHandler m_IdCodeTotalizadorDelegate;
        public IGalvolioEvents_IdCodePrecoPorLitroEventHandler m_IdCodePrecoPorLitroDelegate;
        public IGalvolioEvents_IdCodeNumAbastOffEventHandler m_IdCodeNumAbastOffDelegate;
        public IGalvolioEvents_IdCodeValorBombaAbastEventHandler m_IdCodeValorBombaAbastDelegate;
        public IGalvolioEvents_IdCodeConfigMabEventHandler m_IdCodeConfigMabDelegate;
        public IGalvolioEvents_IdCodeInfoEventoEventHandler m_IdCodeInfoEventoDelegate;
        public IGalvolioEvents_IdCodeErroCrcTabEventHandler m_IdCodeErroCrcTabDelegate;
        public IGalvolioEvents_IdCodeRetornoAbatFlashEventHandler m_IdCodeRetornoAbatFlashDelegate;
        /// <summary>
        /// Integer cookie for this sink, set to zero at construction. This class only writes it, so
        /// any meaning it has comes from code that assigns it later.
        /// </summary>
        public int m_dwCookie;

        /// <summary>
        /// All thirteen arguments are forwarded by position: the handler receives a first and m
        /// last, with no conversion or range checking.
        /// </summary>
        public void FcmAbasteceu(byte a, byte b, byte c, int d, int e, int f, int g, byte h, byte i, byte j, byte k, int l, int m)
        {
            // The null guard turns an unhandled event into a silent no-op. For example,
            // FcmAbasteceu raised with no handler assigned returns to the component without error.
            if (this.m_FcmAbasteceuDelegate != null)
            {
                // If the delegate is multicast, each handler runs in turn. An exception thrown by
                // a handler is not caught here and leaves this method back toward the event
                // source.
                this.m_FcmAbasteceuDelegate(a, b, c, d, e, f, g, h, i, j, k, l, m);
                return;
            }
        }

        /// <summary>
        /// The four bytes pass through as they are, with no widening or validation.
        /// </summary>
        public void FcmMudancaDeEstado(byte a, byte b, byte c, byte d)
        {
            if (this.m_FcmMudancaDeEstadoDelegate != null)
            {
                this.m_FcmMudancaDeEstadoDelegate(a, b, c, d);
                return;
            }
        }

        /// <summary>
        /// FcmVolume, FcmTotalizador and FcmPrecoPorLitro share one shape: three bytes, an int,
        /// then a byte. Each has its own field, so a handler set on one never receives the others.
        /// Tracing FcmVolume(1, 2, 3, 500, 0) with m_FcmVolumeDelegate set, its handler gets
        /// exactly 1, 2, 3, 500, 0.
        /// </summary>
        public void FcmVolume(byte a, byte b, byte c, int d, byte e)
        {
            if (this.m_FcmVolumeDelegate != null)
            {
                this.m_FcmVolumeDelegate(a, b, c, d, e);
                return;
            }
        }

        public void FcmTotalizador(byte a, byte b, byte c, int d, byte e)
        {
            if (this.m_FcmTotalizadorDelegate != null)
            {
                this.m_FcmTotalizadorDelegate(a, b, c, d, e);
                return;
            }
        }

        public void FcmPrecoPorLitro(byte a, byte b, byte c, int d, byte e)
        {
            if (this.m_FcmPrecoPorLitroDelegate != null)
            {
                this.m_FcmPrecoPorLitroDelegate(a, b, c, d, e);
                return;
            }
        }

        /// <summary>
        /// Same byte-plus-int shape as IdCodeNumAbastOff and IdCodeErroCrcTab. The three stay
        /// separate only because each reads its own field.
        /// </summary>
        public void FcmVersaoFcmSlave(byte a, int b)
        {
            if (this.m_FcmVersaoFcmSlaveDelegate != null)
            {
                this.m_FcmVersaoFcmSlaveDelegate(a, b);
                return;
            }
        }

        /// <summary>
        /// Three bytes followed by four ints, forwarded in that order.
        /// </summary>
        public void RetornoEspecial(byte a, byte b, byte c, int d, int e, int f, int g)
        {
            if (this.m_RetornoEspecialDelegate != null)
            {
                this.m_RetornoEspecialDelegate(a, b, c, d, e, f, g);
                return;
            }
        }

        public void FcmEventoSlave(byte a, byte b, byte c, int d)
        {
            if (this.m_FcmEventoSlaveDelegate != null)
            {
                this.m_FcmEventoSlaveDelegate(a, b, c, d);
                return;
            }
        }

        /// <summary>
        /// The single byte is not stored anywhere, so with no handler assigned its value is lost.
        /// </summary>
        public void FcmErroDLL(byte a)
        {
            if (this.m_FcmErroDLLDelegate != null)
            {
                this.m_FcmErroDLLDelegate(a);
                return;
            }
        }

        /// <summary>
        /// This event carries seventeen arguments, two of them strings, and must match the
        /// IGalvolioEvents signature exactly. Reordering or retyping a parameter here breaks the
        /// dispatch from the component.
        /// </summary>
        public void IdCodeAbasteceu(byte a, byte b, byte c, int d, byte e, int f, byte g, int h, byte i, int j, byte k, int l, int m, string n, string o, byte p, int q)
        {
            // The string arguments n and o reach the handler as received, with no check for null
            // or empty.
            if (this.m_IdCodeAbasteceuDelegate != null)
            {
                this.m_IdCodeAbasteceuDelegate(a, b, c, d, e, f, g, h, i, j, k, l, m, n, o, p, q);
                return;
            }
        }

        public void IdCodeMudancaDeEstado(byte a, byte b, byte c, byte d)
        {
            if (this.m_IdCodeMudancaDeEstadoDelegate != null)
            {
                this.m_IdCodeMudancaDeEstadoDelegate(a, b, c, d);
                return;
            }
        }

        /// <summary>
        /// The IdCode events repeat the argument shapes of the matching Fcm events but use separate
        /// fields, so handlers for one family never fire for the other.
        /// </summary>
        public void IdCodeVolume(byte a, byte b, byte c, int d, byte e)
        {
            if (this.m_IdCodeVolumeDelegate != null)
            {
                this.m_IdCodeVolumeDelegate(a, b, c, d, e);
                return;
            }
        }

        public void IdCodeTotalizador(byte a, byte b, byte c, int d, byte e)
        {
            if (this.m_IdCodeTotalizadorDelegate != null)
            {
                this.m_IdCodeTotalizadorDelegate(a, b, c, d, e);
                return;
            }
        }

        public void IdCodePrecoPorLitro(byte a, byte b, byte c, int d, byte e)
        {
            if (this.m_IdCodePrecoPorLitroDelegate != null)
            {
                this.m_IdCodePrecoPorLitroDelegate(a, b, c, d, e);
                return;
            }
        }

        public void IdCodeNumAbastOff(byte a, int b)
        {
            if (this.m_IdCodeNumAbastOffDelegate != null)
            {
                this.m_IdCodeNumAbastOffDelegate(a, b);
                return;
            }
        }

        public void IdCodeValorBombaAbast(byte a, byte b, byte c, int d, byte e)
        {
            if (this.m_IdCodeValorBombaAbastDelegate != null)
            {
                this.m_IdCodeValorBombaAbastDelegate(a, b, c, d, e);
                return;
            }
        }

        /// <summary>
        /// IdCodeConfigMab and IdCodeInfoEvento both take four bytes, like the two MudancaDeEstado
        /// events. A handler bound to the wrong field would therefore still compile against a
        /// matching delegate shape, and only the field chosen decides which event it receives.
        /// </summary>
        public void IdCodeConfigMab(byte a, byte b, byte c, byte d)
        {
            if (this.m_IdCodeConfigMabDelegate != null)
            {
                this.m_IdCodeConfigMabDelegate(a, b, c, d);
                return;
            }
        }

        public void IdCodeInfoEvento(byte a, byte b, byte c, byte d)
        {
            if (this.m_IdCodeInfoEventoDelegate != null)
            {
                this.m_IdCodeInfoEventoDelegate(a, b, c, d);
                return;
            }
        }

        /// <summary>
        /// Byte plus int, forwarded without interpretation.
        /// </summary>
        public void IdCodeErroCrcTab(byte a, int b)
        {
            if (this.m_IdCodeErroCrcTabDelegate != null)
            {
                this.m_IdCodeErroCrcTabDelegate(a, b);
                return;
            }
        }

        /// <summary>
        /// Same seventeen-parameter signature as IdCodeAbasteceu, both strings included, but
        /// dispatched through its own field. The two events can be told apart only by which method
        /// the source calls.
        /// </summary>
        public void IdCodeRetornoAbatFlash(byte a, byte b, byte c, int d, byte e, int f, byte g, int h, byte i, int j, byte k, int l, int m, string n, string o, byte p, int q)
        {
            if (this.m_IdCodeRetornoAbatFlashDelegate != null)
            {
                this.m_IdCodeRetornoAbatFlashDelegate(a, b, c, d, e, f, g, h, i, j, k, l, m, n, o, p, q);
                return;
            }
        }
        /// <summary>
        /// The constructor is internal, so instances come only from within this assembly. The
        /// public delegate fields are then set by whoever holds the instance.
        /// </summary>
        internal IGalvolioEvents_SinkHelper()
        {
            // This zeroing repeats the defaults the runtime already gives fields, so a fresh sink
            // delivers no event until a delegate is assigned.
            this.m_dwCookie = 0;
            this.m_FcmAbasteceuDelegate = null;
            this.m_FcmMudancaDeEstadoDelegate = null;
            this.m_FcmVolumeDelegate = null;
            this.m_FcmTotalizadorDelegate = null;
            this.m_FcmPrecoPorLitroDelegate = null;
            this.m_FcmVersaoFcmSlaveDelegate = null;
            this.m_RetornoEspecialDelegate = null;
            this.m_FcmEventoSlaveDelegate = null;
            this.m_FcmErroDLLDelegate = null;
            this.m_IdCodeAbasteceuDelegate = null;
            this.m_IdCodeMudancaDeEstadoDelegate = null;
            this.m_IdCodeVolumeDelegate = null;
            this.m_IdCodeTotalizadorDelegate = null;
            this.m_IdCodePrecoPorLitroDelegate = null;
            this.m_IdCodeNumAbastOffDelegate = null;
            this.m_IdCodeValorBombaAbastDelegate = null;
            this.m_IdCodeConfigMabDelegate = null;
            this.m_IdCodeInfoEventoDelegate = null;
            this.m_IdCodeErroCrcTabDelegate = null;
            this.m_IdCodeRetornoAbatFlashDelegate = null;
        }



    }
}
