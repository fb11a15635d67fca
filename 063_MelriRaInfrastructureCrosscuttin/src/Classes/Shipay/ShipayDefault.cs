/*
 * Drives PIX7.dll to show a PIX QR code on the pin pad. Each ApresentaQrCode call re-runs
 * InicializaPinPad, which generates a fresh 32-byte working key, sends it RSA-wrapped with key id
 * K01, hooks the DLL log callback and calls PIX7_iInit. The QR payload is then AES-GCM encrypted
 * under that same key and handed to PIX7_iSetQrCode. Each instance keeps its own working key and
 * initialized flag between these steps, while the DLL identity text and the day it was last logged
 * are static and shared by all instances. Native failures are logged and raised as
 * InvalidOperationException.
 */
using MelriRa.Infrastructure.Crosscutting.PixPinPad.Interfaces;
using System;
using System.Diagnostics;
using System.IO;
using System.Runtime.InteropServices;
using System.Security.Cryptography;

namespace MelriRa.Infrastructure.Crosscutting.PixPinPad.Classes.Shipay
{
    using File = System.IO.File;
    /// <summary>
    /// Fachada C# para a PIX7.dll:
    /// - WK via RSA OAEP/SHA-256;
    /// - payload PIX em AES-GCM;
    /// - nova inicialização a cada QR apresentado.
    /// </summary>
    public class ShipayDefault : PixPinPadDefault, IDisposable
    {
        /// <summary>
        /// Compared case-insensitively against the names of the modules loaded in the process.
        /// </summary>
        private const string NomeDll = "PIX7.dll";
        /// <summary>
        /// Filled by ObterIdentidadeDll after its first attempt, whether that attempt succeeded or
        /// not; while it is set, later calls reuse the text without touching the file.
        /// </summary>
        private static string _identidadeDll;
        /// <summary>
        /// Holds default(DateTime) until the first log, which never equals DateTime.Today, so the
        /// first initialization in a process always logs the identity.
        /// </summary>
        private static DateTime _diaIdentidadeRegistrada;
        private readonly Action<string> _externalLogger;
        /// <summary>
        /// Created once in the constructor, so every re-initialization registers the same delegate
        /// instance.
        /// </summary>
        private readonly ShipayPix7Native.Pix7LogCallback _logCallbackDelegate;
        /// <summary>
        /// Key from the latest InicializaPinPad. ApresentaQrCode encrypts with it, so it must be
        /// the same key the DLL last received in wrapped form.
        /// </summary>
        private byte[] _workingKey32;
        /// <summary>
        /// Becomes true only after PIX7_iInit succeeds.
        /// </summary>
        private bool _initialized;

        public ShipayDefault()
            : this(null)
        {
        }

        public ShipayDefault(Action<string> externalLogger)
        {
            // May be null. Every use goes through ?.Invoke, so without a logger all messages,
            // including native log lines, are dropped.
            _externalLogger = externalLogger;
            _logCallbackDelegate = OnShipayPix7Log;
        }

        public override void InicializaPinPad()
        {
            // Cleared first, so an exception in any later step leaves EnsureInitialized throwing
            // until a later run succeeds.
            _initialized = false;

            _workingKey32 =
                ShipayPix7Crypto.GenerateWorkingKey32();

            string wkCifradaBase64 =
                ShipayPix7Crypto.ProtectWorkingKeyToBase64(
                    ShipayPix7PublicKeys.K01Der,
                    _workingKey32);

            // Registered before the tags and Init so that DLL messages from those steps reach the
            // logger. A failure here is only logged and does not stop initialization.
            RegistrarLogNativo();
            // Runs before Init, so the DLL identity is logged even if a later step throws. The
            // returned flag decides whether the version is logged at the end.
            bool registrarIdentidadeDll = RegistrarIdentidadeDll();

            // The wrapped key and its key id are both set before PIX7_iInit. Any non-OK code
            // throws here, and Init is never reached.
            GarantirPix7Ok(
                "PIX7_TAG_CIPHERWK",
                ShipayPix7Native.SetTagString(
                    ShipayPix7Constants.PIX7_TAG_CIPHERWK,
                    wkCifradaBase64));

            GarantirPix7Ok(
                "PIX7_TAG_KEYID",
                ShipayPix7Native.SetTagString(
                    ShipayPix7Constants.PIX7_TAG_KEYID,
                    "K01"));

            GarantirPix7Ok(
                "PIX7_iInit",
                ShipayPix7Native.Init());

            _initialized = true;

            // The version is logged only on the first successful initialization of the day.
            // LerVersaoBiblioteca does not throw; on a non-OK code it returns an "indisponível"
            // text.
            if (registrarIdentidadeDll)
            {
                _externalLogger?.Invoke(string.Format("Biblioteca PIX7 inicializada. Versão: {0}", LerVersaoBiblioteca()));
            }
        }

        public override void ApresentaQrCode(string plainPayload)
        {
            // Checked before re-initializing, so an empty payload neither creates a new key nor
            // resets the DLL.
            if (string.IsNullOrWhiteSpace(plainPayload))
            {
                throw new ArgumentException(
                    "O payload plano não pode ser vazio.",
                    "plainPayload");
            }

            // Every QR gets a fresh working key and a new PIX7_iInit, and the encryption below
            // uses the _workingKey32 set by this call.
            InicializaPinPad();

            // With the base InicializaPinPad this always passes once the call above returns,
            // because that method either throws or sets the flag. An override that skips
            // initialization is caught here.
            EnsureInitialized();

            string qrCifradoBase64 =
                ShipayPix7Crypto.ProtectQrPayloadToBase64(
                    plainPayload,
                    _workingKey32);

            // A zero return only means the QR was accepted. Its later progress is read through
            // TryGetAsyncStatus.
            short retorno =
                ShipayPix7Native.SetQrCode(
                    qrCifradoBase64);

            GarantirPix7Ok(
                "PIX7_iSetQrCode",
                retorno);
        }

        public override void DesconectarPinPad()
        {
            // Calls PIX7_Abort without checking _initialized and leaves the flag and the key as
            // they are. The next ApresentaQrCode re-initializes anyway.
            ShipayPix7Native.Abort();
        }

        /// <summary>
        /// Consulta o estado da operação assíncrona atual.
        /// Retorna o código da tag, não o código da consulta.
        /// </summary>
        public short TryGetAsyncStatus(out short asyncStatus)
        {
            // Check the returned code before using asyncStatus. GetTagShort zeroes its buffer
            // first, so asyncStatus reads 0 if the DLL wrote nothing.
            EnsureInitialized();

            return ShipayPix7Native.GetTagShort(
                ShipayPix7Constants.PIX7_TAG_ASYNC_STATUS,
                out asyncStatus);
        }

        /// <summary>
        /// Consulta a versão da biblioteca.
        /// Retorna o código da tag, não o código da consulta.
        /// </summary>
        public short TryGetStaticLibVersion(
            out string version)
        {
            EnsureInitialized();

            return ShipayPix7Native.GetTagString(
                ShipayPix7Constants.PIX7_TAG_STATICLIB,
                32,
                out version);
        }

        public void Dispose()
        {
            // O módulo nativo permanece carregado intencionalmente.
            GC.SuppressFinalize(this);
        }

        private bool RegistrarIdentidadeDll()
        {
            // Compares local calendar days, so the identity is logged once per day per process,
            // including on the first call after midnight.
            if (_diaIdentidadeRegistrada == DateTime.Today)
            {
                return false;
            }

            _diaIdentidadeRegistrada = DateTime.Today;
            _externalLogger?.Invoke(string.Format("PIX7.dll em uso: {0}", ObterIdentidadeDll()));
            return true;
        }

        private static string ObterIdentidadeDll()
        {
            if (_identidadeDll != null) { return _identidadeDll; }

            try
            {
                // A null path is also cached, as a "não localizada" message, so a DLL that appears
                // later is not looked up again.
                string caminho = ResolverCaminhoDll();
                if (caminho == null)
                {
                    return _identidadeDll = string.Format("{0} não localizada em disco.", NomeDll);
                }

                FileInfo info = new FileInfo(caminho);
                string hash;
                using (var sha = System.Security.Cryptography.SHA256.Create())
                using (var stream = File.OpenRead(caminho))
                {
                    // BitConverter produces dash-separated pairs. Removing the dashes leaves 64
                    // uppercase hex characters.
                    hash = BitConverter.ToString(sha.ComputeHash(stream)).Replace("-", string.Empty);
                }

                _identidadeDll = string.Format("{0} | {1:N0} bytes | {2:dd/MM/yyyy HH:mm:ss} | SHA256 {3}",
                    caminho, info.Length, info.LastWriteTime, hash);
            }
            catch (Exception ex)
            {
                // Any file or hashing error becomes the cached identity text instead of
                // propagating, so identifying the DLL never breaks initialization.
                _identidadeDll = string.Format("não foi possível identificar a {0}: {1}", NomeDll, ex.Message);
            }
            return _identidadeDll;
        }

        private static string ResolverCaminhoDll()
        {
            // Prefers the path of the module the process actually loaded. By the time
            // InicializaPinPad gets here, RegistrarLogNativo has already made a P/Invoke call, so
            // the module is normally in this list, and the base directory is only a fallback.
            foreach (ProcessModule modulo in Process.GetCurrentProcess().Modules)
            {
                if (string.Equals(modulo.ModuleName, NomeDll, StringComparison.OrdinalIgnoreCase))
                {
                    return modulo.FileName;
                }
            }

            string emBase = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, NomeDll);
            return File.Exists(emBase) ? emBase : null;
        }

        private static string LerVersaoBiblioteca()
        {
            string version;
            short rc = ShipayPix7Native.GetTagString(ShipayPix7Constants.PIX7_TAG_STATICLIB, 32, out version);
            return rc == ShipayPix7Constants.PIX7_OK ? version : string.Format("indisponível ({0})", ShipayPix7Constants.GetErrorName(rc));
        }

        private void RegistrarLogNativo()
        {
            // Marshal.GetFunctionPointerForDelegate turns the field's delegate into the function
            // pointer the tag expects.
            short rc = ShipayPix7Native.SetTagCallback(ShipayPix7Constants.PIX7_TAG_LOG, _logCallbackDelegate);

            if (rc == ShipayPix7Constants.PIX7_OK)
            {
                return;
            }

            _externalLogger?.Invoke(string.Format("Log da DLL indisponível: PIX7_TAG_LOG retornou {0} ({1}). A inicialização continua sem ele.",
                ShipayPix7Constants.GetErrorName(rc),
                rc));
        }

        /// <summary>
        /// The etapa argument names the step in the message. For example, rc -996 at PIX7_iInit
        /// gives "A etapa PIX7_iInit retornou PIX7_COMMERR (-996)."
        /// </summary>
        private void GarantirPix7Ok(
            string etapa,
            short rc)
        {
            if (rc == ShipayPix7Constants.PIX7_OK)
            {
                return;
            }

            string mensagem =
                string.Format(
                    "A etapa {0} retornou {1} ({2}).",
                    etapa,
                    ShipayPix7Constants.GetErrorName(rc),
                    rc);

            _externalLogger?.Invoke(mensagem);

            throw new InvalidOperationException(mensagem);
        }

        private void EnsureInitialized()
        {
            if (!_initialized)
            {
                throw new InvalidOperationException(
                    "A DLL ainda não foi inicializada com sucesso.");
            }
        }

        /// <summary>
        /// Recebe as mensagens de log da PIX7.dll.
        ///
        /// A DLL chama este método por callback;
        /// este método NÃO é chamado automaticamente pelo .NET.
        /// </summary>
        private void OnShipayPix7Log(IntPtr pszLog)
        {
            // PtrToStringAnsi returns null for a zero pointer, which is logged as an empty line.
            string log =
                Marshal.PtrToStringAnsi(pszLog) ??
                string.Empty;

            _externalLogger?.Invoke(log);
        }
    }
}
