/*
 * Implements the Epson-specific commands and status queries of the fiscal printer driver by
 * calling native EpsonDeclaracoes functions. Status queries fill a StringBuilder with a
 * fixed-width text reply and derive a property from characters at set positions. The return code
 * goes to TratarRetornoDoComandoSemLancarExcecao, usually after the property is already set from
 * whatever the buffer holds. Commands go through ExecutarComando, with sale, payment, discount and
 * consumer data first trimmed, stripped of accents and zero-padded into text fields.
 * VerificarEstadoDocumentoAberto branches on DocumentoAberto, so VerificarDocumentoAberto must run
 * first for the result to be current.
 */
#region Usings

using MelriRa.Infrastructure.Crosscutting.Ecf.Events;
using MelriRa.Infrastructure.Crosscutting.Ecf.Exceptions;
using MelriRa.Infrastructure.Crosscutting.Ecf.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Ecf.Types;
using MelriRa.Infrastructure.Crosscutting.Helper;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Runtime.CompilerServices;
using System.Text;

#endregion

namespace MelriRa.Infrastructure.Crosscutting.Ecf.Classes.Epson
{
    public partial class EpsonBase : EcfDefault
    {
        #region Métodos Sobrescritos Da Classe Base

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void VerificarReducaoZEmitidaHoje()
        {
            // The flag comes from characters 64 and 66 of the reply, so the reply must be at least
            // 67 characters long or the indexer throws.
            StringBuilder buffer = new StringBuilder(68);
            int retorno = EpsonDeclaracoes.EPSON_Obter_Dados_Jornada(buffer);
            // True only when both characters are '0'. The property is assigned before the return
            // code is handled, so a failed call still leaves a value derived from the buffer.
            ReducaoZEmitidaHoje = (buffer[64] == '0') && (buffer[66] == '0');
            TratarRetornoDoComandoSemLancarExcecao(retorno);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void VerificarJornadaFiscalAberta()
        {
            StringBuilder buffer = new StringBuilder(68);
            int retorno = EpsonDeclaracoes.EPSON_Obter_Dados_Jornada(buffer);
            // Reads the same journey reply as VerificarReducaoZEmitidaHoje but checks characters
            // 64 and 65: open only when they are '1' and '0'.
            JornadaFiscalAberta = buffer[64] == '1' && buffer[65] == '0';
            TratarRetornoDoComandoSemLancarExcecao(retorno);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void VerificarDocumentoAberto()
        {
            StringBuilder buffer = new StringBuilder(57);
            int retorno = EpsonDeclaracoes.EPSON_Obter_Estado_Cupom(buffer);
            // The first two characters are parsed as an integer, so "01" gives 1 and CupomFiscal.
            // A non-numeric prefix or a reply shorter than two characters throws here, before the
            // return code is handled.
            int documento = Convert.ToInt32(buffer.ToString().Substring(0, 2), CultureInfo.InvariantCulture);
            // Code 3 and any code not listed both give Nenhum.
            switch (documento)
            {
                case 2:
                    DocumentoAberto = EcfTipo.Documento.ComprovanteCreditoDebito;
                    break;
                case 1:
                    DocumentoAberto = EcfTipo.Documento.CupomFiscal;
                    break;
                case 3:
                    DocumentoAberto = EcfTipo.Documento.Nenhum;
                    break;
                case 5:
                    DocumentoAberto = EcfTipo.Documento.ComprovanteNaoFiscal;
                    break;
                case 4:
                    DocumentoAberto = EcfTipo.Documento.RelatorioGerencial;
                    break;
                default:
                    DocumentoAberto = EcfTipo.Documento.Nenhum;
                    break;
            }

            TratarRetornoDoComandoSemLancarExcecao(retorno);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void VerificarEstadoDocumentoAberto()
        {
            StringBuilder buffer = new StringBuilder(57);
            // Unlike the other status queries, this one handles the return code before the reply
            // is parsed.
            TratarRetornoDoComandoSemLancarExcecao(EpsonDeclaracoes.EPSON_Obter_Estado_Cupom(buffer));
            // -99 stays for any document type not listed below, including Nenhum, and lands in the
            // default branch as Fechado.
            int estadoInterno = -99;

            switch (DocumentoAberto)
            {
                case EcfTipo.Documento.CupomFiscal:
                case EcfTipo.Documento.ComprovanteNaoFiscal:
                    // Only cupom fiscal and non-fiscal receipts read the two-character sub-state
                    // at index 54. A reply of 54 characters or fewer keeps -99. A failed TryParse
                    // sets the value to 0, which maps to RegistroDeItem.
                    if (buffer.ToString().Length > 54)
                    {
                        int.TryParse(buffer.ToString().Substring(54, 2), out estadoInterno);
                    }

                    break;
                case EcfTipo.Documento.ComprovanteCreditoDebito:
                case EcfTipo.Documento.RelatorioGerencial:
                    // These document types have no sub-state in the reply, so -1 marks them as
                    // simply Aberto.
                    estadoInterno = -1;
                    break;
            }

            AtualizarEstadoDocumentoAberto(estadoInterno);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void AtualizarEstadoDocumentoAberto(int estadoInterno)
        {
            // Maps the printer's sub-state to the shared enum. For example, a reply of "03" at
            // index 54 gives 3, which becomes Pagamento. 0 and 1 both mean item registration.
            switch (estadoInterno)
            {
                case -1:
                    EstadoDocumentoAberto = EcfTipo.EstadoDocumento.Aberto;
                    break;
                case 0:
                case 1:
                    EstadoDocumentoAberto = EcfTipo.EstadoDocumento.RegistroDeItem;
                    break;
                case 2:
                case 3:
                    EstadoDocumentoAberto = EcfTipo.EstadoDocumento.Pagamento;
                    break;
                case 4:
                    EstadoDocumentoAberto = EcfTipo.EstadoDocumento.Totalizacao;
                    break;
                case 5:
                    EstadoDocumentoAberto = EcfTipo.EstadoDocumento.Finalizacao;
                    break;
                default:
                    EstadoDocumentoAberto = EcfTipo.EstadoDocumento.Fechado;
                    break;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void VerificarEstadoGaveta()
        {
            StringBuilder bufferGaveta = new StringBuilder(17);
            StringBuilder bufferTampa = new StringBuilder(5);
            StringBuilder bufferBobina = new StringBuilder(17);
            StringBuilder bufferPapel = new StringBuilder(101);
            int retorno = EpsonDeclaracoes.EPSON_Obter_Estado_ImpressoraEX(bufferGaveta, bufferBobina, bufferTampa, bufferPapel);
            // Only the drawer reply is examined. The drawer counts as open when its fourth
            // character is '1'.
            GavetaAberta = bufferGaveta.ToString()[3] == '1';
            TratarRetornoDoComandoSemLancarExcecao(retorno);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void VerificarDataHora()
        {
            StringBuilder data = new StringBuilder(15);
            int retorno = EpsonDeclaracoes.EPSON_Obter_Hora_Relogio(data);
            // A failed return code does not throw here. If the parse fails, DataHora becomes
            // DateTime.MinValue.
            TratarRetornoDoComandoSemLancarExcecao(retorno);
            DateTime dataHora;
            // The reply must be fourteen digits in day, month, year, hour, minute, second order,
            // with surrounding white space allowed. A null provider means the current culture is
            // used.
            DateTime.TryParseExact(data.ToString(), "ddMMyyyyHHmmss", null, DateTimeStyles.AllowWhiteSpaces, out dataHora);
            DataHora = dataHora;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void AbrirJornadaFiscal(decimal valorFundoDeCaixa)
        {
            int retorno = EpsonDeclaracoes.EPSON_RelatorioFiscal_Abrir_Jornada();
            // Only for this one return code does the method re-read the journey state and, when a
            // Z reduction was issued today, refresh JornadaFiscalAberta. That happens before the
            // generic handling of the code below.
            if (retorno == 0x00019004)
            {
                VerificarReducaoZEmitidaHoje();
                if (ReducaoZEmitidaHoje)
                {
                    VerificarJornadaFiscalAberta();
                }
            }

            // The supply for the opening cash fund is issued after the open command and its return
            // handling, whatever code came back.
            TratarRetornoDoComandoSemLancarExcecao(retorno);
            EmitirSuprimento(valorFundoDeCaixa);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void AbrirJornadaFiscalAposReducaoZ()
        {
            // Unlike AbrirJornadaFiscal, this runs through ExecutarComando, issues no supply and
            // does no Z-reduction check.
            ExecutarComando(EpsonDeclaracoes.EPSON_RelatorioFiscal_Abrir_Jornada);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void VenderItemCupomFiscal(IEcfProdutoServico produtoServico)
        {
            // The base implementation runs before any formatting or native call.
            base.VenderItemCupomFiscal(produtoServico);
            string codigoTexto = produtoServico.Codigo.RemoverAcentos().CopiarTexto(14);
            string descricaoTexto = produtoServico.Descricao.RemoverAcentos().CopiarTexto(233);
            string unidadeMedidaTexto = produtoServico.UnidadeMedida.RemoverAcentos().CopiarTexto(3);
            // With three quantity decimals, 1.5 becomes "1,500", then "1500" without the comma,
            // then "0001500" at seven digits. With two price decimals, 12.34 becomes "000001234"
            // at nine digits.
            string quantidadeTexto = FormatarValorNumerico(produtoServico.Quantidade, CasasDecimaisQuantidade, 7, true);
            string precoUnitarioTexto = FormatarValorNumerico(produtoServico.PrecoUnitario, CasasDecimaisPrecoUnitario, 9, true);
            string aliquotaTexto = EncontrarAliquota(produtoServico.TipoTributacao, produtoServico.PercentualAliquota);
            // The remaining arguments are fixed literals for every item.
            ExecutarComando(() => EpsonDeclaracoes.EPSON_Fiscal_Vender_Item(codigoTexto, descricaoTexto, quantidadeTexto, unidadeMedidaTexto, precoUnitarioTexto, "$", "", "0000", aliquotaTexto, "I", "", ""));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void CancelarCupomFiscal()
        {
            ExecutarComando(EpsonDeclaracoes.EPSON_Fiscal_Cancelar_Cupom);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void CancelarItemCupomFiscal(int numeroItem)
        {
            ExecutarComando(() => EpsonDeclaracoes.EPSON_Fiscal_Cancelar_ItemEX(numeroItem, ""));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void EfetuarPagamentoCupomFiscal(IEcfEspeciePagamento especiePagamento)
        {
            // The label is the payment type's description, cut to 20 characters.
            string descricaoTexto = especiePagamento.Descricao.RemoverAcentos().CopiarTexto(20);
            // Padding happens before the comma is removed, so the result has 12 characters. For
            // example, 10.5 gives "10,50", then "0000000010,50", then "000000001050".
            string valorTexto = FormatarValorNumerico(especiePagamento.Valor, 2, 13, false).Replace(",", "");
            ExecutarComando(() => EpsonDeclaracoes.EPSON_Fiscal_Pagar_Cupom(descricaoTexto, valorTexto));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void EncerrarCupomFiscal(IList<IEcfMensagemPromocional> mensagem)
        {
            var mensagemFormatada = FormatarMensagemPromocional(mensagem);
            // The three steps run in this order: close with the promotional message, finalize,
            // then wait for printing. Each goes through ExecutarComando separately.
            ExecutarComando(() => EpsonDeclaracoes.EPSON_Fiscal_Fechar_CupomEX(mensagemFormatada));
            ExecutarComando(() => EpsonDeclaracoes.EPSON_Fiscal_Finalizar_Cupom());
            ExecutarComando(() => EpsonDeclaracoes.EPSON_Aguardar_Impressao());
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override string AdicionarFormatacaoNegrito(string texto)
        {
            // The text is wrapped in the printer's bold start and end tags.
            const string inicioNegritoEpsonAmenics = "<AN>";
            const string fimNegritoEpsonAmenics = "<DN>";
            return string.Concat(inicioNegritoEpsonAmenics, texto, fimNegritoEpsonAmenics);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void LancarDescontoAcrescimoItemCupomFiscal(IEcfDescontoAcrescimoItem descontoAcrescimoItem)
        {
            // Only the last item sold can take a discount or surcharge. Any other item number
            // throws before a command is sent.
            if (descontoAcrescimoItem.NumeroItem != NumeroUltimoItem)
            {
                throw new EcfFuncaoNaoSuportadaException();
            }

            bool ehDesconto;
            bool ehPercentual;
            string valorTexto;
            TratarTipoEValorDescontoAcrescimo(descontoAcrescimoItem.Tipo, descontoAcrescimoItem.Valor, out ehDesconto, out ehPercentual, out valorTexto);
            // The native call takes "D" or "A" for discount or surcharge and "%" or "$" for
            // percentage or amount.
            ExecutarComando(() => EpsonDeclaracoes.EPSON_Fiscal_LancarDescAcrFlutuanteItem(ehDesconto ? "D" : "A", ehPercentual ? "%" : "$", valorTexto));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected void TratarTipoEValorDescontoAcrescimo(EcfTipo.DescontoAcrescimo tipoDescontoAcrescimo, decimal valor, out bool ehDesconto, out bool ehPercentual, out string valorTexto)
        {
            switch (tipoDescontoAcrescimo)
            {
                case EcfTipo.DescontoAcrescimo.DescontoPercentual:
                    ehDesconto = true;
                    ehPercentual = true;
                    break;
                case EcfTipo.DescontoAcrescimo.DescontoValor:
                    ehDesconto = true;
                    ehPercentual = false;
                    break;
                case EcfTipo.DescontoAcrescimo.AcrescimoPercentual:
                    ehDesconto = false;
                    ehPercentual = true;
                    break;
                case EcfTipo.DescontoAcrescimo.AcrescimoValor:
                    ehDesconto = false;
                    ehPercentual = false;
                    break;
                // Any other type is treated as a percentage discount.
                default:
                    ehDesconto = true;
                    ehPercentual = true;
                    break;
            }

            // As with payments, the comma is removed after padding, so the text has 8 characters.
            // For example, 5 gives "5,00", then "000005,00", then "00000500".
            valorTexto = FormatarValorNumerico(valor, 2, 9, false).Replace(",", "");
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static string FormatarValorNumerico(decimal valor, int casasDecimais, int tamanho, bool removerSeparador)
        {
            // The pt-BR culture always puts a comma as the decimal separator, whatever the thread
            // culture. The "F" format adds no group separators.
            string texto = valor.ToString("F" + casasDecimais, CultureInfo.GetCultureInfo("pt-BR"));
            if (removerSeparador)
            {
                texto = texto.Replace(",", "");
            }

            // PadLeft never shortens text, so a value wider than tamanho is returned at its full
            // length.
            return texto.PadLeft(tamanho, '0');
        }

        #endregion

        #region Comandos Para Comprovante Não Fiscal

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void AbrirComprovanteNaoFiscal()
        {
            ExecutarComando(() => EpsonDeclaracoes.EPSON_NaoFiscal_Abrir_Comprovante(1));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void AbrirComprovanteNaoFiscal(IEcfConsumidor consumidor)
        {
            // The document is cut to 20 characters before dots, dashes and slashes are removed, so
            // the result can be shorter than 20.
            string documento = consumidor.Documento.CopiarTexto(20).Replace(".", "").Replace("-", "").Replace("/", "");
            string nome = consumidor.Nome.CopiarTexto(30);
            string endereco1 = consumidor.Endereco.CopiarTexto(40);
            string endereco2;
            // The address is split across two lines. The first 40 characters go to the first line
            // and the rest, from index 40, goes through CopiarTexto(39) to the second. An address
            // of 40 characters or fewer gives an empty second line.
            if (consumidor.Endereco.Length > 40)
            {
                endereco2 = consumidor.Endereco.Substring(40, consumidor.Endereco.Length - 40).CopiarTexto(39);
            }
            else
            {
                endereco2 = string.Empty;
            }

            ExecutarComando(() => EpsonDeclaracoes.EPSON_NaoFiscal_Enderecar_Cliente(documento, nome, endereco1, endereco2));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void CancelarComprovanteNaoFiscal()
        {
            ExecutarComando(EpsonDeclaracoes.EPSON_NaoFiscal_Cancelar_Comprovante);
        }

        #endregion
    }
}
