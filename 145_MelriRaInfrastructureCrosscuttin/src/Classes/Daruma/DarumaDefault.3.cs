/*
 * Maps the generic fiscal-printer operations onto native Daruma calls in DarumaDeclaracoes. Text
 * arguments are padded or cut to fixed widths by FormatarDescricao, and amounts are formatted by
 * FormatarCampoValor. The return code of each command is passed to TratarRetornoDoComando, except
 * the clock read, whose return is not examined. The fiscal coupon runs open, sell item, optional
 * item discount or surcharge, totalize, pay and close, and the non-fiscal receipt has matching
 * calls. VerificarDescontoAcrescimo builds the discount or surcharge code and value for item
 * adjustments, totalization and non-fiscal entries.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using MelriRa.Infrastructure.Crosscutting.Attribute;
using MelriRa.Infrastructure.Crosscutting.Ecf.Events;
using MelriRa.Infrastructure.Crosscutting.Ecf.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Ecf.Types;
using System.Text;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Infrastructure.Crosscutting.Ecf.Classes.Daruma
{
    public partial class DarumaDefault : EcfDefault
    {
        /// <summary>
        /// Converts a numeric document-state code into EstadoDocumentoAberto. Codes 1 to 4 and 5 to
        /// 8 map onto the same four stages, -1 means open, and 0 or any other value means closed.
        /// </summary>
        private void AlterarEstadoDocumento(int estado)
        {
            switch (estado)
            {
                // Each pair shares a stage. For example, 2 and 6 both give Totalizacao, and 4 and
                // 8 both give Finalizacao.
                case 1:
                case 5:
                    EstadoDocumentoAberto = EcfTipo.EstadoDocumento.RegistroDeItem;
                    break;
                case 2:
                case 6:
                    EstadoDocumentoAberto = EcfTipo.EstadoDocumento.Totalizacao;
                    break;
                case 3:
                case 7:
                    EstadoDocumentoAberto = EcfTipo.EstadoDocumento.Pagamento;
                    break;
                case 4:
                case 8:
                    EstadoDocumentoAberto = EcfTipo.EstadoDocumento.Finalizacao;
                    break;
                case -1:
                    EstadoDocumentoAberto = EcfTipo.EstadoDocumento.Aberto;
                    break;
                case 0:
                // Zero and every unlisted code, such as 9 or -2, fall through to Fechado.
                default:
                    EstadoDocumentoAberto = EcfTipo.EstadoDocumento.Fechado;
                    break;
            }
        }

        public override void VerificarEstadoGaveta()
        {
            // Only a reported value of exactly 1 counts as open. GavetaAberta is set before the
            // return code is handled, so a failed call still leaves the flag set from whatever
            // gaveta holds.
            int gaveta = 0;
            int retorno = DarumaDeclaracoes.rStatusGaveta_ECF_Daruma(ref gaveta);
            GavetaAberta = gaveta == 1;
            TratarRetornoDoComando(retorno);
        }

        public override void VerificarDataHora()
        {
            StringBuilder datagetCalendario;
            StringBuilder horagetRelogio;

            // The buffer capacities of 8 and 6 match the date and time lengths the Substring
            // offsets below rely on.
            datagetCalendario = new StringBuilder();
            datagetCalendario.Capacity = 8;
            horagetRelogio = new StringBuilder();
            horagetRelogio.Capacity = 6;

            DarumaDeclaracoes.rDataHoraImpressora_ECF_Daruma(datagetCalendario, horagetRelogio);

            // On an empty reply DataHora keeps its previous value instead of being cleared.
            if (string.IsNullOrEmpty(datagetCalendario.ToString()) || string.IsNullOrEmpty(horagetRelogio.ToString()))
            {
                return;
            }

            // The date is read as day at 0-1, month at 2-3 and year at 4-7, and the time as hour
            // at 0-1, minute at 2-3 and second at 4-5. A shorter reply makes Substring throw
            // ArgumentOutOfRangeException, and non-digit text makes Convert.ToInt32 throw
            // FormatException.
            DataHora = new DateTime(Convert.ToInt32(datagetCalendario.ToString().Substring(4, 4)),
                                         Convert.ToInt32(datagetCalendario.ToString().Substring(2, 2)),
                                         Convert.ToInt32(datagetCalendario.ToString().Substring(0, 2)),
                                         Convert.ToInt32(horagetRelogio.ToString().Substring(0, 2)),
                                         Convert.ToInt32(horagetRelogio.ToString().Substring(2, 2)),
                                         Convert.ToInt32(horagetRelogio.ToString().Substring(4, 2)));
        }

        /// <summary>
        /// Opening the fiscal day runs in a fixed order: Z reduction, X reading, X-reading event,
        /// then the cash float. The float is registered only after the readings have been issued.
        /// </summary>
        public override void AbrirJornadaFiscal(decimal valorFundoDeCaixa)
        {
            EmitirReducaoZ();
            EmitirLeituraX();

            // The event carries NumeroFabricacao, LetraMf, Modelo, DataHora, Coo and NumeroUsuario
            // as they stand at this point, after both readings have been issued.
            OnEmitiuLeituraXAberturaJornadaFiscalEvent(new EcfDepoisEmitirLeituraXEventArgs(NumeroFabricacao,
                                                                      LetraMf,
                                                                      Modelo,
                                                                      DataHora,
                                                                      Coo,
                                                                      NumeroUsuario
                                                                      ));

            EmitirSuprimento(valorFundoDeCaixa);
        }

        /// <summary>
        /// Opening the day after a Z reduction sends nothing to the printer in this driver.
        /// </summary>
        public override void AbrirJornadaFiscalAposReducaoZ()
        {
        }

        public override void AbrirCupomFiscal()
        {
            int retorno = DarumaDeclaracoes.iCFAbrirPadrao_ECF_Daruma();
            TratarRetornoDoComando(retorno);
        }

        public override void AbrirCupomFiscal(IEcfConsumidor consumidor)
        {
            // Consumer fields go in the order Documento, Nome, Endereco, each fitted to exactly
            // 20, 30 and 79 characters.
            int retorno = DarumaDeclaracoes.iCFAbrir_ECF_Daruma(((string)FormatarDescricao(consumidor.Documento, 20)),
                                                                ((string)FormatarDescricao(consumidor.Nome, 30)),
                                                                ((string)FormatarDescricao(consumidor.Endereco, 79)));
            TratarRetornoDoComando(retorno);
        }

        public override void CancelarCupomFiscal()
        {
            int retorno = DarumaDeclaracoes.iCFCancelar_ECF_Daruma();
            TratarRetornoDoComando(retorno);
        }

        public override void CancelarItemCupomFiscal(int numeroItem)
        {
            int retorno = DarumaDeclaracoes.iCFCancelarItem_ECF_Daruma(numeroItem.ToString(CultureInfo.InvariantCulture.NumberFormat));
            TratarRetornoDoComando(retorno);
        }

        public override void EfetuarPagamentoCupomFiscal(IEcfEspeciePagamento especiePagamento)
        {
            // The payment description is fitted to 20 characters. The amount uses
            // FormatarCampoValor(2, 13, false), the same arguments as the non-fiscal payment.
            int retorno = DarumaDeclaracoes.iCFEfetuarPagamentoFormatado_ECF_Daruma(((string)FormatarDescricao(especiePagamento.Descricao, 20)),
                                                                                    ((string)(especiePagamento.Valor.FormatarCampoValor(2, 13, false))));
            TratarRetornoDoComando(retorno);
        }

        public override void EncerrarCupomFiscal(IList<IEcfMensagemPromocional> mensagem)
        {
            // FormatarMensagemPromocional joins the message list into the single string the
            // printer call takes.
            int retorno = DarumaDeclaracoes.iCFEncerrarConfigMsg_ECF_Daruma(FormatarMensagemPromocional(mensagem));
            TratarRetornoDoComando(retorno);
        }

        protected override string AdicionarFormatacaoNegrito(string texto)
        {
            // Wraps the text in b tags, which the base formatting uses when it needs bold output
            // on this printer.
            return (string)("<b>" + texto + "</b>");
        }

        public override void IdentificarConsumidor(IEcfConsumidor consumidor)
        {
            string documentoConsumidor;
            int retornoIdentificarConsumidorCpfCnpj;

            documentoConsumidor = ((string)FormatarDescricao(consumidor.Documento, 20));

            // The argument order here is Nome, Endereco, Documento, which differs from the order
            // used when opening a coupon with a consumer. The field widths are the same.
            retornoIdentificarConsumidorCpfCnpj = DarumaDeclaracoes.iCFIdentificarConsumidor_ECF_Daruma(((string)FormatarDescricao(consumidor.Nome, 30)),
                                                                                                         ((string)FormatarDescricao(consumidor.Endereco, 79)),
                                                                                                         documentoConsumidor);

            TratarRetornoDoComando(retornoIdentificarConsumidorCpfCnpj);
        }

        public override void LancarDescontoAcrescimoItemCupomFiscal(IEcfDescontoAcrescimoItem descontoAcrescimoItem)
        {
            string descontoAcrescimo;
            string modelo;
            int retorno;

            // The code and formatted value are computed once from Tipo, before the switch chooses
            // which native call receives them.
            VerificarDescontoAcrescimo(descontoAcrescimoItem.Tipo, descontoAcrescimoItem.Valor, out descontoAcrescimo, out modelo);

            var tipoDescontoAcrescimo = descontoAcrescimoItem.Tipo;
            var numeroItem = descontoAcrescimoItem.NumeroItem;

            // Only the two surcharge types use the surcharge call. Percentage and value discounts,
            // and any unlisted type, go to the discount call.
            switch (tipoDescontoAcrescimo)
            {
                case EcfTipo.DescontoAcrescimo.AcrescimoValor:
                case EcfTipo.DescontoAcrescimo.AcrescimoPercentual:
                    retorno = DarumaDeclaracoes.iCFLancarAcrescimoItem_ECF_Daruma(numeroItem.ToString(), descontoAcrescimo, modelo);
                    break;
                default:
                    retorno = DarumaDeclaracoes.iCFLancarDescontoItem_ECF_Daruma(numeroItem.ToString(), descontoAcrescimo, modelo);
                    break;
            }
            TratarRetornoDoComando(retorno);
        }

        /// <summary>
        /// Produces a two-character code and the value text for the printer. D$ and A$ format the
        /// value with width argument 12, while A% and D% use 5. Any type not listed defaults to D%,
        /// so an AcrescimoPercentual of 10 yields A% with FormatarCampoValor(2, 5, false).
        /// </summary>
        private void VerificarDescontoAcrescimo(EcfTipo.DescontoAcrescimo tipoDescontoAcrescimo, decimal valorDesconto, out string descontoAcrescimo, out string modelo)
        {
            switch (tipoDescontoAcrescimo)
            {
                case EcfTipo.DescontoAcrescimo.DescontoValor:
                    descontoAcrescimo = "D$";
                    modelo = (string)(valorDesconto.FormatarCampoValor(2, 12, false));
                    break;
                case EcfTipo.DescontoAcrescimo.AcrescimoValor:
                    descontoAcrescimo = "A$";
                    modelo = (string)(valorDesconto.FormatarCampoValor(2, 12, false));
                    break;
                case EcfTipo.DescontoAcrescimo.AcrescimoPercentual:
                    descontoAcrescimo = "A%";
                    modelo = (string)(valorDesconto.FormatarCampoValor(2, 5, false));
                    break;
                case EcfTipo.DescontoAcrescimo.DescontoPercentual:
                default:
                    descontoAcrescimo = "D%";
                    modelo = (string)(valorDesconto.FormatarCampoValor(2, 5, false));
                    break;
            }
        }

        public override void TotalizarCupomFiscal(IEcfDescontoAcrescimo descontoAcrescimo)
        {
            string descontoAcrescimoCima;
            string modelo;

            // The base implementation runs before any printer command, so an exception it throws
            // stops totalization before the printer is reached.
            base.TotalizarCupomFiscal(descontoAcrescimo);

            VerificarDescontoAcrescimo(descontoAcrescimo.Tipo, descontoAcrescimo.Valor, out descontoAcrescimoCima, out modelo);
            int retorno = DarumaDeclaracoes.iCFTotalizarCupom_ECF_Daruma(descontoAcrescimoCima, modelo);
            TratarRetornoDoComando(retorno);
        }

        public override void VenderItemCupomFiscal(IEcfProdutoServico produtoServico)
        {
            // The base implementation runs first, so an exception it throws prevents the sale
            // command from being sent.
            base.VenderItemCupomFiscal(produtoServico);

            // The description has a space and the product code appended, then is cut to 200
            // characters, and the code is also sent in its own 233-character field. Quantity and
            // unit price use the configured decimal places, the tax rate text from
            // EncontrarAliquota is cut to 14 characters, and the unit to 3.
            int retorno = DarumaDeclaracoes.iCFVenderSemDesc_ECF_Daruma(((string)FormatarDescricao(produtoServico.Descricao + FormatarDescricaoImprimirCodigoProduto(produtoServico), 200)),
                                                                        ((string)(produtoServico.Quantidade.FormatarCampoValor(CasasDecimaisQuantidade, 8, false))),
                                                                        ((string)(produtoServico.PrecoUnitario.FormatarCampoValor(CasasDecimaisPrecoUnitario, 9, false))),
                                                                        ((string)FormatarDescricao(EncontrarAliquota(produtoServico.TipoTributacao, produtoServico.PercentualAliquota), 14)),
                                                                        ((string)FormatarDescricao(produtoServico.UnidadeMedida, 3)),
                                                                        ((string)FormatarDescricao(produtoServico.Codigo, 233)));

            TratarRetornoDoComando(retorno);
        }

        public override void ConfigurarQuebraDeLinhas()
        {
            // Writes "0" under the registry key named by the Descricao attribute of
            // ChavesXml.TamanhoMinimoDescricao.
            int retorno = DarumaDeclaracoes.regAlterarValor_Daruma(HelperEnum.RetornarDescricaoPeloValor<DescricaoAttribute>(ChavesXml.TamanhoMinimoDescricao), "0");
            TratarRetornoDoComando(retorno);
        }

        public override void AbrirComprovanteNaoFiscal()
        {
            int retorno = DarumaDeclaracoes.iCNFAbrirPadrao_ECF_Daruma();
            TratarRetornoDoComando(retorno);
        }

        public override void AbrirComprovanteNaoFiscal(IEcfConsumidor consumidor)
        {
            // Uses the same field widths and order as the fiscal coupon opening with a consumer.
            int retorno = DarumaDeclaracoes.iCNFAbrir_ECF_Daruma(((string)FormatarDescricao(consumidor.Documento, 20)),
                                                                  ((string)FormatarDescricao(consumidor.Nome, 30)),
                                                                  ((string)FormatarDescricao(consumidor.Endereco, 79)));
            TratarRetornoDoComando(retorno);
        }

        public override void CancelarComprovanteNaoFiscal()
        {
            int retorno = DarumaDeclaracoes.iCNFCancelar_ECF_Daruma();
            TratarRetornoDoComando(retorno);
        }

        public override void CancelarItemComprovanteNaoFiscal(int numeroItem)
        {
            int retorno = DarumaDeclaracoes.iCNFCancelarItem_ECF_Daruma(numeroItem.ToString(CultureInfo.InvariantCulture.NumberFormat));
            TratarRetornoDoComando(retorno);
        }

        public override void EfetuarPagamentoComprovanteNaoFiscal(IEcfEspeciePagamento especiePagamento)
        {
            // Uses the same description width and amount formatting as the fiscal coupon payment.
            int retorno = DarumaDeclaracoes.iCNFEfetuarPagamentoFormatado_ECF_Daruma(((string)FormatarDescricao(especiePagamento.Descricao, 20)), ((string)(especiePagamento.Valor.FormatarCampoValor(2, 13, false))));
            TratarRetornoDoComando(retorno);
        }

        public override void EncerrarComprovanteNaoFiscal(IList<IEcfMensagemPromocional> mensagem)
        {
            // Closes the receipt with an empty string as its message text. The mensagem list is
            // not formatted here, unlike in the fiscal coupon close.
            int retorno = DarumaDeclaracoes.iCNFEncerrar_ECF_Daruma(string.Empty);
            TratarRetornoDoComando(retorno);
        }

        public override void RegistrarItemComprovanteNaoFiscal(IEcfRegistrarItemComprovanteNaoFiscal registrarItemComprovanteNaoFiscal)
        {
            // The base implementation runs before any printer command is built.
            base.RegistrarItemComprovanteNaoFiscal(registrarItemComprovanteNaoFiscal);

            string aliquotaNomCod;
            string situacaoTrib;
            string formaPagamento;
            int retorno;

            // The printer receives the name of the non-fiscal totalizer whose Descricao matches
            // the item description. If none matches, it receives an empty string.
            formaPagamento = VincularTotalizadorNaoFiscalAFormaDePagamento(registrarItemComprovanteNaoFiscal.Descricao);
            // The discount or surcharge code and value fill the third and fourth arguments of the
            // receive call, despite the variable names.
            VerificarDescontoAcrescimo(registrarItemComprovanteNaoFiscal.DescontoAcrescimo, registrarItemComprovanteNaoFiscal.ValorDescontoAcrescimo, out aliquotaNomCod, out situacaoTrib);

            retorno = DarumaDeclaracoes.iCNFReceber_ECF_Daruma(formaPagamento,
                                                                ((string)(registrarItemComprovanteNaoFiscal.Valor.FormatarCampoValor(2, 12, false))),
                                                                aliquotaNomCod,
                                                                situacaoTrib);

            TratarRetornoDoComando(retorno);
        }

        /// <summary>
        /// The text made exactly tamanho characters long for a printer field: filled with spaces
        /// on the right, or cut.
        /// </summary>
        private static object FormatarDescricao(string texto, int tamanho)
        {
            // Delegates to HelperString.Formatar and returns object, so every caller casts the
            // result back to string.
            return HelperString.Formatar(texto, tamanho);
        }

        /// <summary>
        /// The product's code as it follows the description on the coupon, after a space.
        /// </summary>
        private static string FormatarDescricaoImprimirCodigoProduto(IEcfProdutoServico produtoServico)
        {
            // A null, empty or whitespace-only code adds nothing, so the description is printed
            // alone.
            return string.IsNullOrWhiteSpace(produtoServico.Codigo) ? string.Empty : " " + produtoServico.Codigo;
        }

        /// <summary>
        /// Returns the Descricao of the first matching totalizer, which equals the input. For
        /// example, "Recebimento" yields "Recebimento" if that totalizer exists, and an empty
        /// string if it does not.
        /// </summary>
        private string VincularTotalizadorNaoFiscalAFormaDePagamento(string descricao)
        {
            // The comparison uses string ==, so it is ordinal and case-sensitive. The query runs
            // lazily when the foreach starts.
            var totalizador = (from mediosPagamentos in TotalizadoresNaoFiscais
                               where mediosPagamentos.Descricao == descricao
                               select mediosPagamentos);

            var nomeTotalizador = string.Empty;

            // The break keeps only the first match when several totalizers share a description.
            foreach (var cadaMediosPagamento in totalizador)
            {
                nomeTotalizador = cadaMediosPagamento.Descricao;
                break;
            }
            return nomeTotalizador;
        }
    }
}
