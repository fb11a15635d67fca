/*
 * Wraps fiscal printer operations around calls on hZvaWNskMl: memory readings, memory file
 * generation, managerial reports, cash withdrawals and supplies, and registration of rates,
 * payment kinds, totalizers and report names. Most public methods follow one sequence: they raise
 * an Antes event, check the request's Valido flag where there is a request, delegate to
 * hZvaWNskMl, and then raise a Depois event. That event is built from the returned text and from
 * values read back from hZvaWNskMl. In methods with a try block, an exception raises OnErroEvent
 * with its message and is rethrown, except in AcionarGaveta, which only reports it, and in
 * ImprimirCodigoBarras, which discards it. AbrirRelatorioGerencial, ImprimirRelatorioGerencial,
 * AvancarLinhasRelatorioGerencial and FecharRelatorioGerencial each make separate calls, so the
 * order of a report across them is kept by the caller.
 */
namespace MelriRa.Infrastructure.Crosscutting.Ecf.Classes
{
    using System;
    using System.Collections.Generic;
    using System.Runtime.CompilerServices;
    using MelriRa.Infrastructure.Crosscutting.Ecf.Events;
    using MelriRa.Infrastructure.Crosscutting.Ecf.Exceptions;
    using MelriRa.Infrastructure.Crosscutting.Ecf.Interfaces;
    using MelriRa.Infrastructure.Crosscutting.Enum;
    using MelriRa.Infrastructure.Crosscutting.Helper;

    public partial class EcfFactory<T> : IEcfFactory
        where T : IEcfMarcaFactory, new()
    {
        /// <summary>
        /// Prints a fiscal memory reading. The Antes event fires before the Valido check, so
        /// listeners see it even for a request that is then rejected with
        /// EcfInformacaoInvalidaException, which then goes through OnErroEvent.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void EmitirLeituraMemoriaFiscal(IEcfLeituraMemoriaFiscal ecfLeituraMemoriaFiscal)
        {
            try
            {
                OnAntesEmitirLeituraMemoriaFiscalEvent(new EventArgs());
                if (!ecfLeituraMemoriaFiscal.Valido)
                {
                    throw new EcfInformacaoInvalidaException();
                }
                string descricao = string.Empty;
                // The date/time check runs after validation and before the reading is issued, so a
                // failure here stops the print and takes the error path.
                VerificarDataHora();
                // A request for which Is<EcfLeituraMemoriaFiscalCrz>() holds is read by CRZ; every
                // other valid request goes to the date variant.
                if (ecfLeituraMemoriaFiscal.Is<EcfLeituraMemoriaFiscalCrz>())
                {
                    descricao = hZvaWNskMl.EmitirLeituraMemoriaFiscalCrz(ecfLeituraMemoriaFiscal);
                }
                else
                {
                    descricao = hZvaWNskMl.EmitirLeituraMemoriaFiscalData(ecfLeituraMemoriaFiscal);
                }
                // Fields are read from hZvaWNskMl after the print, so the event carries the values
                // left by this reading, together with the description string it returned.
                OnDepoisEmitirLeituraMemoriaFiscalEvent(new EcfDepoisEmitirLeituraMemoriaFiscalEventArgs(hZvaWNskMl.NumeroFabricacao, hZvaWNskMl.LetraMf, hZvaWNskMl.Modelo, hZvaWNskMl.DataHora, hZvaWNskMl.Coo, hZvaWNskMl.NumeroUsuario, descricao));
            }
            catch (Exception e)
            {
                // Error listeners get the message first; the bare throw then rethrows, so the
                // caller still gets the original exception and its stack trace.
                OnErroEvent(new EcfErroEventArgs(e.Message));
                throw;
            }
        }

        /// <summary>
        /// Builds a fiscal memory file and returns its text. The variants are tried in order: CRZ,
        /// then COO, and the date variant for anything else. Each branch raises the Depois event
        /// with the same text that is returned.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public string GerarArquivoMemoriaFiscal(IEcfArquivoMemoria ecfArquivoMemoriaFiscal)
        {
            try
            {
                OnAntesGerarArquivoMemoriaFiscalEvent(new EventArgs());
                if (!ecfArquivoMemoriaFiscal.Valido)
                {
                    throw new EcfInformacaoInvalidaException();
                }
                string text = string.Empty;
                if (ecfArquivoMemoriaFiscal.Is<EcfArquivoMemoriaFiscalCrz>())
                {
                    text = hZvaWNskMl.GerarArquivoMemoriaFiscalCrz(ecfArquivoMemoriaFiscal);
                    OnDepoisGerarArquivoMemoriaFiscalEvent(new EcfDepoisGerarArquivoMemoriaFiscalEventArgs(text));
                }
                else if (ecfArquivoMemoriaFiscal.Is<EcfArquivoMemoriaFiscalCoo>())
                {
                    text = hZvaWNskMl.GerarArquivoMemoriaFiscalCoo(ecfArquivoMemoriaFiscal);
                    OnDepoisGerarArquivoMemoriaFiscalEvent(new EcfDepoisGerarArquivoMemoriaFiscalEventArgs(text));
                }
                else
                {
                    text = hZvaWNskMl.GerarArquivoMemoriaFiscalData(ecfArquivoMemoriaFiscal);
                    OnDepoisGerarArquivoMemoriaFiscalEvent(new EcfDepoisGerarArquivoMemoriaFiscalEventArgs(text));
                }
                return text;
            }
            catch (Exception e)
            {
                OnErroEvent(new EcfErroEventArgs(e.Message));
                throw;
            }
        }
        
        /// <summary>
        /// Builds the binary fiscal memory file. Unlike the text version, every request type makes
        /// the same hZvaWNskMl call, and the request's type only decides which shape of Depois
        /// event is raised.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public string GerarArquivoBinarioMemoriaFiscal(IEcfArquivoMemoria ecfArquivoMemoriaFiscal)
        {
            try
            {
                OnAntesGerarArquivoBinarioMemoriaFiscalEvent();
                if (!ecfArquivoMemoriaFiscal.Valido)
                {
                    throw new EcfInformacaoInvalidaException();
                }
                string text = hZvaWNskMl.GerarArquivoBinarioMemoriaFiscalData(ecfArquivoMemoriaFiscal);
                // When the request is an EcfArquivoBinarioMemoriaFiscalData, its DataInicial and
                // DataFinal go into the event with the text; any other request yields an event
                // holding the text alone.
                if (!(ecfArquivoMemoriaFiscal is EcfArquivoBinarioMemoriaFiscalData ecfArquivoBinarioMemoriaFiscalData))
                {
                    OnDepoisGerarArquivoBinarioMemoriaFiscalEvent(new EcfDepoisGerarArquivoBinarioMemoriaFiscalEventArgs(text));
                }
                else
                {
                    OnDepoisGerarArquivoBinarioMemoriaFiscalEvent(new EcfDepoisGerarArquivoBinarioMemoriaFiscalEventArgs(ecfArquivoBinarioMemoriaFiscalData.DataInicial, ecfArquivoBinarioMemoriaFiscalData.DataFinal, text));
                }
                return text;
            }
            catch (Exception e)
            {
                OnErroEvent(new EcfErroEventArgs(e.Message));
                throw;
            }
        }

        /// <summary>
        /// Builds the detail tape memory file. A COO request and a date request each pass the
        /// request on; any other valid request calls the overload with no arguments, so its fields
        /// are not used past the Valido check.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public string GerarArquivoMemoriaFitaDetalhe(IEcfArquivoMemoria ecfArquivoMemoriaFitaDetalhe)
        {
            try
            {
                OnAntesGerarArquivoMemoriaFitaDetalheEvent(new EventArgs());
                if (!ecfArquivoMemoriaFitaDetalhe.Valido)
                {
                    throw new EcfInformacaoInvalidaException();
                }
                string text;
                if (ecfArquivoMemoriaFitaDetalhe.Is<EcfArquivoMemoriaFitaDetalheCoo>())
                {
                    text = hZvaWNskMl.GerarArquivoMemoriaFitaDetalheCoo(ecfArquivoMemoriaFitaDetalhe);
                }
                else if (ecfArquivoMemoriaFitaDetalhe.Is<EcfArquivoMemoriaFitaDetalheData>())
                {
                    text = hZvaWNskMl.GerarArquivoMemoriaFitaDetalheData(ecfArquivoMemoriaFitaDetalhe);
                }
                else
                {
                    text = hZvaWNskMl.GerarArquivoMemoriaFitaDetalhe();
                }
                // One Depois event is raised after the branch, whichever variant produced the
                // text.
                OnDepoisGerarArquivoMemoriaFitaDetalheEvent(new EcfDepoisGerarArquivoMemoriaFitaDetalheEventArgs(text));
                return text;
            }
            catch (Exception e)
            {
                OnErroEvent(new EcfErroEventArgs(e.Message));
                throw;
            }
        }

        /// <summary>
        /// Follows the same steps as GerarArquivoBinarioMemoriaFiscal for the detail tape: one call
        /// whatever the type, with the date range added to the event only for
        /// EcfArquivoBinarioMemoriaFitaDetalheData.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public string GerarArquivoBinarioMemoriaFitaDetalhe(IEcfArquivoMemoria ecfArquivoMemoriaFitaDetalhe)
        {
            try
            {
                OnAntesGerarArquivoBinarioMemoriaFitaDetalheEvent();
                if (!ecfArquivoMemoriaFitaDetalhe.Valido)
                {
                    throw new EcfInformacaoInvalidaException();
                }
                string text = hZvaWNskMl.GerarArquivoBinarioMemoriaFitaDetalheData(ecfArquivoMemoriaFitaDetalhe);
                if (!(ecfArquivoMemoriaFitaDetalhe is EcfArquivoBinarioMemoriaFitaDetalheData ecfArquivoBinarioMemoriaFitaDetalheData))
                {
                    OnDepoisGerarArquivoBinarioMemoriaFitaDetalheEvent(new EcfDepoisGerarArquivoBinarioMemoriaFitaDetalheEventArgs(text));
                }
                else
                {
                    OnDepoisGerarArquivoBinarioMemoriaFitaDetalheEvent(new EcfDepoisGerarArquivoBinarioMemoriaFitaDetalheEventArgs(ecfArquivoBinarioMemoriaFitaDetalheData.DataInicial, ecfArquivoBinarioMemoriaFitaDetalheData.DataFinal, text));
                }
                return text;
            }
            catch (Exception e)
            {
                OnErroEvent(new EcfErroEventArgs(e.Message));
                throw;
            }
        }

        /// <summary>
        /// Builds the total memory file. The text reaches listeners only through the Depois event,
        /// since the method returns nothing.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void GerarArquivoMemoriaTotal(IEcfArquivoMemoria ecfArquivoMemoriaTotal)
        {
            try
            {
                OnAntesGerarArquivoMemoriaTotalEvent(new EventArgs());
                if (!ecfArquivoMemoriaTotal.Valido)
                {
                    throw new EcfInformacaoInvalidaException();
                }
                string text = string.Empty;
                // COO requests use the COO variant; everything else, including any type not listed
                // here, falls to the date variant.
                text = ((!ecfArquivoMemoriaTotal.Is<EcfArquivoMemoriaTotalCoo>()) ? hZvaWNskMl.GerarArquivoMemoriaTotalData(ecfArquivoMemoriaTotal) : hZvaWNskMl.GerarArquivoMemoriaTotalCoo(ecfArquivoMemoriaTotal));
                OnDepoisGerarArquivoMemoriaTotalEvent(new EcfDepoisGerarArquivoMemoriaTotalEventArgs(text));
            }
            catch (Exception e)
            {
                OnErroEvent(new EcfErroEventArgs(e.Message));
                throw;
            }
        }

        /// <summary>
        /// Builds the mirror of the detail tape. It uses the COO variant when
        /// Is&lt;EcfArquivoEspelhoMemoriaFitaDetalheCoo&gt;() holds and the date variant otherwise,
        /// and returns the same text passed to the Depois event.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public string GerarArquivoEspelhoMemoriaFitaDetalhe(IEcfArquivoMemoria ecfArquivoEspelhoMemoriaFitaDetalhe)
        {
            try
            {
                OnAntesGerarArquivoEspelhoMemoriaFitaDetalheEvent(new EventArgs());
                if (!ecfArquivoEspelhoMemoriaFitaDetalhe.Valido)
                {
                    throw new EcfInformacaoInvalidaException();
                }
                string text;
                if (ecfArquivoEspelhoMemoriaFitaDetalhe.Is<EcfArquivoEspelhoMemoriaFitaDetalheCoo>())
                {
                    text = hZvaWNskMl.GerarArquivoEspelhoMemoriaFitaDetalheCoo(ecfArquivoEspelhoMemoriaFitaDetalhe);
                }
                else
                {
                    text = hZvaWNskMl.GerarArquivoEspelhoMemoriaFitaDetalheData(ecfArquivoEspelhoMemoriaFitaDetalhe);
                }
                OnDepoisGerarArquivoEspelhoMemoriaFitaDetalheEvent(new EcfDepoisGerarArquivoEspelhoMemoriaFitaDetalheEventArgs(text));
                return text;
            }
            catch (Exception e)
            {
                OnErroEvent(new EcfErroEventArgs(e.Message));
                throw;
            }
        }

        /// <summary>
        /// Opens the managerial report given by id and returns the COO read from hZvaWNskMl right
        /// after opening.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public int AbrirRelatorioGerencial(int id)
        {
            try
            {
                OnAntesAbrirRelatorioGerencialEvent(new EventArgs());
                // The date/time check comes before the open, so if the check throws, the open is
                // not attempted.
                VerificarDataHora();
                int coo = 0;
                hZvaWNskMl.AbrirRelatorioGerencial(id);
                // COO is read only after the open succeeds; the initial 0 is never returned,
                // because any exception skips the return.
                coo = hZvaWNskMl.Coo;
                // The event mixes values from hZvaWNskMl (date/time, CER for this id, COO, GNF,
                // GRG) with the factory's own NumeroFabricacao, LetraMf, Modelo and NumeroUsuario.
                OnDepoisAbrirRelatorioGerencialEvent(new EcfDepoisAbrirRelatorioGerencialEventArgs(hZvaWNskMl.DataHora, hZvaWNskMl.RetornarCer(id), coo, hZvaWNskMl.Gnf, hZvaWNskMl.Grg, NumeroFabricacao, LetraMf, Modelo, NumeroUsuario));
                return coo;
            }
            catch (Exception e)
            {
                OnErroEvent(new EcfErroEventArgs(e.Message));
                throw;
            }
        }

        /// <summary>
        /// Prints lines into the report after splitting them to the column width, so hZvaWNskMl
        /// receives only the list produced by ajustarTamanhoLinhasMaximas.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void ImprimirRelatorioGerencial(IList<string> linhas)
        {
            try
            {
                OnAntesImprimirRelatorioGerencialEvent(new EventArgs());
                IList<string> list = ajustarTamanhoLinhasMaximas(linhas);
                hZvaWNskMl.ImprimirRelatorioGerencial(list);
                OnDepoisImprimirRelatorioGerencialEvent(new EventArgs());
            }
            catch (Exception e)
            {
                OnErroEvent(new EcfErroEventArgs(e.Message));
                throw;
            }
        }

        /// <summary>
        /// Prints a barcode without events. Any exception is discarded, so a failed print neither
        /// raises OnErroEvent nor reaches the caller.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void ImprimirCodigoBarras(string informacao)
        {
            try
            {
                hZvaWNskMl.ImprimirCodigoBarras(informacao);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Splits each input line into pieces bounded by hZvaWNskMl.NumeroColunas and strips
        /// accents from each piece, keeping input order. An empty line adds nothing, so blank lines
        /// are dropped from the output, and a null line throws on Length.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private IList<string> ajustarTamanhoLinhasMaximas(IEnumerable<string> linhas)
        {
            List<string> list = new List<string>();
            foreach (string item in linhas)
            {
                var s = item;
                while (s.Length > 0)
                {
                    // CopiarTexto is applied to the remaining text with the column count. If it
                    // yields at most that many characters, a 100-character line with 48 columns
                    // becomes pieces of 48, 48 and 4.
                    var value = s.CopiarTexto(hZvaWNskMl.NumeroColunas);
                    // Removing exactly the piece's length from the front makes the next piece
                    // start where this one ended, so no characters are skipped or repeated.
                    s = s.Remove(0, value.Length);
                    // Accents are stripped only after the piece has been removed from s, so that
                    // removal uses the piece's length as cut, not as stripped.
                    list.Add(value.RemoverAcentos(false));
                }
            }
            return list;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void FecharRelatorioGerencial()
        {
            try
            {
                OnAntesFecharRelatorioGerencialEvent(new EventArgs());
                // Here the date/time check is called on hZvaWNskMl directly, while the other
                // methods use the factory's VerificarDataHora.
                hZvaWNskMl.VerificarDataHora();
                hZvaWNskMl.FecharRelatorioGerencial();
                // The event carries the factory's DataHora, read after the close.
                OnDepoisFecharRelatorioGerencialEvent(new DataHoraEventArgs(DataHora));
            }
            catch (Exception e)
            {
                OnErroEvent(new EcfErroEventArgs(e.Message));
                throw;
            }
        }

        /// <summary>
        /// Advances numeroLinhas lines in the report without Antes or Depois events; errors still
        /// reach OnErroEvent and are rethrown.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void AvancarLinhasRelatorioGerencial(int numeroLinhas)
        {
            try
            {
                hZvaWNskMl.AvancarLinhasRelatorioGerencial(numeroLinhas);
            }
            catch (Exception e)
            {
                OnErroEvent(new EcfErroEventArgs(e.Message));
                throw;
            }
        }

        /// <summary>
        /// Passes straight through to hZvaWNskMl with no events or error reporting, so exceptions
        /// reach the caller without OnErroEvent.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public int RetornarCer(int id) => hZvaWNskMl.RetornarCer(id);

        /// <summary>
        /// Issues a cash withdrawal of valor.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void EmitirSangria(decimal valor)
        {
            try
            {
                OnAntesEmitirSangriaEvent(new EventArgs());
                hZvaWNskMl.EmitirSangria(valor);
                // The grand total is written to the auxiliary file before the date/time check, so
                // a failure in that check still leaves the file written.
                EscreverGrandeTotalArquivoAuxiliar();
                VerificarDataHora();
                // Values are read back from hZvaWNskMl after the withdrawal, so COO, GNF and GRG
                // reflect the state it left, and valor is passed through unchanged.
                OnDepoisEmitirSangriaEvent(new EcfDepoisEmitirSangriaEventArgs(hZvaWNskMl.NumeroFabricacao, hZvaWNskMl.Coo, hZvaWNskMl.DataHora, hZvaWNskMl.Gnf, 0, hZvaWNskMl.Grg, hZvaWNskMl.LetraMf, hZvaWNskMl.Modelo, NumeroUsuario, valor));
            }
            catch (Exception e)
            {
                OnErroEvent(new EcfErroEventArgs(e.Message));
                throw;
            }
        }

        /// <summary>
        /// Issues a cash supply with the same step order as EmitirSangria: the operation, the grand
        /// total file write, the date/time check, then the Depois event.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void EmitirSuprimento(decimal valor)
        {
            try
            {
                OnAntesEmitirSuprimentoEvent(new EventArgs());
                hZvaWNskMl.EmitirSuprimento(valor);
                EscreverGrandeTotalArquivoAuxiliar();
                VerificarDataHora();
                OnDepoisEmitirSuprimentoEvent(new EcfDepoisEmitirSuprimentoEventArgs(hZvaWNskMl.NumeroFabricacao, hZvaWNskMl.Coo, hZvaWNskMl.DataHora, hZvaWNskMl.Gnf, 0, hZvaWNskMl.Grg, hZvaWNskMl.LetraMf, hZvaWNskMl.Modelo, NumeroUsuario, valor));
            }
            catch (Exception e)
            {
                OnErroEvent(new EcfErroEventArgs(e.Message));
                throw;
            }
        }

        /// <summary>
        /// Registers a tax rate of the given Tributacao type and percentage; no range check on
        /// percentual is made here.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void CadastrarAliquota(Tributacao tipo, decimal percentual)
        {
            try
            {
                OnAntesCadastrarAliquotaEvent(new EventArgs());
                hZvaWNskMl.CadastrarAliquota(tipo, percentual);
                OnDepoisCadastrarAliquotaEvent(new EventArgs());
            }
            catch (Exception e)
            {
                OnErroEvent(new EcfErroEventArgs(e.Message));
                throw;
            }
        }

        /// <summary>
        /// Registers a payment kind, with permiteVinculado and descricao passed on as given.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void CadastrarEspeciePagamento(bool permiteVinculado, string descricao)
        {
            try
            {
                OnAntesCadastrarEspeciePagamentoEvent(new EventArgs());
                hZvaWNskMl.CadastrarEspeciePagamento(permiteVinculado, descricao);
                OnDepoisCadastrarEspeciePagamentoEvent(new EventArgs());
            }
            catch (Exception e)
            {
                OnErroEvent(new EcfErroEventArgs(e.Message));
                throw;
            }
        }

        /// <summary>
        /// Registers a non-fiscal totalizer; entrada is true when the caller omits it.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void CadastrarTotalizadorNaoFiscal(string descricao, bool entrada = true)
        {
            try
            {
                OnAntesCadastrarTotalizadorNaoFiscalEvent(new EventArgs());
                hZvaWNskMl.CadastrarTotalizadorNaoFiscal(descricao, entrada);
                OnDepoisCadastrarTotalizadorNaoFiscalEvent(new EventArgs());
            }
            catch (Exception e)
            {
                OnErroEvent(new EcfErroEventArgs(e.Message));
                throw;
            }
        }

        /// <summary>
        /// Registers a managerial report description with the usual Antes and Depois events around
        /// one hZvaWNskMl call.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void CadastrarRelatorioGerencial(string descricao)
        {
            try
            {
                OnAntesCadastrarRelatorioGerencialEvent(new EventArgs());
                hZvaWNskMl.CadastrarRelatorioGerencial(descricao);
                OnDepoisCadastrarRelatorioGerencialEvent(new EventArgs());
            }
            catch (Exception e)
            {
                OnErroEvent(new EcfErroEventArgs(e.Message));
                throw;
            }
        }

        /// <summary>
        /// Opens the cash drawer. On failure the error event is raised but the exception is not
        /// rethrown, so the Depois event is skipped and the caller sees a normal return.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void AcionarGaveta()
        {
            try
            {
                OnAntesAcionarGavetaEvent(new EventArgs());
                hZvaWNskMl.AcionarGaveta();
                OnDepoisAcionarGavetaEvent(new EventArgs());
            }
            catch (Exception e)
            {
                OnErroEvent(new EcfErroEventArgs(e.Message));
            }
        }
    }
}
