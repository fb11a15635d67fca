/*
 * Adapts the shared ZpmBase printer flow to one printer model. A cash supply is matched against
 * the base's list of non-fiscal totalizers and issued as a complete non-fiscal receipt paid in
 * cash. An item sale lets the base run first, then builds the driver's parameter list and executes
 * one "VendaDeItem" command. Both memory-file methods throw EcfFuncaoNaoSuportadaException.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using MelriRa.Infrastructure.Crosscutting.Ecf.Exceptions;
using MelriRa.Infrastructure.Crosscutting.Ecf.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Infrastructure.Crosscutting.Ecf.Classes.Zpm
{
    public class ZpmDataregisQuick : ZpmBase
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override String GerarArquivoMemoriaFitaDetalheCoo(IEcfArquivoMemoria arquivoMemoriaFitaDetalhe)
        {
            throw new EcfFuncaoNaoSuportadaException();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override String GerarArquivoMemoriaFitaDetalheData(IEcfArquivoMemoria arquivoMemoriaFitaDetalhe)
        {
            throw new EcfFuncaoNaoSuportadaException();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void EmitirSuprimento(Decimal valor)
        {
            // The match lowercases only the stored description. The stored text, not the literal
            // "suprimento", is what gets registered. If nothing matches, a plain Exception is
            // thrown.
            var totalizadorNaoFiscal = this.TotalizadoresNaoFiscais.FirstOrDefault(t => t.Descricao.ToLower() == "suprimento");
            if (totalizadorNaoFiscal != null)
                this.RegistrarSangriaSuprimento(totalizadorNaoFiscal.Descricao, valor);
            else
                throw new Exception("Não existe totalizador não fiscal 'Suprimento'");
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void RegistrarSangriaSuprimento(String totNaoFiscal, Decimal valorSangriaSuprimento)
        {
            // The receipt is opened, given one item and paid with exactly the item value, then
            // closed with no promotional lines. As a result nothing is left due when it ends.
            this.AbrirComprovanteNaoFiscal();
            this.RegistrarItemComprovanteNaoFiscal(new EcfRegistrarItemComprovanteNaoFiscal { Descricao = totNaoFiscal, Valor = valorSangriaSuprimento});
            this.EfetuarPagamentoEmDinheiro(valorSangriaSuprimento);
            this.EncerrarComprovanteNaoFiscal(new List<IEcfMensagemPromocional>());
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void EfetuarPagamentoEmDinheiro(Decimal valor)
        {
            // First throws InvalidOperationException when no payment type is named "dinheiro". By
            // then the receipt is already open and holds its item.
            var especieDinheiro = this.EspeciesPagamento.First(e => e.Descricao.ToLower() == "dinheiro");
            this.EfetuarPagamentoComprovanteNaoFiscal(new EcfEspeciePagamento { Indice = especieDinheiro.Indice, Valor = valor });
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void TerminarComunicacao()
        {

        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void VenderItemCupomFiscal(IEcfProdutoServico produtoServico)
        {
            base.VenderItemCupomFiscal(produtoServico);
            // Every switch branch sets the flag: the listed Tributacao values give false and any
            // other value gives true. The flag is then sent as the "AliquotaICMS" parameter.
            Boolean arredondaQtdPreco = false;   

            var tipTributacao = produtoServico.TipoTributacao;

            switch (tipTributacao)
            {
                case Tributacao.NAo_Tributado:
                case Tributacao.Isento:
                case Tributacao.Diferido:
                case Tributacao.Porcentagem:
                case Tributacao.Imune:
                case Tributacao.N_IPossuiIncidH:
                case Tributacao.F_Subsituiçao:
                    arredondaQtdPreco = false;
                    break;
                default:
                    arredondaQtdPreco = true;
                    break;
            }

            var codAliquota = this.EncontrarAliquota(produtoServico.TipoTributacao, produtoServico.PercentualAliquota);

            // Clearing first keeps parameters left from an earlier command out of this sale.
            LimparParametrosDoEcf();

            AdicionarParametro("AliquotaICMS", arredondaQtdPreco);

            AdicionarParametro("CodAliquota", codAliquota.ToInt());

            // The department is always sent as 0.
            AdicionarParametro("CodDepartamento", 0);

            // Text fields go through LimparEspacos, then CopiarTexto with 48 for the code, 200 for
            // the name and 2 for the unit.
            AdicionarParametro("CodProduto", produtoServico.Codigo.LimparEspacos().CopiarTexto(48));

            AdicionarParametro("NomeProduto", produtoServico.Descricao.LimparEspacos().CopiarTexto(200));

            // Decimal places come from the base's CasasDecimaisPrecoUnitario and
            // CasasDecimaisQuantidade.
            AdicionarParametro("PrecoUnitario", produtoServico.PrecoUnitario, CasasDecimaisPrecoUnitario);

            AdicionarParametro("Quantidade", produtoServico.Quantidade, CasasDecimaisQuantidade);

            AdicionarParametro("Unidade", produtoServico.UnidadeMedida.LimparEspacos().CopiarTexto(2));

            ExecutarComandoNoEcf("VendaDeItem");
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public ZpmDataregisQuick()
        { }
    }
}
