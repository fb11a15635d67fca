/*
 * Part of a generic fiscal coupon emitter factory that exposes lifecycle events, holds the
 * identified consumer, forwards cheque printing to hZvaWNskMl and keeps an auxiliary file holding
 * a fabrication number and a grand total. Each event's add and remove accessors update their
 * delegate field with a compare-and-swap loop rather than a lock. Auxiliary values are read
 * through LerArquivoAuxiliar, which decrypts a stored field and turns a missing file or a failed
 * decryption into sentinel results. The two Comparar methods check those results against the Crz,
 * Cro and grand-total figures of hZvaWNskMl and its DadosReducaoZ, and then either throw or
 * rewrite the file through AlterarArquivoAuxiliar.
 */
namespace MelriRa.Infrastructure.Crosscutting.Ecf.Classes
{
    using MelriRa.Infrastructure.Crosscutting.Ecf.Events;
    using MelriRa.Infrastructure.Crosscutting.Ecf.Exceptions;
    using MelriRa.Infrastructure.Crosscutting.Ecf.Interfaces;
    using MelriRa.Infrastructure.Crosscutting.Ecf.Types;
    using MelriRa.Infrastructure.Crosscutting.Helper;
    using System;
    using System.Runtime.CompilerServices;
    using System.Security.Cryptography;
    using System.Threading;
    using MelriRa.Infrastructure.Crosscutting.Criptografia;

    /// <summary>
    /// Fábrica da classe do emissor de cupom fiscal.
    /// </summary>
    /// <typeparam name="T">Fábrica da marca fiscal.</typeparam>
    public partial class EcfFactory<T> : IEcfFactory where T : IEcfMarcaFactory, new()
    {
        /// <summary>
        /// Evento antes da inicialização do emissor de cupom fiscal.
        /// </summary>
        public event EventHandler AntesInicializacaoEvent
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            add
            {
                // Take a snapshot of the current delegate list; delegates are immutable, so
                // Combine builds a new list rather than changing this one.
                var atual = rB1aeIEbAe;
                EventHandler anterior;
                do
                {
                    anterior = atual;
                    var combinado = (EventHandler)Delegate.Combine(anterior, value);
                    // CompareExchange installs the combined list only if the field still holds the
                    // snapshot, and it returns whatever the field held. If another thread
                    // subscribed or unsubscribed in between, the references differ and the loop
                    // retries with the fresh value, so no handler is lost without taking a lock.
                    atual = Interlocked.CompareExchange(ref rB1aeIEbAe, combinado, anterior);
                }
                while (!ReferenceEquals(atual, anterior));
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            remove
            {
                // Removal mirrors the add loop. Delegate.Remove returns the unchanged list when
                // value is not subscribed, so the swap then succeeds without changing anything.
                var atual = rB1aeIEbAe;
                EventHandler anterior;
                do
                {
                    anterior = atual;
                    var removido = (EventHandler)Delegate.Remove(anterior, value);
                    atual = Interlocked.CompareExchange(ref rB1aeIEbAe, removido, anterior);
                }
                while (!ReferenceEquals(atual, anterior));
            }
        }

        /// <summary>
        /// Evento depois da inicialização do emissor de cupom fiscal.
        /// </summary>
        public event EventHandler DepoisInicializacaoEvent
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            add
            {
                // Same compare-and-swap subscription loop, here on the backing field of
                // DepoisInicializacaoEvent.
                var atual = ISZax5u4Nk;
                EventHandler anterior;
                do
                {
                    anterior = atual;
                    var combinado = (EventHandler)Delegate.Combine(anterior, value);
                    atual = Interlocked.CompareExchange(ref ISZax5u4Nk, combinado, anterior);
                }
                while (!ReferenceEquals(atual, anterior));
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            remove
            {
                var atual = ISZax5u4Nk;
                EventHandler anterior;
                do
                {
                    anterior = atual;
                    var removido = (EventHandler)Delegate.Remove(anterior, value);
                    atual = Interlocked.CompareExchange(ref ISZax5u4Nk, removido, anterior);
                }
                while (!ReferenceEquals(atual, anterior));
            }
        }

        /// <summary>
        /// Evento antes da finalização do emissor de cupom fiscal.
        /// </summary>
        public event EventHandler AntesFinalizacaoEvent
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            add
            {
                // Same retry loop, on the field behind AntesFinalizacaoEvent.
                var atual = cklatNkNOQ;
                EventHandler anterior;
                do
                {
                    anterior = atual;
                    var combinado = (EventHandler)Delegate.Combine(anterior, value);
                    atual = Interlocked.CompareExchange(ref cklatNkNOQ, combinado, anterior);
                }
                while (!ReferenceEquals(atual, anterior));
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            remove
            {
                var atual = cklatNkNOQ;
                EventHandler anterior;
                do
                {
                    anterior = atual;
                    var removido = (EventHandler)Delegate.Remove(anterior, value);
                    atual = Interlocked.CompareExchange(ref cklatNkNOQ, removido, anterior);
                }
                while (!ReferenceEquals(atual, anterior));
            }
        }

        /// <summary>
        /// Evento depois da finalização do emissor de cupom fiscal.
        /// </summary>
        public event EventHandler DepoisFinalizacaoEvent
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            add
            {
                // Same retry loop, on the field behind DepoisFinalizacaoEvent.
                var atual = V73avTtu8E;
                EventHandler anterior;
                do
                {
                    anterior = atual;
                    var combinado = (EventHandler)Delegate.Combine(anterior, value);
                    atual = Interlocked.CompareExchange(ref V73avTtu8E, combinado, anterior);
                }
                while (!ReferenceEquals(atual, anterior));
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            remove
            {
                var atual = V73avTtu8E;
                EventHandler anterior;
                do
                {
                    anterior = atual;
                    var removido = (EventHandler)Delegate.Remove(anterior, value);
                    atual = Interlocked.CompareExchange(ref V73avTtu8E, removido, anterior);
                }
                while (!ReferenceEquals(atual, anterior));
            }
        }

        /// <summary>
        /// Evento antes de verificar o estado do emissor de cupom fiscal.
        /// </summary>
        public event EventHandler AntesVerificarEstadoEvent
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            add
            {
                // Same retry loop, on the field behind AntesVerificarEstadoEvent.
                var atual = T00apn9PNG;
                EventHandler anterior;
                do
                {
                    anterior = atual;
                    var combinado = (EventHandler)Delegate.Combine(anterior, value);
                    atual = Interlocked.CompareExchange(ref T00apn9PNG, combinado, anterior);
                }
                while (!ReferenceEquals(atual, anterior));
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            remove
            {
                var atual = T00apn9PNG;
                EventHandler anterior;
                do
                {
                    anterior = atual;
                    var removido = (EventHandler)Delegate.Remove(anterior, value);
                    atual = Interlocked.CompareExchange(ref T00apn9PNG, removido, anterior);
                }
                while (!ReferenceEquals(atual, anterior));
            }
        }

        /// <summary>
        /// Evento depois de verificar o estado do emissor de cupom fiscal.
        /// </summary>
        public event EventHandler DepoisVerificarEstadoEvent
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            add
            {
                // Same retry loop, on the field behind DepoisVerificarEstadoEvent.
                var atual = IFdaHxPcZZ;
                EventHandler anterior;
                do
                {
                    anterior = atual;
                    var combinado = (EventHandler)Delegate.Combine(anterior, value);
                    atual = Interlocked.CompareExchange(ref IFdaHxPcZZ, combinado, anterior);
                }
                while (!ReferenceEquals(atual, anterior));
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            remove
            {
                var atual = IFdaHxPcZZ;
                EventHandler anterior;
                do
                {
                    anterior = atual;
                    var removido = (EventHandler)Delegate.Remove(anterior, value);
                    atual = Interlocked.CompareExchange(ref IFdaHxPcZZ, removido, anterior);
                }
                while (!ReferenceEquals(atual, anterior));
            }
        }

        /// <summary>
        /// Identifica um consumidor.
        /// </summary>
        /// <param name="consumidor">Consumidor.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void IdentificarConsumidor(IEcfConsumidor consumidor)
        {
            try
            {
                // When a consumer is already identified, the exception thrown here is caught below
                // and only reported. Consumidor then keeps its old value and the caller gets no
                // exception.
                if (ConsumidorIdentificado)
                    throw new EcfConsumidorNaoIdentificadoException();

                Consumidor = consumidor;
            }
            catch (Exception exception)
            {
                // Errors are turned into an error event and swallowed, unlike ImprimirCheque,
                // which rethrows.
                OnErroEvent(new EcfErroEventArgs(exception.Message));
            }
        }

        /// <summary>
        /// Remove o consumidor identificado.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void RemoverConsumidor()
        {
            try
            {
                // Clearing happens only when ConsumidorIdentificado is false. Otherwise the thrown
                // exception is reported through OnErroEvent and Consumidor stays set.
                if (ConsumidorIdentificado)
                    throw new EcfConsumidorIdentificadoException();

                Consumidor = null;
            }
            catch (Exception exception)
            {
                OnErroEvent(new EcfErroEventArgs(exception.Message));
            }
        }

        /// <summary>
        /// Imprimi o cheque.
        /// </summary>
        /// <param name="cheque">Cheque.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void ImprimirCheque(IEcfCheque cheque)
        {
            try
            {
                OnAntesImprimirChequeEvent(new EventArgs());

                // The actual printing is delegated. If it throws, the after event below is
                // skipped.
                hZvaWNskMl.ImprimirCheque(cheque);

                OnDepoisImprimirChequeEvent(new EventArgs());
            }
            catch (Exception exception)
            {
                OnErroEvent(new EcfErroEventArgs(exception.Message));
                // A bare throw rethrows the same exception with its original stack trace, after
                // subscribers have been told of the error.
                throw;
            }
        }

        /// <summary>
        /// Perfoma uma ação sobre o arquivo auxiliar.
        /// </summary>
        /// <param name="action">Ação.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void AlterarArquivoAuxiliar(Action<Auxiliar> action)
        {
            // Precondition: the path in NomeArquivoAuxiliar must exist. A missing file raises an
            // exception here, whereas LerArquivoAuxiliar returns a sentinel string for the same
            // case.
            if (!System.IO.File.Exists(NomeArquivoAuxiliar))
                throw new EcfArquivoNaoExisteException("Arquivo auxiliar");

            // Read-modify-write: the whole Auxiliar object is loaded, changed in memory by the
            // callback, then saved back, so fields the callback does not touch keep their loaded
            // values.
            var auxiliar = file.Read<Auxiliar>();
            action.Invoke(auxiliar);
            file.Save(auxiliar);
        }

        /// <summary>
        /// Escreve o número de fabricação no arquivo auxiliar.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void EscreverNumeroFabricacaoArquivoAuxiliar()
        {
            // Refuses null, empty or whitespace-only numbers before the file is touched.
            if (string.IsNullOrWhiteSpace(NumeroFabricacao))
                throw new EcfInformacaoInvalidaException("Número de fabricação");

            AlterarArquivoAuxiliar(Cifrar);
        }

        /// <summary>
        /// Escreve o grande total no arquivo auxiliar.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void EscreverGrandeTotalArquivoAuxiliar()
        {
            AlterarArquivoAuxiliar(Cifrar2);
        }

        /// <summary>
        /// Obtém o número de fabricação do arquivo auxiliar.
        /// </summary>
        /// <returns>Número de fabricação.</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private string ObterNumeroFabricacaoArquivoAuxiliar()
        {
            return LerArquivoAuxiliar(auxiliar => auxiliar.NumeroFabricacao);
        }

        /// <summary>
        /// Perfoma uma ação sobre o arquivo auxiliar.
        /// </summary>
        /// <param name="func">Ação.</param>
        /// <returns>Valor decifrado do arquivo auxiliar.</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private string LerArquivoAuxiliar(Func<Auxiliar, string> func)
        {
            if (!System.IO.File.Exists(NomeArquivoAuxiliar))
                return "Arquivo auxiliar inválido";

            var auxiliar = file.Read<Auxiliar>();

            try
            {
                var valor = func.Invoke(auxiliar);
                // A null field gives the same sentinel as a missing file. Otherwise the stored
                // text is decrypted with TripleDES in ECB mode with PKCS7 padding, using
                // ChavePrivada.
                return valor == null ? "Arquivo auxiliar inválido" : TripleDes.Decifrar(HelperObject.ToStringOrEmpty(valor), ChavePrivada, CipherMode.ECB, PaddingMode.PKCS7);
            }
            catch (Exception)
            {
                // Any failure in the selector or in decryption becomes an empty string, which
                // callers treat as a value that is absent or unreadable. Exceptions from file.Read
                // above are outside this try and propagate.
                return string.Empty;
            }
        }

        /// <summary>
        /// Obtém o grande total do arquivo auxiliar.
        /// </summary>
        /// <returns>Grande total.</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private decimal ObterGrandeTotalArquivoAuxiliar()
        {
            var valor = LerArquivoAuxiliar(auxiliar => auxiliar.GrandeTotal);

            // Maps the read results to numbers. Empty (unreadable) gives -1 and the missing-file
            // sentinel gives -999, so callers can tell these cases apart from a real total.
            if (valor != null && valor.Length == 0)
                return decimal.MinusOne;

            if (valor == "Arquivo auxiliar inválido")
                return new decimal(-999);

            decimal grandeTotal;
            // The return value of TryParse is ignored, so text that fails to parse yields 0.
            // Parsing uses the current culture's number format.
            decimal.TryParse(valor, out grandeTotal);
            return grandeTotal;
        }

        /// <summary>
        /// Compara o número de fabricação do emissor de cupom fiscal com o número de fabricação do arquivo auxiliar.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void CompararNumeroFabricacaoArquivoAuxiliar()
        {
            var numeroFabricacao = ObterNumeroFabricacaoArquivoAuxiliar();

            // Equal numbers end the check. Any other outcome below either throws or writes the
            // emitter's number into the file.
            if (NumeroFabricacao == numeroFabricacao)
                return;

            // A missing file or a null stored field is rejected outright.
            if (numeroFabricacao == "Arquivo auxiliar inválido")
                throw new EcfNumeroFabricacaoInvalidoException();

            var grandeTotal = ObterGrandeTotalArquivoAuxiliar();

            // A readable stored number that differs from the emitter's is a mismatch. Only an
            // empty result (unreadable or failed decryption) may go on to be repaired.
            if (numeroFabricacao != string.Empty)
                throw new EcfNumeroFabricacaoInvalidoException();

            // Repair is allowed only when the current Crz and Cro still equal those in
            // DadosReducaoZ and the grand total of hZvaWNskMl equals the one in the file. Under
            // those conditions EscreverNumeroFabricacaoArquivoAuxiliar rewrites the number.
            if ((hZvaWNskMl.DadosReducaoZ.Crz != hZvaWNskMl.Crz) || (hZvaWNskMl.DadosReducaoZ.Cro != hZvaWNskMl.Cro) || (hZvaWNskMl.GrandeTotal != grandeTotal))
                throw new EcfNumeroFabricacaoInvalidoException();

            EscreverNumeroFabricacaoArquivoAuxiliar();
        }

        /// <summary>
        /// Compara o grande total do emissor de cupom fiscal com o grande total do arquivo auxiliar.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void CompararGrandeTotalArquivoAuxiliar()
        {
            var grandeTotal = ObterGrandeTotalArquivoAuxiliar();

            // The factory's own GrandeTotal is compared here, while the checks below use
            // hZvaWNskMl.GrandeTotal.
            if (GrandeTotal == grandeTotal)
                return;

            // -999 marks a missing file or null field (see ObterGrandeTotalArquivoAuxiliar), which
            // is never repaired.
            if (grandeTotal == new decimal(-999))
                throw new EcfGrandeTotalInvalidoException();

            // When the current Cro is greater than the Cro in DadosReducaoZ, the file is rewritten
            // without further checks.
            if (hZvaWNskMl.Cro > hZvaWNskMl.DadosReducaoZ.Cro)
            {
                EscreverGrandeTotalArquivoAuxiliar();
                return;
            }

            // Repairs an unreadable stored total (-1) when both counters match and the growth
            // since the reduction equals VendaBruta. Example: DadosReducaoZ.GrandeTotal 1000,
            // GrandeTotal 1250 and VendaBruta 250 give 1250 - 1000 = 250, so the file is
            // rewritten.
            if ((grandeTotal == decimal.MinusOne)
                && (hZvaWNskMl.DadosReducaoZ.Crz == hZvaWNskMl.Crz)
                && (hZvaWNskMl.DadosReducaoZ.Cro == hZvaWNskMl.Cro)
                && (hZvaWNskMl.GrandeTotal - hZvaWNskMl.DadosReducaoZ.GrandeTotal == hZvaWNskMl.VendaBruta))
            {
                EscreverGrandeTotalArquivoAuxiliar();
                return;
            }

            // Any other mismatch passes only when the counters match and the grand total of
            // hZvaWNskMl equals the parsed file value. Otherwise it is rejected.
            if ((hZvaWNskMl.DadosReducaoZ.Crz != hZvaWNskMl.Crz) || (hZvaWNskMl.DadosReducaoZ.Cro != hZvaWNskMl.Cro) || (hZvaWNskMl.GrandeTotal != grandeTotal))
                throw new EcfGrandeTotalInvalidoException();

            EscreverGrandeTotalArquivoAuxiliar();
        }
    }
}
