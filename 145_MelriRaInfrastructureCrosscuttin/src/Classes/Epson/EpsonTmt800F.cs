/*
 * Adapts the shared fiscal-printer workflow of EpsonBase to one Epson model by forwarding each
 * operation to native EpsonDeclaracoes calls. Most calls go through ExecutarComando, while those
 * that fill output buffers read the return code directly and pass it to TratarRetornoDoComando.
 * Several overrides run the base logic first and then send the model-specific command. State kept
 * in the base, such as DocumentoAberto, DadosReducaoZ and RelatoriosGerenciais, is updated after
 * the device call. A few overrides are empty, so those steps do nothing on this model.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using MelriRa.Infrastructure.Crosscutting.Ecf.Exceptions;
using MelriRa.Infrastructure.Crosscutting.Ecf.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Ecf.Types;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Infrastructure.Crosscutting.Ecf.Classes.Epson
{
    public class EpsonTmt800F : EpsonBase
    {
        public override void VerificarEcfLigado()
        {
            // The StringBuilder capacities give the room for the text the native call writes back
            // into each buffer.
            var estadoFiscal = new StringBuilder(17);
            var estadoDocumentoFiscal = new StringBuilder(17);
            var estadoOperacional = new StringBuilder(5);
            var descricaoModelo = new StringBuilder(101);

            var retorno = EpsonDeclaracoes.EPSON_Obter_Estado_ImpressoraEX(estadoFiscal, estadoDocumentoFiscal, estadoOperacional, descricaoModelo);

            // The printer counts as on only when the return is not 1 and the fiscal-state buffer
            // came back with text; a return of 0 with an empty buffer still leaves Ligado false.
            Ligado = retorno != 1 && estadoFiscal.Length != 0;
        }

        public override void TerminarComunicacao()
        {
            EpsonDeclaracoes.EPSON_Serial_Fechar_Porta();
        }

        public override void CadastrarTotalizadorNaoFiscal(string descricao, bool entrada = true)
        {
            // The base runs before the 15-character check, so its work happens even for a
            // description that is then rejected.
            base.CadastrarTotalizadorNaoFiscal(descricao, entrada);

            if (descricao.Length > 15)
                throw new EcfInformacaoInvalidaException("Máx. 15 caracteres");

            var numeroTotalizador = 0;

            int indiceUltimoTotalizador;
            // The new index is one past the last totalizer with a non-empty description, so a last
            // Indice of "04" sends "5". If that Indice does not parse, TryParse leaves 0 and the
            // new index is 1. Last throws if no totalizer has a description.
            int.TryParse(TotalizadoresNaoFiscais.Last(f => f.Descricao.Length != 0).Indice, out indiceUltimoTotalizador);

            var indiceTotalizadorNaoFiscal = indiceUltimoTotalizador + 1;

            var tipo = entrada ? "E" : "S";

            // The number returned through numeroTotalizador is not read afterwards.
            ExecutarComando(() => EpsonDeclaracoes.EPSON_ESC_ECF_Config_Totalizador_NaoFiscal(indiceTotalizadorNaoFiscal.ToString(CultureInfo.InvariantCulture), descricao, tipo, ref numeroTotalizador));
        }

        public override void AbrirCupomFiscal()
        {
            // Empty document, name and address open a receipt with no consumer data.
            ExecutarComando(() => EpsonDeclaracoes.EPSON_ESC_ECF_Fiscal_Abrir_CupomEX("", "", ""));
            DocumentoAberto = EcfTipo.Documento.CupomFiscal;
            EstadoDocumentoAberto = EcfTipo.EstadoDocumento.RegistroDeItem;
            // Only this overload pauses 100 ms after opening.
            Thread.Sleep(100);
        }

        public override void AbrirCupomFiscal(IEcfConsumidor consumidor)
        {
            // The document is cleaned with RemoveCaracteresAlfanumerico and cut to 14 characters,
            // the name to 30 and the address to 79.
            var documento = consumidor.Documento.RemoveCaracteresAlfanumerico().CopiarTexto(14);
            var nome = consumidor.Nome.CopiarTexto(30);
            var endereco = consumidor.Endereco.CopiarTexto(79);

            ExecutarComando(() => EpsonDeclaracoes.EPSON_ESC_ECF_Fiscal_Abrir_CupomEX(documento, nome, endereco));
            DocumentoAberto = EcfTipo.Documento.CupomFiscal;
            EstadoDocumentoAberto = EcfTipo.EstadoDocumento.RegistroDeItem;
        }

        /// <summary>
        /// The consumer is identified only through the AbrirCupomFiscal overload, so this override
        /// sends nothing.
        /// </summary>
        public override void IdentificarConsumidor(IEcfConsumidor consumidor)
        {
        }

        protected override string AdicionarFormatacaoNegrito(string texto)
        {
            // Text is returned unchanged, so no bold markup is added on this model.
            return texto;
        }

        public override void EmitirReducaoZ()
        {
            // Data from the previous reduction is processed before the new Z report is issued.
            ProcessarDadosUltimaReducaoZ();

            // COO is read before the command, and the stored value is that number plus one, so 120
            // becomes 121.
            var coo = Coo;
            var mapaResumo = new StringBuilder(9);

            var retorno = EpsonDeclaracoes.EPSON_ESC_ECF_RelatorioFiscal_RZ("", "", "0", mapaResumo);

            TratarRetornoDoComando(retorno);

            DadosReducaoZ.Coo = coo + 1;

            DadosReducaoZ.Crz = Crz;

            // The first 8 characters of the summary buffer are parsed as ddMMyyyy, and ParseExact
            // throws if they do not match.
            DadosReducaoZ.DataMovimento = DateTime.ParseExact(string.Format("{0}", mapaResumo.ToString().CopiarTexto(0, 8, true)), "ddMMyyyy", CultureInfo.InvariantCulture);

            SalvarDadosUltimaReducaoZ();
        }

        public override void LancarDescontoAcrescimoItemCupomFiscal(IEcfDescontoAcrescimoItem descontoAcrescimoItem)
        {
            var numeroItemTexto = descontoAcrescimoItem.NumeroItem.ToString(CultureInfo.InvariantCulture);

            string ehDesconto, ehPercentual, valorTexto;

            TratarTipoEValorDescontoAcrescimo(descontoAcrescimoItem.Tipo, descontoAcrescimoItem.Valor, out ehDesconto, out ehPercentual, out valorTexto);

            ExecutarComando(() => EpsonDeclaracoes.EPSON_ESC_ECF_Desconto_Acrescimo_ItemEX(ehDesconto, ehPercentual, valorTexto, numeroItemTexto));
        }

        protected void TratarTipoEValorDescontoAcrescimo(EcfTipo.DescontoAcrescimo tipoDescontoAcrescimo, decimal valor, out string ehDesconto, out string ehPercentual, out string valorTexto)
        {
            // Desconto gives ehDesconto "0" and Acrescimo gives "1". Percentual gives ehPercentual
            // "0" and Valor gives "1". Any other type is sent like a percentage discount.
            switch (tipoDescontoAcrescimo)
            {
                case EcfTipo.DescontoAcrescimo.DescontoPercentual:
                    ehDesconto = "0";
                    ehPercentual = "0";
                    break;

                case EcfTipo.DescontoAcrescimo.DescontoValor:
                    ehDesconto = "0";
                    ehPercentual = "1";
                    break;

                case EcfTipo.DescontoAcrescimo.AcrescimoPercentual:
                    ehDesconto = "1";
                    ehPercentual = "0";
                    break;

                case EcfTipo.DescontoAcrescimo.AcrescimoValor:
                    ehDesconto = "1";
                    ehPercentual = "1";
                    break;

                default:
                    ehDesconto = "0";
                    ehPercentual = "0";
                    break;
            }

            // The comma is stripped from the 2-decimal, 11-wide field, so the device receives an
            // implied-decimal digit string, for example 12,50 becomes 1250 plus any padding.
            valorTexto = valor.FormatarCampoValor(2, 11, false).Replace(",", "");
        }

        public override void CancelarItemCupomFiscal(int numeroItem)
        {
            ExecutarComando(() => EpsonDeclaracoes.EPSON_ESC_ECF_Fiscal_Cancelar_ItemEX(numeroItem.ToString(CultureInfo.InvariantCulture)));
        }

        public override void EncerrarCupomFiscal(IList<IEcfMensagemPromocional> mensagem)
        {
            // The application message built from Md5 and IdAplicativo is set before the receipt is
            // closed.
            ExecutarComando(() => EpsonDeclaracoes.EPSON_Config_Mensagem_Aplicacao(Md5, IdAplicativo));

            var mensagemFormatada = FormatarMensagemPromocional(mensagem);

            ExecutarComando(() => EpsonDeclaracoes.EPSON_ESC_ECF_Fiscal_Fechar_CupomEX("0", "1", mensagemFormatada));
        }

        public override void TotalizarCupomFiscal(IEcfDescontoAcrescimo descontoAcrescimo)
        {
            // A zero value returns before both the base call and the device call, so no subtotal
            // adjustment is sent.
            if (descontoAcrescimo.Valor == decimal.Zero)
                return;

            base.TotalizarCupomFiscal(descontoAcrescimo);

            bool ehDesconto, ehPercentual;
            string valorTexto;

            // This uses the base overload with bool outputs, and true is then mapped to "0" and
            // false to "1" for the device.
            base.TratarTipoEValorDescontoAcrescimo(descontoAcrescimo.Tipo, descontoAcrescimo.Valor, out ehDesconto, out ehPercentual, out valorTexto);

            ExecutarComando(() => EpsonDeclaracoes.EPSON_ESC_ECF_Desconto_Acrescimo_SubtotalEX(ehDesconto ? "0" : "1", ehPercentual ? "0" : "1", valorTexto));
        }

        /// <summary>
        /// Payments on non-fiscal vouchers send nothing on this model.
        /// </summary>
        public override void EfetuarPagamentoComprovanteNaoFiscal(IEcfEspeciePagamento especiePagamento)
        {
        }

        public override void CarregarRelatoriosGerenciais()
        {
            var linha = new StringBuilder(1024);

            // Query "13" returns the report list and query "2" returns the counters. Both are
            // '|'-separated and matched by position.
            var retorno = EpsonDeclaracoes.EPSON_ESC_ECF_Obter_Dados("13", "0", linha);
            TratarRetornoDoComando(retorno);

            var linhaGerenciais = new StringBuilder(1024);

            retorno = EpsonDeclaracoes.EPSON_ESC_ECF_Obter_Dados("2", "0", linhaGerenciais);
            TratarRetornoDoComando(retorno);

            var descricoesGerenciais = linha.ToString().Split('|');
            var gerenciais = linhaGerenciais.ToString().Split('|');

            EcfRelatorioGerencial relatorioGerencial = null;

            // The list is rebuilt from scratch on each load.
            RelatoriosGerenciais.Clear();

            var indice = 0;

            for (var i = 0; i < descricoesGerenciais.Length; i++)
            {
                var descricao = descricoesGerenciais[i];
                var totalizador = gerenciais[i];

                // An entry with no letters is taken as the index of a new report and padded to two
                // digits, so "3" becomes "03". Id counts up from 0.
                if (!descricao.ContemAlgumaLetra())
                {
                    relatorioGerencial = new EcfRelatorioGerencial
                    {
                        Id = indice,
                        Indice = descricao.PreencherComCaractere(Direcao.Esquerda, 2, '0')
                    };

                    indice++;
                    continue;
                }

                // An entry with letters fills in the description and the counter from the same
                // position of the second list, and then the report is added.
                relatorioGerencial.Descricao = descricao;
                relatorioGerencial.Contador = totalizador.LimparEspacos().ToInt();

                RelatoriosGerenciais.Add(relatorioGerencial);
            }
        }

        public override string GerarArquivoBinarioMemoriaFiscalData(IEcfArquivoMemoria arquivoMemoriaFiscal)
        {
            var arquivoBinarioMemoriaFiscal = (EcfArquivoBinarioMemoriaFiscalData)arquivoMemoriaFiscal;

            // Dates are sent year-month-day. The device writes the binary file under
            // CaminhoArquivos with NomeArquivoBinario, and the base method then builds the
            // returned string from it.
            var dataInicial = arquivoBinarioMemoriaFiscal.DataInicial.FormatarData(FormatoData.AaaaMmDd);
            var dataFinal = arquivoBinarioMemoriaFiscal.DataFinal.FormatarData(FormatoData.AaaaMmDd);

            var retorno = EpsonDeclaracoes.EPSON_ESC_ECF_Obter_Binario_MF("1", dataInicial, dataFinal, Path.Combine(CaminhoArquivos, arquivoBinarioMemoriaFiscal.NomeArquivoBinario));
            TratarRetornoDoComando(retorno);

            return GerarArquivoBinarioMemoriaFiscal(arquivoMemoriaFiscal);
        }

        public override string GerarArquivoBinarioMemoriaFitaDetalheData(IEcfArquivoMemoria arquivoMemoriaFiscal)
        {
            // This works the same way as the fiscal memory version but uses the detail-tape (MFD)
            // command, and the base MFD method produces the result.
            var arquivoBinarioMemoriaFiscal = (EcfArquivoBinarioMemoriaFitaDetalheData)arquivoMemoriaFiscal;

            var dataInicial = arquivoBinarioMemoriaFiscal.DataInicial.FormatarData(FormatoData.AaaaMmDd);
            var dataFinal = arquivoBinarioMemoriaFiscal.DataFinal.FormatarData(FormatoData.AaaaMmDd);

            var retorno = EpsonDeclaracoes.EPSON_ESC_ECF_Obter_Binario_MFD("1", dataInicial, dataFinal, Path.Combine(CaminhoArquivos, arquivoBinarioMemoriaFiscal.NomeArquivoBinario));
            TratarRetornoDoComando(retorno);

            return GerarArquivoBinarioMemoriaFitaDetalhe(arquivoMemoriaFiscal);
        }
    }
}
