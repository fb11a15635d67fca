/*
 * Extends the item with freight, insurance, fiscal indicators and a fiscal operation resolved from
 * a CFOP code. PIS and COFINS creation and assignment are abstract, so each concrete document item
 * supplies its own tax objects. SetarOperacaoFiscal looks up the operation for the given CFOP and
 * falls back to the related CFOP. It throws when neither exists. Until it is called with a nonzero
 * code, OperacaoFiscal stays the null-object default.
 */
using TalriBex.Framework.Models.Cadastros.OperacoesFiscais.Objects;
using TalriBex.Framework.Models.Enums.Movimentacoes;
using TalriBex.Framework.Models.Movimentacoes.Objects.Tributacoes.Federais.Interfaces;
using TalriBex.Framework.Services.Dados;
using System;
using System.Linq;

namespace TalriBex.Framework.Models.Movimentacoes.Objects.Itens
{
    public abstract class ItemDocumento : Item
    {
        public abstract void CriarPisPadrao();
        public abstract void CriarCofinsPadrao();
        public abstract void SetarPis(int codigoCst, decimal percentualBaseCalculo, decimal percentual, decimal valorUnidade, decimal percentualBaseCalculoSubstituicaoTributaria, decimal percentualSubstituicaoTributaria, decimal valorBaseCalculo, decimal valor, decimal valorBaseCalculoSt, decimal valorSt, int codigoNaturezaReceita = 0);
        public abstract void SetarCofins(int codigoCst, decimal percentualBaseCalculo, decimal percentual, decimal valorUnidade, decimal percentualBaseCalculoSubstituicaoTributaria, decimal percentualSubstituicaoTributaria, decimal valorBaseCalculo, decimal valor, decimal valorBaseCalculoSt, decimal valorSt, int codigoNaturezaReceita = 0);

        protected ItemDocumento(decimal quantidade, int decimaisQuantidade, decimal precoUnitario, int decimaisPrecoUnitario, decimal descontoDigitado, decimal descontoProporcional, decimal outrasDespesasDigitado, decimal outrasDespesasProporcional, decimal frete, decimal seguro, decimal totalLiquido, decimal totalBruto, DateTime dataHora, string observacao, int idProdutoServico, string ncmNbs, bool cancelado, string observacaoDigitada, TipoIndicadorEscalaRelevante indicadorEscalaRelevante, string cnpjFabricante, string codigoBeneficioFiscal) : base(quantidade, decimaisQuantidade, precoUnitario, decimaisPrecoUnitario, descontoDigitado, descontoProporcional, outrasDespesasDigitado, outrasDespesasProporcional, totalLiquido, totalBruto, dataHora, observacao, idProdutoServico, ncmNbs, cancelado, observacaoDigitada)
        {
            // Frete and Seguro are rounded to two decimals. Neither enters TotalLiquidoCalculado
            // in Item.
            Frete = Math.Round(frete, 2);
            Seguro = Math.Round(seguro, 2);

            IndicadorEscalaRelevante = indicadorEscalaRelevante;
            CnpjFabricante = cnpjFabricante;
            CodigoBeneficioFiscal = codigoBeneficioFiscal;
        }

        public void SetarOperacaoFiscal(int cfop)
        {
            // Zero means no CFOP, so the OperacaoFiscalNull default is kept.
            if (cfop == 0)
            {
                return;
            }

            var operacaoFiscal = InformacaoPadrao.OperacoesFiscais[cfop].SingleOrDefault();
            // Both lookups run before either is checked, so the related-code query happens even
            // when the direct code matches.
            var operacaoFiscalCompoeTransacao = InformacaoPadrao.OperacoesFiscais[OperacaoFiscal.ObterCfopRelacao(cfop)].SingleOrDefault();

            // A direct CFOP match wins over the related one.
            if (operacaoFiscal != null)
            {
                OperacaoFiscal = new OperacaoFiscal(operacaoFiscal.Id.ToString(), operacaoFiscal.Cfop.Codigo, operacaoFiscal.CompoeTotalNota);

                return;
            }

            if (operacaoFiscalCompoeTransacao != null)
            {
                OperacaoFiscal = new OperacaoFiscal(operacaoFiscalCompoeTransacao.Id.ToString(), operacaoFiscalCompoeTransacao.Cfop.Codigo, operacaoFiscalCompoeTransacao.CompoeTotalNota);

                return;
            }

            // The exception is reached only when both lookups return null.
            throw new Exception($"Operação Fiscal para a Cfop {cfop} inexistente!");
        }

        public decimal Frete { get; }
        public decimal Seguro { get; }
        public OperacaoFiscal OperacaoFiscal { get; protected set; } = new OperacaoFiscalNull();
        /// <summary>
        /// Pis and Cofins start as null, and only derived types can assign them through the
        /// protected setters.
        /// </summary>
        public IPisCofinsItem Pis { get; protected set; }
        public IPisCofinsItem Cofins { get; protected set; }
        public TipoIndicadorEscalaRelevante IndicadorEscalaRelevante { get; }
        public string CnpjFabricante { get; }
        public string CodigoBeneficioFiscal { get; }
    }
}
