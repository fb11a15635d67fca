using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text;
using MelriRa.Infrastructure.Crosscutting.Ecf.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Ecf.Types;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Infrastructure.Crosscutting.Ecf.Classes.Sweda
{
    /// <summary>
    /// Implementacoes do metodo Sweda
    /// </summary>
    public partial class SwedaDefault : EcfDefault
    {
        /// <summary>
        /// Termina o fechamento do cupom fiscal, imprimindo a mensagem promocional.
        /// </summary>
        /// <param name="mensagem">Mensagem para ser impressa no final do cupom.</param>
        public override void EncerrarCupomFiscal(IList<IEcfMensagemPromocional> mensagem)
        {
            // These settings must be sent before the closing command, because the receipt is
            // finished by that call.
            ConfigurarMd5();
            ConfigurarIdAplicativo();

            var retorno = SwedaDeclaracoes.ECF_TerminaFechamentoCupom(FormatarMensagemPromocional(mensagem));
            TratarRetornoDoComando(retorno);
        }

        /// <summary>
        /// Abre um comprovante não fiscal não vinculado espécie recebimento.
        /// </summary>
        public override void AbrirComprovanteNaoFiscal()
        {
            // Empty strings open the receipt without identifying a consumer.
            var retorno = SwedaDeclaracoes.ECF_AbreRecebimentoNaoFiscalMFD(string.Empty, string.Empty, string.Empty);
            TratarRetornoDoComando(retorno);
        }

        /// <summary>
        /// Abre um comprovante não fiscal não vinculado espécie recebimento, identificando o consumidor.
        /// </summary>
        /// <param name="consumidor">Parametros com informações do consumidor.</param>
        public override void AbrirComprovanteNaoFiscal(IEcfConsumidor consumidor)
        {
            var cpf = consumidor.Documento.CopiarTexto(20);
            var nome = consumidor.Nome.CopiarTexto(30);
            var endereco = consumidor.Endereco.CopiarTexto(80);
            var retorno = SwedaDeclaracoes.ECF_AbreRecebimentoNaoFiscalMFD(cpf, nome, endereco);
            TratarRetornoDoComando(retorno);
        }

        /// <summary>
        /// Cancela um comprovante não fiscal não vinculado espécie recebimento, conforme descrito no método CancelaComprovanteNaoFiscal da especificação da interface.
        /// </summary>
        public override void CancelarComprovanteNaoFiscal()
        {
            // Empty strings are passed for all three identification fields.
            var retorno = SwedaDeclaracoes.ECF_CancelaRecebimentoNaoFiscalMFD(string.Empty, string.Empty, string.Empty);
            TratarRetornoDoComando(retorno);
        }

        /// <summary>
        /// Cancela um item do comprovante não fiscal não vinculado espécie recebimento.
        /// </summary>
        /// <param name="numeroItem">Parametros com informações do numero do item.</param>
        public override void CancelarItemComprovanteNaoFiscal(int numeroItem)
        {
            // Item numbers are zero-padded to three digits, so 7 becomes "007". Numbers above 999
            // keep all their digits and are longer than three.
            var retorno = SwedaDeclaracoes.ECF_CancelaItemNaoFiscalMFD(numeroItem.ToString().PadLeft(3, '0'));
            TratarRetornoDoComando(retorno);
        }

        /// <summary>
        /// Efetua o pagamento do comprovante não fiscal não vinculado.
        /// </summary>
        /// <param name="especiePagamento">Parametros com informações do meio de pagamento.</param>
        public override void EfetuarPagamentoComprovanteNaoFiscal(IEcfEspeciePagamento especiePagamento)
        {
            // Accents are removed before the description is cut to 15 characters, so the limit
            // counts the characters that are actually sent.
            var formaPagamento = especiePagamento.Descricao.RemoveDiacritics().CopiarTexto(15);
            var valor = especiePagamento.Valor.FormatarCampoValor(2, 13, true);
            var retorno = SwedaDeclaracoes.ECF_EfetuaFormaPagamento(formaPagamento, valor);
            TratarRetornoDoComando(retorno);
        }

        /// <summary>
        /// Encerra o comprovante não fiscal não vinculado.
        /// </summary>
        /// <param name="mensagem">Mensagem promocional (não utilizada por este modelo).</param>
        public override void EncerrarComprovanteNaoFiscal(IList<IEcfMensagemPromocional> mensagem)
        {
            // The promotional message is ignored, and an empty string is always sent.
            var retorno = SwedaDeclaracoes.ECF_FechaRecebimentoNaoFiscalMFD(string.Empty);
            TratarRetornoDoComando(retorno);
        }

        /// <summary>
        /// Registra um item no comprovante não fiscal não vinculado, aplicando desconto ou acréscimo quando houver.
        /// </summary>
        /// <param name="registrarItemComprovanteNaoFiscal">Parametros com informações do item.</param>
        public override void RegistrarItemComprovanteNaoFiscal(IEcfRegistrarItemComprovanteNaoFiscal registrarItemComprovanteNaoFiscal)
        {
            int retorno;

            // The base implementation runs before anything is sent to the printer.
            base.RegistrarItemComprovanteNaoFiscal(registrarItemComprovanteNaoFiscal);

            // The value uses width 12 here, while payments use 13 and vouchers use 14, because
            // each command has its own field size.
            var valorItem = registrarItemComprovanteNaoFiscal.Valor.FormatarCampoValor(2, 12, true);
            var codigoTotalizadorNaoFiscal = RetornarTotalizadorNaoFiscal(registrarItemComprovanteNaoFiscal.Descricao);

            retorno = SwedaDeclaracoes.ECF_EfetuaRecebimentoNaoFiscalMFD(codigoTotalizadorNaoFiscal, valorItem);
            TratarRetornoDoComando(retorno);

            // Only an exact zero skips the adjustment. Any other value, including a negative one,
            // is sent with the indicator chosen from the type.
            if (registrarItemComprovanteNaoFiscal.ValorDescontoAcrescimo == decimal.Zero)
                return;

            RetornarDescontoAcrescimo(registrarItemComprovanteNaoFiscal.DescontoAcrescimo, registrarItemComprovanteNaoFiscal.ValorDescontoAcrescimo, out var indicador, out var modalidade, out var valorDescontoAcrescimo);
            // The first argument is left empty, so the adjustment applies to the item just
            // registered.
            retorno = SwedaDeclaracoes.ECF_AcrescimoItemNaoFiscalMFD(string.Empty, indicador, modalidade, valorDescontoAcrescimo);

            TratarRetornoDoComando(retorno);
        }

        /// <summary>
        /// Um dos métodos de totalização de comprovantes não fiscais não vinculados, conforme descrito no método TotalizaComprovanteNaoFiscal da especificação da interface.
        /// </summary>
        /// <param name="descontoAcrescimo">Parametros com informações do desconto ou acréscimo.</param>
        public override void TotalizarComprovanteNaoFiscal(IEcfDescontoAcrescimo descontoAcrescimo)
        {
            string mensagem;
            string modalidade;
            string valorAplicacao;
            int retorno;

            base.TotalizarComprovanteNaoFiscal(descontoAcrescimo);

            // With no adjustment the receipt is only totalized. Otherwise the subtotal adjustment
            // must be accepted before totalizing, because each return is checked and a failure
            // stops the sequence.
            if (descontoAcrescimo.Valor == decimal.Zero)
            {
                retorno = SwedaDeclaracoes.ECF_TotalizaRecebimentoMFD();
            }
            else
            {
                RetornarDescontoAcrescimo(descontoAcrescimo.Tipo, descontoAcrescimo.Valor, out mensagem, out modalidade, out valorAplicacao);
                retorno = SwedaDeclaracoes.ECF_AcrescimoDescontoSubtotalRecebimentoMFD(mensagem, modalidade, valorAplicacao);
                TratarRetornoDoComando(retorno);
                retorno = SwedaDeclaracoes.ECF_TotalizaRecebimentoMFD();
            }

            TratarRetornoDoComando(retorno);
        }

        /// <summary>
        /// Identifica o consumidor na emissão de um cupom fiscal.
        /// </summary>
        /// <param name="consumidor">Parametros com informações do consumidor.</param>
        public override void IdentificarConsumidor(IEcfConsumidor consumidor)
        {
            var cpf = consumidor.Documento.CopiarTexto(20);
            var nome = consumidor.Nome.CopiarTexto(30);
            // The address is cut to 79 characters here but to 80 when opening a non-fiscal
            // receipt, because each command has its own limit.
            var endereco = consumidor.Endereco.CopiarTexto(79);

            // The argument order differs from the non-fiscal opening, with name and address before
            // CPF.
            var retorno = SwedaDeclaracoes.ECF_IdentificaConsumidor(nome, endereco, cpf);
            TratarRetornoDoComando(retorno);
        }

        /// <summary>
        /// Lança desconto e/ou acréscimo no item atual.
        /// </summary>
        /// <param name="descontoAcrescimoItem">Parametros com informações do item.</param>
        public override void LancarDescontoAcrescimoItemCupomFiscal(IEcfDescontoAcrescimoItem descontoAcrescimoItem)
        {
            int retorno;
            var numeroItem = descontoAcrescimoItem.NumeroItem;

            RetornarDescontoAcrescimo(descontoAcrescimoItem.Tipo, descontoAcrescimoItem.Valor, out var indicador, out var modalidade, out var valorAplicacao);

            // This uses the same three-digit padding as the non-fiscal item cancel, so 12 becomes
            // "012".
            retorno = SwedaDeclaracoes.ECF_AcrescimoDescontoItemMFD(numeroItem.ToString().PadLeft(3, '0'), indicador, modalidade, valorAplicacao);

            TratarRetornoDoComando(retorno);

            // The tracked item value changes only when the printer returned 1. If that value is
            // skipped or altered, later percentage adjustments are computed from a base the
            // printer never applied.
            if (retorno == 1)
                AtualizarValorItem(descontoAcrescimoItem);
        }

        /// <summary>
        /// Vende um item no cupom fiscal.
        /// </summary>
        /// <param name="produtoServico">Parametros com informações do item.</param>
        public override void VenderItemCupomFiscal(IEcfProdutoServico produtoServico)
        {
            int retorno = default;

            base.VenderItemCupomFiscal(produtoServico);

            // This resets the tracked value on every sale, so item adjustments always work from
            // the unit price of the most recently sold item.
            _ValorLiquidoItem = produtoServico.PrecoUnitario;

            var codigoItem = produtoServico.Codigo.RemoveDiacritics().CopiarTexto(49);
            var descricaoItem = produtoServico.Descricao.RemoveDiacritics().CopiarTexto(201);
            var tipoTributacao = EncontrarAliquota(produtoServico.TipoTributacao, produtoServico.PercentualAliquota);
            // Decimal places come from the configured unit price precision, so the text sent
            // changes with that setting even for the same price.
            var valorUnitario = produtoServico.PrecoUnitario.FormatarCampoValor(CasasDecimaisPrecoUnitario, 9, true);
            var quantidade = produtoServico.Quantidade.FormatarCampoValor(CasasDecimaisQuantidade, 7, true);
            // The unit of measure is cut to two characters after removing accents.
            var unidadeMedida = produtoServico.UnidadeMedida.RemoveDiacritics().CopiarTexto(2);

            // The fixed arguments "0", "0" and "01" are sent for every item.
            retorno = SwedaDeclaracoes.ECF_VendeItemDepartamento(
                codigoItem,
                descricaoItem,
                tipoTributacao,
                valorUnitario,
                quantidade,
                "0",
                "0",
                "01",
                unidadeMedida);

            TratarRetornoDoComando(retorno);
        }

        /// <summary>
        /// Inicia o fechamento do cupom fiscal, aplicando o desconto ou acréscimo informado.
        /// </summary>
        /// <param name="descontoAcrescimo">Parametros com informações do desconto acrescimo do cupom fiscal.</param>
        public override void TotalizarCupomFiscal(IEcfDescontoAcrescimo descontoAcrescimo)
        {
            // Unlike the non-fiscal totalization, the closing is always started with an
            // adjustment, even when Valor is zero.
            base.TotalizarCupomFiscal(descontoAcrescimo);

            RetornarDescontoAcrescimo(descontoAcrescimo.Tipo, descontoAcrescimo.Valor, out var mensagemRodape, out var modalidade,
                out var valorDescontoAcrescimo);

            var retorno = SwedaDeclaracoes.ECF_IniciaFechamentoCupom(mensagemRodape, modalidade, valorDescontoAcrescimo);

            TratarRetornoDoComando(retorno);
        }

        /// <summary>
        /// Encontra a alíquota cadastrada no ECF para a tributação e o percentual informados.
        /// </summary>
        /// <param name="tipoTributacao">Tipo de tributação da aliquota</param>
        /// <param name="percentualAliquota">Percentual da aliquota do ICMS dependendo da tributação.</param>
        public override string EncontrarAliquota(Tributacao tipoTributacao, decimal percentualAliquota)
        {
            var aliquota = Aliquotas.FirstOrDefault(c =>
                c.Percentual == percentualAliquota && c.Tipo == tipoTributacao);

            // When no registered rate matches both the percentage and the taxation type, an empty
            // string goes to the sale command and the printer decides the outcome.
            if (aliquota == null)
                return string.Empty;

            // For ICMS and ISSQN the printer index is the rate's position plus 1, written as two
            // digits. For example, 0 becomes "01" and 9 becomes "10", and values of 99 or more
            // give three digits.
            if (aliquota.Tipo == Tributacao.ICMS || aliquota.Tipo == Tributacao.ISSQN)
                return (aliquota.Id + 1).ToString("00");

            return aliquota.Indice;
        }

        /// <summary>
        /// Identifica e adiciona a formatação de negrito
        /// </summary>
        /// <param name="texto">Texto com a formatação de negrito</param>
        protected override string AdicionarFormatacaoNegrito(string texto)
        {
            return string.Concat(Encoding.ASCII.GetString(new byte[] { 0x10 }), "B", texto, Encoding.ASCII.GetString(new byte[] { 0x10 }), "N");
        }

        /// <summary>
        /// Identifica o tipo da operação e retorna o indicador, a modalidade e o valor formatado do desconto ou acréscimo.
        /// </summary>
        /// <param name="tipo">Parametro com o tipo da operação.</param>
        /// <param name="valor">Parametro para valor do desconto ou acréscimo.</param>
        /// <param name="indicador">Parametro para indicador do desconto ou acréscimo.</param>
        /// <param name="modalidade">Parametro para modalidade do desconto ou acréscimo.</param>
        /// <param name="valorFormatado">Parametro para valor do desconto ou acréscimo formatado.</param>
        private void RetornarDescontoAcrescimo(EcfTipo.DescontoAcrescimo tipo, decimal valor, out string indicador, out string modalidade, out string valorFormatado)
        {
            switch (tipo)
            {
                case EcfTipo.DescontoAcrescimo.AcrescimoPercentual:
                    indicador = "A";
                    modalidade = "%";
                    // Percentages are formatted to width 5 while amounts use width 12. Keep each
                    // width paired with its modalidade, or the printer reads the field with the
                    // wrong size.
                    valorFormatado = valor.FormatarCampoValor(2, 5, true);
                    break;

                case EcfTipo.DescontoAcrescimo.AcrescimoValor:
                    indicador = "A";
                    modalidade = "$";
                    valorFormatado = valor.FormatarCampoValor(2, 12, true);
                    break;

                case EcfTipo.DescontoAcrescimo.DescontoValor:
                    indicador = "D";
                    modalidade = "$";
                    valorFormatado = valor.FormatarCampoValor(2, 12, true);
                    break;

                // This default branch catches DescontoPercentual, Nenhum and any other value, so
                // each is sent to the printer as a percentage discount.
                default:
                    indicador = "D";
                    modalidade = "%";
                    valorFormatado = valor.FormatarCampoValor(2, 5, true);
                    break;
            }
        }

        /// <summary>
        /// Atualiza o valor do item atual com o desconto ou acréscimo aplicado.
        /// </summary>
        /// <param name="descontoAcrescimoItem">Parametros com informações do desconto e acrescimo do item.</param>
        private void AtualizarValorItem(IEcfDescontoAcrescimoItem descontoAcrescimoItem)
        {
            var tipo = descontoAcrescimoItem.Tipo;

            switch (tipo)
            {
                case EcfTipo.DescontoAcrescimo.AcrescimoPercentual:
                    // Percentages apply to the value accumulated so far, so successive adjustments
                    // compound. For example, 10.00 with 10% becomes 11.00, and a second 10% makes
                    // it 12.10 rather than 12.00.
                    _ValorLiquidoItem += _ValorLiquidoItem * descontoAcrescimoItem.Valor / 100;
                    break;

                case EcfTipo.DescontoAcrescimo.AcrescimoValor:
                    _ValorLiquidoItem += descontoAcrescimoItem.Valor;
                    break;

                case EcfTipo.DescontoAcrescimo.DescontoValor:
                    _ValorLiquidoItem -= descontoAcrescimoItem.Valor;
                    break;

                case EcfTipo.DescontoAcrescimo.DescontoPercentual:
                    _ValorLiquidoItem -= _ValorLiquidoItem * descontoAcrescimoItem.Valor / 100;
                    break;

                case EcfTipo.DescontoAcrescimo.Nenhum:
                    break;

                default:
                    // Any type outside the five handled here throws, even though
                    // RetornarDescontoAcrescimo accepts it, and by then the printer has already
                    // applied the adjustment.
                    throw new ArgumentOutOfRangeException();
            }
        }

        /// <summary>
        /// Retorna o totalizador não fiscal correspondente à descrição informada.
        /// </summary>
        /// <param name="descricao">Descrição do totalizador não fiscal.</param>
        /// <returns>Retorna o totalizador encontrado ou vazio.</returns>
        private string RetornarTotalizadorNaoFiscal(string descricao)
        {
            // The first totalizer whose description matches exactly is returned, and an empty
            // string is returned when none matches.
            string totalizador = string.Empty;

            foreach (var totalizadores in
                TotalizadoresNaoFiscais.Where(
                    m => m.Descricao == descricao))
            {
                totalizador = totalizadores.Indice;
                return totalizador;
            }
            return totalizador;
        }

        /// <summary>
        /// Abri um comprovante credito debito.
        /// </summary>
        /// <param name="comprovanteCreditoDebito">Parametros com informações do comprovante</param>
        public override void AbrirComprovanteCreditoDebito(IEcfComprovanteCreditoDebito comprovanteCreditoDebito)
        {
            // This description is truncated without removing accents, unlike the payment
            // description for non-fiscal receipts.
            var meioPagamento = comprovanteCreditoDebito.EspeciePagamento.Descricao.CopiarTexto(15);
            // The receipt number is zero-padded to six digits, so 345 becomes "000345".
            var numeroCupom = comprovanteCreditoDebito.Documento.ToString().PadLeft(6, '0');
            var valor = comprovanteCreditoDebito.EspeciePagamento.Valor.FormatarCampoValor(2, 14, true);
            var retorno = SwedaDeclaracoes.ECF_AbreComprovanteNaoFiscalVinculado(meioPagamento, valor, numeroCupom);
            
            TratarRetornoDoComando(retorno);
        }

        /// <summary>
        /// Fecha o comprovante de crédito ou débito.
        /// </summary>
        public override void FecharComprovanteCreditoDebito()
        {
            var retorno = SwedaDeclaracoes.ECF_FechaComprovanteNaoFiscalVinculado();
            TratarRetornoDoComando(retorno);
        }

        /// <summary>
        /// permite a impressão de linhas de texto não fiscal durante um CDC, sendo cada linha com até 48 digitos.
        /// </summary>
        /// <param name="linhas">Mensagem a ser impressa (limitada a 48 caracteres)</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void ImprimirComprovanteCreditoDebito(IList<string> linhas)
        {
            // Each line is sent as its own command. A failed line stops the remaining lines from
            // printing and leaves the voucher open.
            foreach (var linha in linhas)
            {
                var retorno = SwedaDeclaracoes.ECF_UsaComprovanteNaoFiscalVinculado(linha);
                TratarRetornoDoComando(retorno);
            }
        }
    }
}
