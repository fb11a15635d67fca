/*
 * Drives a fiscal printer through the ElginDeclaracoes calls for fiscal receipts, non-fiscal
 * receipts, linked card slips, X readings and Z reductions, and passes every integer result to
 * TratarRetornoDoComando. A fiscal receipt is closed in two steps: TotalizarCupomFiscal starts the
 * close with the subtotal adjustment, and EncerrarCupomFiscal finishes it with the promotional
 * text. VenderItemCupomFiscal sets the shared field valorLiquidoItem, and
 * LancarDescontoAcrescimoItemCupomFiscal then adjusts it. PreencherTipoEValorAcrescimoDesconto
 * turns an adjustment kind and amount into the printer's three string arguments, and three
 * commands use it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using MelriRa.Infrastructure.Crosscutting.Ecf.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Ecf.Types;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Infrastructure.Crosscutting.Ecf.Classes.Elgin
{
    public partial class ElginDefault : EcfDefault
    {
        #region Cupom fiscal

        /// <summary>
        /// Inserts a line holding the Md5 text at index 0 of the caller's list, so the list is
        /// changed in place and the hash line is printed first. Reusing the same list in a second
        /// call would add the line again.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void EncerrarCupomFiscal(IList<IEcfMensagemPromocional> mensagem)
        {
            var msgMD5 = new EcfMensagemPromocional { Texto = Md5, QuebrarLinha = true };
            mensagem.Insert(0, msgMD5);

            // The quote replacement runs first. The escape added for º contains no quote, so the
            // second Replace cannot alter text the first one produced.
            int retorno = ElginDeclaracoes.Elgin_TerminaFechamentoCupom(FormatarMensagemPromocional(mensagem).Replace("\"", RemoverCaracteresAspas("\"")).Replace("º", RemoverCaracteresAspas("º")));
            TratarRetornoDoComando(retorno);
        }

        /// <summary>
        /// The parameter is typed object, so the switch compares against string constants. A
        /// one-character string matches, but a boxed char falls to default and yields an empty
        /// string. For ª and º the result is a backslash, "x" and the upper-case hexadecimal code
        /// of the char in the code, which is A6 or A7.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static string RemoverCaracteresAspas(object caractere)
        {
            switch (caractere)
            {
                case "\"":
                    return @"\" + "\"";

                case "ª":
                    return @"\" + "x" + ((int)'\u00A6').ToString("X"); //166

                case "º":
                    return @"\" + "x" + ((int)'\u00A7').ToString("X"); //167
                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// Returns texto with a three-character control sequence before it and after it. The two
        /// sequences differ only in their last character.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override string AdicionarFormatacaoNegrito(string texto)
        {
            return string.Concat(new[] { "\u001B", "E", "\u0001", texto, "\u001B", "E", "\u001E" });
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void LancarDescontoAcrescimoItemCupomFiscal(IEcfDescontoAcrescimoItem descontoAcrescimoItem)
        {
                // The item number is left-padded with zeros to three digits, so item 7 is sent as
                // "007".
                string numeroItem = descontoAcrescimoItem.NumeroItem.ToStringLeftZero(3);
                PreencherTipoEValorAcrescimoDesconto(descontoAcrescimoItem.Tipo, descontoAcrescimoItem.Valor, out string tipo, out string formato, out string valor);

                int retorno = ElginDeclaracoes.Elgin_AcrescimoDescontoItemMFD(numeroItem, tipo, formato, valor);
                TratarRetornoDoComando(retorno);

                // The local total is only updated when the printer returned exactly 1. Another
                // return value leaves valorLiquidoItem as it was, even if TratarRetornoDoComando does
                // not throw.
                if (retorno == 1)
                    CalcularValorTotalDescontoAcrescimo(descontoAcrescimoItem);
        }

        /// <summary>
        /// Percentages apply to the current valorLiquidoItem, so they compound. Two 10 percent
        /// discounts on 10.00 give 9.00 and then 8.10. Nenhum leaves the value unchanged, and any
        /// enum value not listed throws ArgumentOutOfRangeException.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void CalcularValorTotalDescontoAcrescimo(IEcfDescontoAcrescimoItem descontoAcrescimoItem)
        {
            switch (descontoAcrescimoItem.Tipo)
            {
                case EcfTipo.DescontoAcrescimo.DescontoValor:
                    // Worked example: with valorLiquidoItem at 10.00, a value discount of 1.50 gives
                    // 8.50 and a 10 percent discount gives 9.00.
                    valorLiquidoItem -= descontoAcrescimoItem.Valor;
                    break;
                case EcfTipo.DescontoAcrescimo.DescontoPercentual:
                    valorLiquidoItem -= valorLiquidoItem * descontoAcrescimoItem.Valor / 100;
                    break;
                case EcfTipo.DescontoAcrescimo.AcrescimoPercentual:
                    valorLiquidoItem += valorLiquidoItem * descontoAcrescimoItem.Valor / 100;
                    break;
                case EcfTipo.DescontoAcrescimo.AcrescimoValor:
                    valorLiquidoItem += descontoAcrescimoItem.Valor;
                    break;
                case EcfTipo.DescontoAcrescimo.Nenhum:
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        /// <summary>
        /// Sets tipo to "D" for a discount or "A" for a surcharge, and formato to "$" for an amount
        /// or "%" for a percentage. Amounts are formatted with 2 decimals in a field of 12, and
        /// percentages with 2 decimals in a field of 5. Every branch assigns all three out
        /// parameters.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void PreencherTipoEValorAcrescimoDesconto (EcfTipo.DescontoAcrescimo tipoAcrescimoDesconto, decimal valorAcrescimoDesconto,  out string tipo, out string formato, out string valor)
        {
            switch (tipoAcrescimoDesconto)
            {
                case EcfTipo.DescontoAcrescimo.DescontoValor:
                    tipo = "D";
                    formato = "$";
                    valor = valorAcrescimoDesconto.FormatarCampoValor(2, 12, false);
                    break;
                    
                // Because default shares this branch, Nenhum and any unlisted value are sent as a
                // percentage discount. CalcularValorTotalDescontoAcrescimo, by contrast, ignores
                // Nenhum and throws for unlisted values.
                case EcfTipo.DescontoAcrescimo.DescontoPercentual:
                default:
                    tipo = "D";
                    formato = "%";
                    valor = valorAcrescimoDesconto.FormatarCampoValor(2, 5, false);
                    break;
                    
                case EcfTipo.DescontoAcrescimo.AcrescimoPercentual:
                    tipo = "A";
                    formato = "%";
                    valor = valorAcrescimoDesconto.FormatarCampoValor(2, 5, false);
                    break;
                    
                case EcfTipo.DescontoAcrescimo.AcrescimoValor:
                    tipo = "A";
                    formato = "$";
                    valor = valorAcrescimoDesconto.FormatarCampoValor(2, 12, false);
                    break;
            }
        }

        /// <summary>
        /// The base method runs before the printer command. The close started here stays open until
        /// EncerrarCupomFiscal sends the final message.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void TotalizarCupomFiscal(IEcfDescontoAcrescimo descontoAcrescimo)
        {
            base.TotalizarCupomFiscal(descontoAcrescimo);

            PreencherTipoEValorAcrescimoDesconto(descontoAcrescimo.Tipo, descontoAcrescimo.Valor, out string tipo, out string formato, out string valor);
            
            int retorno = ElginDeclaracoes.Elgin_IniciaFechamentoCupom(tipo, formato, valor);

            TratarRetornoDoComando(retorno);
        }

        /// <summary>
        /// The base method runs first. The item fields are then formatted: the price uses
        /// CasasDecimaisPrecoUnitario decimals in a field of 8, and the quantity uses
        /// CasasDecimaisQuantidade decimals in a field of 7.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void VenderItemCupomFiscal(IEcfProdutoServico produtoServico)
        {
            base.VenderItemCupomFiscal(produtoServico);

            // valorLiquidoItem starts from the unit price of the item just sold, not from price times
            // quantity. A later item adjustment works from this value.
            valorLiquidoItem = produtoServico.PrecoUnitario;

            // Code, description and unit go through CopiarTexto with lengths 14, 200 and 2.
            var codigo = produtoServico.Codigo.ToString().CopiarTexto(14);
            var descricao = produtoServico.Descricao.ToString().CopiarTexto(200);
            var aliquotaICMS = EncontrarAliquota(produtoServico.TipoTributacao, produtoServico.PercentualAliquota);
            var precoUnitario = produtoServico.PrecoUnitario.FormatarCampoValor(CasasDecimaisPrecoUnitario, 8, false);
            var quantidade = produtoServico.Quantidade.FormatarCampoValor(CasasDecimaisQuantidade, 7, false);
            var unidade = produtoServico.UnidadeMedida.ToString().CopiarTexto(2);

            // The sale command always gets "$" and "0" as its adjustment, so no discount or
            // surcharge travels with the sale. Item adjustments go through
            // LancarDescontoAcrescimoItemCupomFiscal instead.
            const string tipoDescontoOuAcrescimoValor = "$";

            // Starting at -5 makes the loop run at least once. The call is repeated only while the
            // printer answers -5, up to three calls while tentativas goes 1, 2, 3. If the third
            // call still returns -5, that value goes to TratarRetornoDoComando.
            int retorno = -5;

            int tentativas = 1;

            while (retorno == -5 && tentativas <= 3)
            {
                retorno = ElginDeclaracoes.Elgin_VendeItem(codigo, descricao, aliquotaICMS, unidade
                                                            , quantidade, CasasDecimaisPrecoUnitario, precoUnitario
                                                            , tipoDescontoOuAcrescimoValor, "0");

                tentativas += 1;
            }

            TratarRetornoDoComando(retorno);
        }

        #endregion

        #region Comprovante não fiscal

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void AbrirComprovanteNaoFiscal()
        {
            // Opens the non-fiscal receipt with all three consumer fields empty.
            int retorno = ElginDeclaracoes.Elgin_AbreRecebimentoNaoFiscalMFD(string.Empty, string.Empty, string.Empty);
            TratarRetornoDoComando(retorno);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void AbrirComprovanteNaoFiscal(IEcfConsumidor consumidor)
        {
            // Name, address and document go through CopiarTexto with lengths 20, 30 and 79 before
            // the open command.
            string nome = consumidor.Nome.CopiarTexto(20);
            string endereco = consumidor.Endereco.CopiarTexto(30);
            string cpfCnpj = consumidor.Documento.CopiarTexto(79);

            int retorno = ElginDeclaracoes.Elgin_AbreRecebimentoNaoFiscalMFD(nome, endereco, cpfCnpj);
            TratarRetornoDoComando(retorno);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void CancelarComprovanteNaoFiscal()
        {
            // Cancels the receipt with all three fields passed empty.
            int retorno = ElginDeclaracoes.Elgin_CancelaRecebimentoNaoFiscalMFD(string.Empty, string.Empty, string.Empty);
            TratarRetornoDoComando(retorno);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void CancelarItemComprovanteNaoFiscal(int numeroItem)
        {
            // The item number is zero-padded to three digits, so item 12 becomes "012".
            int retorno = ElginDeclaracoes.Elgin_CancelaItemNaoFiscalMFD(numeroItem.ToStringLeftZero(3));
            TratarRetornoDoComando(retorno);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void EfetuarPagamentoComprovanteNaoFiscal(IEcfEspeciePagamento especiePagamento)
        {
            // The payment description goes through CopiarTexto with length 16. The amount is
            // formatted with 2 decimals in a field of 13.
            string formaPagamento = especiePagamento.Descricao.ToString().CopiarTexto(16);
            string valorPagamento = especiePagamento.Valor.FormatarCampoValor(2, 13, false);

            int retorno = ElginDeclaracoes.Elgin_EfetuaFormaPagamento(formaPagamento, valorPagamento);
            TratarRetornoDoComando(retorno);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void EncerrarComprovanteNaoFiscal(IList<IEcfMensagemPromocional> mensagem)
        {
            // No Md5 line is added here, unlike EncerrarCupomFiscal, and the close command gets an
            // empty message argument.
            int retorno = ElginDeclaracoes.Elgin_FechaRecebimentoNaoFiscalMFD(string.Empty);
            TratarRetornoDoComando(retorno);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void RegistrarItemComprovanteNaoFiscal(IEcfRegistrarItemComprovanteNaoFiscal registrarItemComprovanteNaoFiscal)
        {
            // The base method runs before any printer command.
            base.RegistrarItemComprovanteNaoFiscal(registrarItemComprovanteNaoFiscal);

            // The item's amount, with 2 decimals in a field of 12.
            string valorItem = registrarItemComprovanteNaoFiscal.Valor.FormatarCampoValor(2, 12, false);

            // The index sent is that of the totalizer in TotalizadoresNaoFiscais named as the item
            // names it. If none matches, FirstOrDefault yields null before .Indice is read.
            var idxTotalizadorNaoFiscalComprovanteNaoFisca = TotalizadoresNaoFiscais.FirstOrDefault(x => x.Descricao.Equals(registrarItemComprovanteNaoFiscal.Descricao)).Indice;

                int retorno = ElginDeclaracoes.Elgin_EfetuaRecebimentoNaoFiscalMFD(idxTotalizadorNaoFiscalComprovanteNaoFisca, valorItem);

               TratarRetornoDoComando(retorno);

                // The item adjustment is sent after the item is registered and only when its value
                // is non-zero, so negative values are sent too. The item argument is empty, and
                // valorLiquidoItem is not updated on this path.
                if (registrarItemComprovanteNaoFiscal.ValorDescontoAcrescimo != 0)
                {
                    string tipoAcresicmo = string.Empty;
                    string formatoAcrescimo = string.Empty;
                    string valorAcrescimo = string.Empty;

                    PreencherTipoEValorAcrescimoDesconto(registrarItemComprovanteNaoFiscal.DescontoAcrescimo, registrarItemComprovanteNaoFiscal.ValorDescontoAcrescimo, out tipoAcresicmo, out formatoAcrescimo, out valorAcrescimo);

                    int retornoAcresicmoItemNaoFiscalMFD = ElginDeclaracoes.Elgin_AcrescimoItemNaoFiscalMFD(string.Empty, tipoAcresicmo, formatoAcrescimo, valorAcrescimo);

                    TratarRetornoDoComando(retornoAcresicmoItemNaoFiscalMFD);
                }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void TotalizarComprovanteNaoFiscal(IEcfDescontoAcrescimo descontoAcrescimo)
        {
            // A zero or negative subtotal adjustment returns at once, so neither the base method
            // nor the printer command runs. For example, Valor 0 leaves the receipt untouched.
            if (descontoAcrescimo.Valor <= 0)
                return;

            base.TotalizarComprovanteNaoFiscal(descontoAcrescimo);
            PreencherTipoEValorAcrescimoDesconto(descontoAcrescimo.Tipo, descontoAcrescimo.Valor, out string tipo, out string formato, out string valor);

            int retorno = ElginDeclaracoes.Elgin_AcrescimoDescontoSubtotalRecebimentoMFD(tipo, formato, valor);
            TratarRetornoDoComando(retorno);
        }

        #endregion

        #region Comprovante vinculado

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void AbrirComprovanteCreditoDebito(IEcfComprovanteCreditoDebito comprovanteCreditoDebito)
        {
            // The payment description goes through CopiarTexto with length 16, matching the
            // payment command for non-fiscal receipts.
            var formaPagamento = comprovanteCreditoDebito.EspeciePagamento.Descricao.ToString().CopiarTexto(16);
            // The document number is zero-padded to 6 digits, as the card slip command expects.
            var formatarComprovanteCreditoDebitoVinculado = comprovanteCreditoDebito.Documento.ToStringLeftZero(6);
            // The amount uses 2 decimals in a field of 13, as in
            // EfetuarPagamentoComprovanteNaoFiscal.
            var valorPagamento = comprovanteCreditoDebito.EspeciePagamento.Valor.FormatarCampoValor(2, 13, false);

            int retorno = ElginDeclaracoes.Elgin_AbreComprovanteNaoFiscalVinculado(formaPagamento, valorPagamento, formatarComprovanteCreditoDebitoVinculado);
            TratarRetornoDoComando(retorno);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void FecharComprovanteCreditoDebito()
        {
            // Closes the linked slip that AbrirComprovanteCreditoDebito opened.
            int retorno = ElginDeclaracoes.Elgin_FechaComprovanteNaoFiscalVinculado();
            TratarRetornoDoComando(retorno);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void ImprimirComprovanteCreditoDebito(IList<string> linhas)
        {
            // Lines are sent one command each, in list order, and each result is handled before
            // the next line goes out. An empty list sends nothing.
            foreach (var linha in linhas)
            {
                int retorno = ElginDeclaracoes.Elgin_UsaComprovanteNaoFiscalVinculado(linha);
                TratarRetornoDoComando(retorno);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void AvancarLinhasComprovanteCreditoDebito(int numeroLinhas)
        {
            // Advancing is done by printing empty lines on the linked slip. Zero or a negative
            // count sends nothing.
            for (int i = 0; i < numeroLinhas; i++)
            {
                int retorno = ElginDeclaracoes.Elgin_UsaComprovanteNaoFiscalVinculado(string.Empty);
                TratarRetornoDoComando(retorno);
            }
        }
        #endregion

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void EmitirLeituraX()
        {
            // The result of the X reading is handled directly.
            TratarRetornoDoComando(ElginDeclaracoes.Elgin_LeituraX());
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void EmitirReducaoZ()
        {
            // ProcessarDadosUltimaReducaoZ runs before anything else, ahead of the day close.
            ProcessarDadosUltimaReducaoZ();

            // Crz is read before the close. The stored count is this value plus one, so a Crz of
            // 41 saves 42.
            int quantidadeDeReducoesZ = Crz;

            int retorno = ElginDeclaracoes.Elgin_FechamentoDoDia();

            TratarRetornoDoComando(retorno);

            // The count is computed from the value captured earlier rather than read again after
            // the close.
            DadosReducaoZ.Crz = quantidadeDeReducoesZ + 1;

            // The COO is read after the close, so it is that of the reduction itself.
            DadosReducaoZ.Coo = Coo;

            // The reduction data is only saved once the close was handled and the counters were
            // taken from the printer.
            SalvarDadosUltimaReducaoZ();
        }
    }
}
