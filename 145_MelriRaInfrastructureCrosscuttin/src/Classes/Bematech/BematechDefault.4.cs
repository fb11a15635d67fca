/*
 * Drives a Bematech fiscal printer (ECF) by turning receipt data into fixed-width strings, passing
 * them to BematechDeclaracoes calls and handing every returned code to TratarRetornoDoComando. A
 * fiscal receipt runs in order: AbrirCupomFiscal, then items through VenderItemCupomFiscal and
 * optional item adjustments, then TotalizarCupomFiscal, payments, and EncerrarCupomFiscal to print
 * the footer. Two fields carry state between calls: _valorLiquidoItem tracks the current item's
 * adjusted price, and _dadosConsumidor collects consumer lines until the receipt is closed.
 * Non-fiscal receipts follow a similar open, cancel, pay and close sequence through the MFD
 * receipt commands.
 */
using MelriRa.Infrastructure.Crosscutting.Ecf.Events;
using MelriRa.Infrastructure.Crosscutting.Ecf.Exceptions;
using MelriRa.Infrastructure.Crosscutting.Ecf.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Ecf.Types;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Runtime.CompilerServices;
using System.Text;

namespace MelriRa.Infrastructure.Crosscutting.Ecf.Classes.Bematech
{
    public partial class BematechDefault : EcfDefault
    {
        /// <summary>
        /// Reads the printer clock into DataHora, combining the date and time buffers as "ddMMyy
        /// HHmmss" before parsing.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void VerificarDataHora()
        {
            var status01 = default(StringBuilder);
            var status02 = default(StringBuilder);
            var retorno = 0;

            status01 = new StringBuilder();
            // Each buffer is filled with six spaces, so it already holds six characters when the
            // native call writes the date or time into it.
            status01.Insert(0, " ", 6);
            status02 = new StringBuilder();
            status02.Insert(0, " ", 6);
            retorno = BematechDeclaracoes.Bematech_FI_DataHoraImpressora(status01, status02);
            this.TratarRetornoDoComando(retorno);
            var data = default(DateTime);
            // A null provider means the current culture is used, and AllowWhiteSpaces tolerates
            // leftover padding. If parsing fails, data keeps its default value (DateTime.MinValue)
            // and is still stored in DataHora without any error.
            DateTime.TryParseExact($"{ status01 } { status02 }", "ddMMyy HHmmss", null, DateTimeStyles.AllowWhiteSpaces, out data);
            this.DataHora = data;
        }

        /// <summary>
        /// Opens the fiscal day, refreshes DataHora, raises the X-reading event and then registers
        /// the opening cash fund through EmitirSuprimento.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void AbrirJornadaFiscal(decimal valorFundoDeCaixa)
        {
            var retorno = 0;

            retorno = BematechDeclaracoes.Bematech_FI_AberturaDoDia("0", string.Empty);
            this.TratarRetornoDoComando(retorno);
            // The event arguments read DataHora, so the clock is refreshed after the day opens and
            // before the arguments are built.
            this.VerificarDataHora();

            var args = new EcfDepoisEmitirLeituraXEventArgs(this.NumeroFabricacao,
                                                            this.LetraMf,
                                                            this.Modelo,
                                                            this.DataHora,
                                                            this.Coo,
                                                            this.NumeroUsuario);
            this.OnEmitiuLeituraXAberturaJornadaFiscalEvent(args);

            this.EmitirSuprimento(valorFundoDeCaixa);
        }

        /// <summary>
        /// Returns without sending any printer command or checking any return code.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void AbrirJornadaFiscalAposReducaoZ()
        {
            // nao existe esse comando na Bematech
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void AbrirCupomFiscal()
        {
            var retorno = 0;

            // Each new receipt starts its item-price tracking from zero.
            this._valorLiquidoItem = 0;
            
            retorno = BematechDeclaracoes.Bematech_FI_AbreCupom("");
            
            this.TratarRetornoDoComando(retorno);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void AbrirCupomFiscal(IEcfConsumidor consumidor)
        {
            var retorno = 0;

            this._valorLiquidoItem = 0;
            
            // Document, name and address are passed through PreencherComCaractere with
            // Direcao.Direita and widths 20, 30 and 79. A null consumidor throws when its
            // properties are read, before any command is sent.
            retorno = BematechDeclaracoes.Bematech_FI_AbreCupomMFD($"{consumidor.Documento.PreencherComCaractere(Direcao.Direita, 20)}",
                                                                   $"{consumidor.Nome.PreencherComCaractere(Direcao.Direita, 30)}",
                                                                   $"{consumidor.Endereco.PreencherComCaractere(Direcao.Direita, 79)}");

            this.TratarRetornoDoComando(retorno);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void CancelarCupomFiscal()
        {
            var retorno = 0;
            
            retorno = BematechDeclaracoes.Bematech_FI_CancelaCupom();
            
            this.TratarRetornoDoComando(retorno);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void CancelarItemCupomFiscal(Int32 numeroItem)
        {
            var retorno = 0;
            
            // The item number is written with invariant-culture digits and passed through
            // PreencherComCaractere with Direcao.Esquerda, width 3 and '0' as the fill character.
            retorno = BematechDeclaracoes.Bematech_FI_CancelaItemGenerico(numeroItem.ToString(CultureInfo.InvariantCulture)
                                                                                    .PreencherComCaractere(Direcao.Esquerda, 3, '0'));

            this.TratarRetornoDoComando(retorno);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void EfetuarPagamentoCupomFiscal(IEcfEspeciePagamento especiePagamento)
        {
            var retorno = 0;
            
            // The payment description gets width 16, and the amount is formatted with 2 decimals
            // in a field of width 13.
            retorno = BematechDeclaracoes.Bematech_FI_EfetuaFormaPagamento($"{especiePagamento.Descricao.PreencherComCaractere(Direcao.Direita, 16)}",
                                                                           $"{especiePagamento.Valor.FormatarCampoValor(2, 13, false)}");

            this.TratarRetornoDoComando(retorno);
        }

        /// <summary>
        /// Sends nothing to the printer; it only appends labelled consumer lines to
        /// _dadosConsumidor for EncerrarCupomFiscal to print. Repeated calls before the receipt
        /// closes add repeated blocks.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void IdentificarConsumidor(IEcfConsumidor consumidor)
        {
            // Label plus width comes to 48 per field (10+38, 6+42, 6+42), assuming the helper
            // produces exactly the given width.
            this._dadosConsumidor += "Cnpj/Cpf: " + consumidor.Documento.PreencherComCaractere(Direcao.Direita, 38, ' ');
            this._dadosConsumidor += "Nome: " + consumidor.Nome.PreencherComCaractere(Direcao.Direita, 42, ' ');
            this._dadosConsumidor += "End.: " + consumidor.Endereco.PreencherComCaractere(Direcao.Direita, 42, ' ');
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void EncerrarCupomFiscal(IList<IEcfMensagemPromocional> mensagem)
        {
            // Inserts the Md5 line at the top of the footer with a line break. This changes the
            // caller's list, so a fixed-size list such as an array throws NotSupportedException
            // here.
            var linhaDerodape = new EcfMensagemPromocional { Texto = Md5, QuebrarLinha = true };
            mensagem.Insert(0, linhaDerodape);
            var btexto = FormatarMensagemPromocional(mensagem);
            // Consumer data is added only when the formatted footer is 240 characters or fewer;
            // otherwise it is dropped without notice.
            if (btexto.Length <= 240 && !string.IsNullOrWhiteSpace(this._dadosConsumidor))
            {
                btexto += this._dadosConsumidor;
            }

            // Cleared whether or not it was printed, so identification never carries over into the
            // next receipt.
            this._dadosConsumidor = string.Empty;

            // CopiarTexto cuts the footer down to TamanhoMaximoMensagemPromocional characters when
            // it is longer.
            if (btexto.Length > TamanhoMaximoMensagemPromocional)
               btexto = HelperString.CopiarTexto(btexto, TamanhoMaximoMensagemPromocional);

            var retorno = BematechDeclaracoes.Bematech_FI_TerminaFechamentoCupom(btexto);
            TratarRetornoDoComando(retorno);
        }
        /// <summary>
        /// Surrounds the text with ESC 'E' (27, 69) before it and ESC 'F' (27, 70) after it. For
        /// example, "ABC" becomes ESC E A B C ESC F.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override String AdicionarFormatacaoNegrito(String texto)
        {
            return string.Concat(new String[] { "" + (char)27,
                           "" + Convert.ToChar(69),
                           texto,
                           "" + (char)27,
                           "" + Convert.ToChar(70)
            });

        }
        /// <summary>
        /// Sends an item-level discount or surcharge and then updates the local running price of
        /// the item.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void LancarDescontoAcrescimoItemCupomFiscal(IEcfDescontoAcrescimoItem descontoAcrescimoItem)
        {
            var retorno = 0;
            var numeroItem = descontoAcrescimoItem.NumeroItem;

            var numeroItemFormatado = numeroItem.ToString(CultureInfo.InvariantCulture)
                                            .PreencherComCaractere(Direcao.Esquerda, 3, '0');

            string tipoDescontoAcrescimoTexto;
            string tipoValorOuPercentualTexto;
            string valorTexto;

            TratarTipoEValorDescontoAcrescimo(descontoAcrescimoItem.Tipo,
                                              descontoAcrescimoItem.Valor,
                                              out tipoDescontoAcrescimoTexto,
                                              out tipoValorOuPercentualTexto,
                                              out valorTexto);

            // The item number is padded the same way as in CancelarItemCupomFiscal, and the type
            // and value use the codes built by TratarTipoEValorDescontoAcrescimo.
            retorno = BematechDeclaracoes.Bematech_FI_AcrescimoDescontoItemMFD(numeroItemFormatado,
                                                                               tipoDescontoAcrescimoTexto,
                                                                               tipoValorOuPercentualTexto,
                                                                               valorTexto);

            this.TratarRetornoDoComando(retorno);

            // The local value is adjusted only when the command returned 1, so a command with any
            // other result leaves _valorLiquidoItem unchanged.
            if (retorno == 1)
                this.CalcularVendaBrutaItem(descontoAcrescimoItem);
        }

        /// <summary>
        /// Applies the adjustment to _valorLiquidoItem, which VenderItem sets to the unit price
        /// without multiplying by quantity. Percent cases work on the current value, so they
        /// compound: 10.00 with a 10% discount gives 9.00, and a later 10% surcharge gives 9.90.
        /// Nenhum leaves the value unchanged, and an unlisted enum value throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void CalcularVendaBrutaItem(IEcfDescontoAcrescimoItem descontoAcrescimoItem)
        {
            switch (descontoAcrescimoItem.Tipo)
            {
                case EcfTipo.DescontoAcrescimo.Nenhum:
                    break;

                case EcfTipo.DescontoAcrescimo.DescontoPercentual:
                    this._valorLiquidoItem -= this._valorLiquidoItem * descontoAcrescimoItem.Valor / 100;
                    break;

                case EcfTipo.DescontoAcrescimo.DescontoValor:
                    this._valorLiquidoItem -= descontoAcrescimoItem.Valor;
                    break;

                case EcfTipo.DescontoAcrescimo.AcrescimoPercentual:
                    this._valorLiquidoItem += this._valorLiquidoItem * descontoAcrescimoItem.Valor / 100;
                    break;

                case EcfTipo.DescontoAcrescimo.AcrescimoValor:
                    this._valorLiquidoItem += descontoAcrescimoItem.Valor;
                    break;

                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        /// <summary>
        /// Maps the adjustment type to "D" or "A" for discount or surcharge and "%" or "$" for
        /// percent or amount. Percents are formatted with 2 decimals in a field of width 5, and
        /// amounts with 2 decimals in a field of width 12.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected void TratarTipoEValorDescontoAcrescimo(EcfTipo.DescontoAcrescimo tipoDescontoAcrescimo,
                                                         decimal valor,
                                                         out String tipoDescontoAcrescimoTexto,
                                                         out String tipoValorOuPercentualTexto,
                                                         out String valorTexto)
        {
            switch (tipoDescontoAcrescimo)
            {
                case EcfTipo.DescontoAcrescimo.DescontoPercentual:
                // Nenhum and any unlisted value share this branch, so they are sent as a percent
                // discount with the given value.
                default:
                    tipoDescontoAcrescimoTexto = "D";
                    tipoValorOuPercentualTexto = "%";
                    valorTexto = valor.FormatarCampoValor(2, 5, false);
                    break;

                case EcfTipo.DescontoAcrescimo.DescontoValor:
                    tipoDescontoAcrescimoTexto = "D";
                    tipoValorOuPercentualTexto = "$";
                    valorTexto = valor.FormatarCampoValor(2, 12, false);
                    break;

                case EcfTipo.DescontoAcrescimo.AcrescimoPercentual:
                    tipoDescontoAcrescimoTexto = "A";
                    tipoValorOuPercentualTexto = "%";
                    valorTexto = valor.FormatarCampoValor(2, 5, false);
                    break;

                case EcfTipo.DescontoAcrescimo.AcrescimoValor:
                    tipoDescontoAcrescimoTexto = "A";
                    tipoValorOuPercentualTexto = "$";
                    valorTexto = valor.FormatarCampoValor(2, 12, false);
                    break;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void TotalizarCupomFiscal(IEcfDescontoAcrescimo descontoAcrescimo)
        {
            // The base class logic runs before the printer command that starts closing the
            // receipt.
            base.TotalizarCupomFiscal(descontoAcrescimo);

            var tipoDescontoAcrescimoTexto = string.Empty;
            var tipoValorOuPercentualTexto = string.Empty;
            var valorTexto = string.Empty;

            // The earlier empty values are always overwritten, because every branch of the mapping
            // assigns all three outputs.
            TratarTipoEValorDescontoAcrescimo(descontoAcrescimo.Tipo,
                                              descontoAcrescimo.Valor,
                                              out tipoDescontoAcrescimoTexto,
                                              out tipoValorOuPercentualTexto,
                                              out valorTexto);

            // The subtotal adjustment uses the same type and value codes as item adjustments, so
            // Nenhum is sent as "D" and "%".
            var retorno = BematechDeclaracoes.Bematech_FI_IniciaFechamentoCupom(tipoDescontoAcrescimoTexto,
                                                                                tipoValorOuPercentualTexto,
                                                                                valorTexto);

            this.TratarRetornoDoComando(retorno);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void VenderItemCupomFiscal(IEcfProdutoServico produtoServico)
        {
            // The base class handles its part of the sale first; the device command is kept in the
            // virtual VenderItem so that a subclass can replace only the command.
            base.VenderItemCupomFiscal(produtoServico);

            this.VenderItem(produtoServico);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected virtual void VenderItem(IEcfProdutoServico produtoServico)
        {
            var retorno = 0;

            // The unit price becomes the starting value that later item adjustments change.
            this._valorLiquidoItem = produtoServico.PrecoUnitario;

            // The code gets width 49 and the description width 201, and the tax code is chosen by
            // EncontrarAliquota from the tax type and rate.
            var codigoBematech = $@"{produtoServico.Codigo.PreencherComCaractere(Direcao.Direita, 49)}";

            var descricao = $@"{produtoServico.Descricao.PreencherComCaractere(Direcao.Direita, 201)}";
            var aliquotaIcm = this.EncontrarAliquota(produtoServico.TipoTributacao, produtoServico.PercentualAliquota);

            // The price uses CasasDecimaisPrecoUnitario decimals in a field of width 9, and the
            // quantity uses CasasDecimaisQuantidade decimals in a field of width 7 with the flag
            // set to true. The unit code gets width 2.
            var valorUnitario = $@"{produtoServico.PrecoUnitario.FormatarCampoValor(this.CasasDecimaisPrecoUnitario, 9, false)}";
            var quantidade = $@"{produtoServico.Quantidade.FormatarCampoValor(this.CasasDecimaisQuantidade, 7, true)}";
            var unidadeMedida = $@"{produtoServico.UnidadeMedida.PreencherComCaractere(Direcao.Direita, 2)}";
            retorno = BematechDeclaracoes.Bematech_FI_VendeItemDepartamento(codigoBematech,
                                                                            descricao,
                                                                            aliquotaIcm,
                                                                            valorUnitario,
                                                                            quantidade,
                                                                            "0",
                                                                            "0",
                                                                            "01",
                                                                            unidadeMedida);

            this.TratarRetornoDoComando(retorno);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void AbrirComprovanteNaoFiscal()
        {
            var retorno = 0;
            
            // All three consumer fields are sent as empty strings when no consumer is given.
            retorno = BematechDeclaracoes.Bematech_FI_AbreRecebimentoNaoFiscalMFD("", "", "");
            
            this.TratarRetornoDoComando(retorno);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void AbrirComprovanteNaoFiscal(IEcfConsumidor consumidor)
        {
            var retorno = 0;
            
            // Uses the same fields as the fiscal receipt, but the document gets width 14 here
            // instead of 20.
            retorno = BematechDeclaracoes.Bematech_FI_AbreRecebimentoNaoFiscalMFD($"{consumidor.Documento.PreencherComCaractere(Direcao.Direita, 14)}",
                                                                                  $"{consumidor.Nome.PreencherComCaractere(Direcao.Direita, 30)}",
                                                                                  $"{consumidor.Endereco.PreencherComCaractere(Direcao.Direita, 79)}");
            
            this.TratarRetornoDoComando(retorno);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void CancelarComprovanteNaoFiscal()
        {
            var retorno = 0;
            
            // The cancel command also takes three empty strings as arguments.
            retorno = BematechDeclaracoes.Bematech_FI_CancelaRecebimentoNaoFiscalMFD("", "", "");
            
            this.TratarRetornoDoComando(retorno);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void CancelarItemComprovanteNaoFiscal(Int32 numeroItem)
        {
            var retorno = 0;
            
            // The item number is padded the same way as in CancelarItemCupomFiscal.
            retorno = BematechDeclaracoes.Bematech_FI_CancelaItemNaoFiscalMFD(numeroItem.ToString(CultureInfo.InvariantCulture)
                                                                                        .PreencherComCaractere(Direcao.Esquerda, 3, '0'));
            
            this.TratarRetornoDoComando(retorno);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void EfetuarPagamentoComprovanteNaoFiscal(IEcfEspeciePagamento especiePagamento)
        {
            var retorno = 0;

            // Uses the same payment command and field widths as EfetuarPagamentoCupomFiscal.
            retorno = BematechDeclaracoes.Bematech_FI_EfetuaFormaPagamento($"{especiePagamento.Descricao.PreencherComCaractere(Direcao.Direita, 16)}",
                                                                           $"{especiePagamento.Valor.FormatarCampoValor(2, 13, false)}");
            
            this.TratarRetornoDoComando(retorno);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void EncerrarComprovanteNaoFiscal(IList<IEcfMensagemPromocional> mensagem)
        {
            // The mensagem argument is not used. The receipt closes with empty text, without the
            // Md5 line or consumer data, and _dadosConsumidor is not cleared here.
            var retorno = BematechDeclaracoes.Bematech_FI_FechaRecebimentoNaoFiscalMFD(string.Empty);
            
            this.TratarRetornoDoComando(retorno);
        }
    }
}
