/*
 * Represents one service line on an outgoing auxiliary document, adding a technician, a department
 * reference, a special condition and a percentage discount limit to the inherited service item.
 * The full constructor hands pricing, tax and party data to the base class, then checks and stores
 * the extra fields. The discount ceiling is derived from the limit and the item's authorizations.
 * The net total starts from Total plus freight and insurance and subtracts PIS, COFINS and
 * ISS-related withholdings. A commission item is built for a natural-person technician over the
 * gross, plain or net total, as the technician's record selects.
 */
namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens
{
    using CadastrosAgg.Departamentos;
    using CadastrosAgg.NsCMNsBS;
    using CadastrosAgg.OperacoesFiscal;
    using CadastrosAgg.ProdutosServicos;
    using CadastrosAgg.ProdutosServicos.CondicoesEspeciais;
    using CadastrosAgg.TabelasPreco;
    using CadastrosAgg.TributacoesFederal.IPI;
    using CadastrosAgg.TributacoesFederal.PISCOFINS;
    using CadastrosAgg.TributacoesFederal.PISCOFINS.Saidas;
    using CadastrosAgg.TributacoesMunicipal;
    using FinanceirosAgg.Comissoes;
    using Infrastructure.Crosscutting.Helper;
    using Infrastructure.Crosscutting.Enum;
    using MongoDB.Bson;
    using PessoasHistorico;
    using ProdutosServicosHistorico;
    using Saidas;
    using AuxiliaresAgg.Autorizacoes;
    using Resources;
    using Infrastructure.Crosscutting.Resources;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Infrastructure.Crosscutting.Validation;
    using System.Runtime.CompilerServices;
    using Infrastructure.Crosscutting.Right;
    using Direito = Infrastructure.Crosscutting.Right.Direitos;
    using CadastrosAgg.TributacoesReformaTributaria.Percentuais.Interfaces;


    public class ItemDocumentoAuxiliarSaidaServico : ItemDocumentoAuxiliarServico, IItemDocumentoAuxiliarOrdemServico, IItemSaidaServico, IItemSaidaDepartamento, IItemComissao
    {
        #region Construtores

        [MethodImpl(MethodImplOptions.NoInlining)]
        public ItemDocumentoAuxiliarSaidaServico(decimal quantidade, int decimaisQuantidade, decimal precoUnitario, int decimaisPrecoUnitario,
            decimal descontoProporcional, decimal descontoDigitado, decimal outrasDespesasDigitado, decimal outrasDespesasProporcional, decimal frete, decimal seguro,
            DateTime dataHora, string observacao, int codigoIbgeMunicipioOcorrencia, int codigoIbgeMunicipioIncidencia,
            ProdutoServicoHistorico produtoServico, ObjectId produtoServicoEmpresaReferencia, NCMNBS ncmNbs, PessoaHistorico empresa, PessoaHistorico destinatario,
            PessoaHistorico tecnico, TabelaPreco tabelaPreco, ObjetoMovimentacao objeto, AnimalMovimentacao animal, bool cancelado, string observacaoDigitada, IEnumerable<Autorizacao> autorizacoes, IPISCOFINS pis, IPISCOFINS cofins,
            OperacaoFiscal operacaoFiscal, IISS iss, ICondicaoEspecial condicaoEspecial, decimal limiteDesconto, string numeroPedidoCompra,
            string numeroItemPedidoCompra, string codigoTributacaoMunicipio, ObjectId departamentoReferencia, string descritivoConcatenado, IPercentualReformaTributaria percentualReformaTributaria, CadastrosAgg.Segmentacoes.Segmentacao segmentacao)
            : base(quantidade, decimaisQuantidade, precoUnitario, decimaisPrecoUnitario, descontoDigitado, descontoProporcional,
                outrasDespesasDigitado, outrasDespesasProporcional, frete, seguro, dataHora, observacao, codigoIbgeMunicipioOcorrencia, codigoIbgeMunicipioIncidencia,
                produtoServico, produtoServicoEmpresaReferencia, ncmNbs, empresa, destinatario, objeto, animal, cancelado, observacaoDigitada, autorizacoes, pis, cofins,
                tabelaPreco, operacaoFiscal, iss, numeroPedidoCompra, numeroItemPedidoCompra, codigoTributacaoMunicipio, descritivoConcatenado, percentualReformaTributaria, segmentacao)
        {
            // Both checks run after the base constructor has already received these arguments, so
            // a null fiscal operation or a non-natural-person technician fails only once the base
            // has finished.
            AssertionConcern.AssertArgumentNotNull(operacaoFiscal, string.Format(Messages.exception_NaoPodeSerNulo, "OperacaoFiscal", GetType().Name));
            // A null technician is accepted; any non-null technician must be a FisicaHistorico,
            // which ObterComissaoItem relies on when it casts.
            AssertionConcern.AssertArgumentTrue(HelperObject.IsNull(tecnico) || tecnico is FisicaHistorico, string.Format(Messages.exception_Invalido, "tecnico", GetType().Name));
            OperacaoFiscal = operacaoFiscal;
            Tecnico = tecnico;
            CondicaoEspecial = condicaoEspecial;
            LimiteDesconto = limiteDesconto;
            DepartamentoReferencia = departamentoReferencia;
        }

        /// <summary>
        /// Nothing is assigned here, so every field keeps its default: Tecnico is null,
        /// DepartamentoReferencia is ObjectId.Empty and LimiteDesconto is 0.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ItemDocumentoAuxiliarSaidaServico()
        {
        }

        #endregion

        #region Propriedadess

        private PessoaHistorico tecnico;
        /// <summary>
        /// Propriedade técnico
        /// </summary>
        public virtual PessoaHistorico Tecnico
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return tecnico;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            protected set
            {
                tecnico = value;
                // TecnicoReferencia is kept in step with every assignment, becoming ObjectId.Empty
                // when the technician is cleared, so the two never disagree.
                TecnicoReferencia = HelperObject.IsNull(tecnico) ? ObjectId.Empty : tecnico.PessoaReferencia;
            }
        }

        private ObjectId departamentoReferencia;
        /// <summary>
        /// Propriedade departamentoReferencia
        /// </summary>
        public virtual ObjectId DepartamentoReferencia
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return departamentoReferencia;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            protected set
            {
                departamentoReferencia = value;
            }
        }

        private ICondicaoEspecial condicaoEspecial;
        /// <summary>
        /// Propriedade condicaoEspecial
        /// </summary>
        public virtual ICondicaoEspecial CondicaoEspecial
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return condicaoEspecial;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            protected set
            {
                condicaoEspecial = value;
            }
        }

        private decimal limiteDesconto;
        /// <summary>
        /// Propriedade limiteDesconto
        /// </summary>
        public virtual decimal LimiteDesconto
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return limiteDesconto;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            protected set
            {
                limiteDesconto = value;
            }
        }

        /// <summary>
        /// Propriedade ValorLimiteDesconto
        /// </summary>
        public override decimal ValorLimiteDesconto
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // Qualquer desconto poderá ser aplicado se o usuário em questão possuir autorização para vender acima do limite
                if (LimiteDesconto != 0 && !Autorizacoes.Any(x => x.Direito.Valor == Direito.bPermitirVenderAcimaDoLimiteDeDesconto))
                    return TotalBruto * LimiteDesconto / new decimal(100);

                // Without an effective limit, the ceiling is everything but one cent, so
                // TotalBruto 200 allows up to 199.99.
                return TotalBruto - 0.01m;
            }
        }

        /// <summary>
        /// Propriedade TotalLiquido
        /// </summary>
        public override decimal TotalLiquido
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                var result = (Total + Frete) + Seguro;

                // When the PIS object exposes the abatement flag and it is false, PIS is not
                // deducted; when the conversion gives null, the ?? true default makes it
                // deductible.
                var pISCOFINSSaida = HelperObject.To<IAbaterValorPisCofins>(PIS);

                var pis = !(pISCOFINSSaida?.AbaterValorPisCofinsDoTotalLiquido ?? true) ? 0 :
                    HelperObject.To<IValor>(PIS)?.Valor ?? 0;

                result -= pis;

                // COFINS follows the same flag and default as PIS.
                pISCOFINSSaida = HelperObject.To<IAbaterValorPisCofins>(COFINS);

                var cofins = !(pISCOFINSSaida?.AbaterValorPisCofinsDoTotalLiquido ?? true) ? 0 :
                    HelperObject.To<IValor>(COFINS)?.Valor ?? 0;

                result -= cofins;

                // The result is used without a null check, so ISS must convert to IISS for this
                // getter to complete.
                var iss = HelperObject.To<IISS>(ISS);

                // INSS is always deducted, while CSLL and IRRF are deducted only when their flags
                // ask for it.
                result -= iss.ValorInss;
                result -= iss.AbaterValorCsllDoTotalLiquido ? iss.ValorCsll : 0;
                result -= iss.AbaterValorIrrfDoTotalLiquido ? iss.ValorIrrf : 0;
                // CPP counts only above 10: a ValorCpp of 10 removes nothing, while 10.01 is
                // deducted in full.
                result -= iss.ValorCpp > 10 ? iss.ValorCpp : 0;

                var valorBruto = Total;
                var issRetido = HelperObject.To<IISSRetido>(ISS);
                // The threshold stays null when ISS is not a retained ISS.
                var valorIniciarRetencaoIss = HelperObject.IsNull(issRetido) ? (decimal?)null : issRetido.ValorIniciarRetencaoIss;

                // Comparing with a null threshold is false, so no ISS is withheld; otherwise the
                // gross Total must strictly exceed it, so Total 1000 against a threshold of 1000
                // withholds nothing.
                if (valorBruto > valorIniciarRetencaoIss)
                    result -= HelperObject.To<IISSRetido>(ISS)?.ValorIss ?? 0;

                return result;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected virtual decimal ObterBaseCalculoComissao(ColaboradorHistorico pessoaHistorico)
        {
            // The technician's configured basis selects which of the three totals the commission
            // percentage applies to; TotalLiquido brings in every withholding deducted above.
            switch (pessoaHistorico.BaseCalculoComissao)
            {
                case BaseCalculoComissao.TotalBruto:

                    return TotalBruto;
                case BaseCalculoComissao.Total:

                    return Total;
                case BaseCalculoComissao.TotalLiquido:

                    return TotalLiquido;
                default:
                    // A basis value outside the three cases throws instead of quietly returning
                    // zero.
                    throw new ArgumentOutOfRangeException(nameof(pessoaHistorico), pessoaHistorico.BaseCalculoComissao,
                        null);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual ItemComissao ObterComissaoItem()
        {
            // Only a natural-person technician earns commission here; a null technician also
            // yields null.
            var fisica = Tecnico as FisicaHistorico;

            if (fisica == null)
                return null;

            // The percentage comes from the product or service, not from the technician, and a
            // zero or negative value means no commission.
            var percentual = ProdutoServico.PercentualComissao;

            if (percentual <= 0)
                return null;

            var baseCalculo = ObterBaseCalculoComissao(fisica.Tecnico);

            // A zero basis returns null; a negative basis still produces an item.
            if (baseCalculo == 0)
                return null;

            // The item uses the technician's commission type and disables commission abatement;
            // the trailing cast yields null if Build returns something other than ItemComissao.
            return ItemComissao.Criar().ComBaseCalculo(baseCalculo).ComPercentual(percentual).ComColaborador(fisica)
                .ComTipoComissao(fisica.Tecnico.Comissao).ComAbatimentoComissao(false).Build()
                as ItemComissao;
        }
        #endregion
    }
}
