/*
 * Represents a typed-in service line on an outgoing fiscal document, built on
 * ItemDocumentoFiscalSaidaDigitado, and adds ISS taxation, municipal codes, an optional technician
 * and a sales department. The tax type and rate come from the ISS CST, and the commission is built
 * from the technician and the product's commission percentage. The ISS, PIS and COFINS objects and
 * the inherited Total feed two deduction totals. For purchase movements they also feed the net
 * total, which is recomputed after proportional discounts or other expenses are applied.
 * TotalDeducoes and the net-total recalculation read the same abatement flags in opposite ways, so
 * changes to one should be mirrored in the other.
 */
using System;
using System.Collections.Generic;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesMunicipal;
using MelriRa.Infrastructure.Crosscutting.Validation;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.ProdutosServicosHistorico;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesFederal;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesFederal.PISCOFINS;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesFederal.PISCOFINS.Saidas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesReformaTributaria.Percentuais.Interfaces;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.NsCMNsBS;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.PessoasHistorico;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TabelasPreco;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.OperacoesFiscal;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Autorizacoes;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.CondicoesEspeciais;
using MongoDB.Bson;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Segmentacoes;
using MelriRa.Domain.Main.Resources;

namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens
{
    /// <summary>
    /// Service item that can yield a commission entry (IItemComissao) and exposes the
    /// service-output members of IItemDocumentoFiscalServicoSaida.
    /// </summary>
    public class ItemDocumentoFiscalSaidaServicoDigitado : ItemDocumentoFiscalSaidaDigitado, IItemComissao, IItemDocumentoFiscalServicoSaida
    {
        #region Construtores

        /// <summary>
        /// Most arguments go to the base item. Technician, ISS, municipal codes, fiscal operation,
        /// special condition, discount limit and department are kept here. permiteDesconto defaults
        /// to true when omitted.
        /// </summary>
        public ItemDocumentoFiscalSaidaServicoDigitado(decimal quantidade,
                                                decimal precoUnitario,
                                                decimal descontoDigitado,
                                                decimal descontoProporcional,
                                                decimal outrasDespesasDigitado,
                                                decimal outrasDespesasProporcional,
                                                DateTime dataHora,
                                                string observacao,
                                                ProdutoServicoHistorico produtoServico,
                                                ObjectId produtoServicoEmpresaReferencia,
                                                NCMNBS ncmNbs,
                                                IPISCOFINS pis,
                                                IPISCOFINS cofins,
                                                decimal frete,
                                                decimal seguro,
                                                decimal total,
                                                decimal totalBruto,
                                                IISS iss,
                                                string observacaoDigitada,
                                                bool cancelado,
                                                PessoaHistorico tecnico,
                                                TabelaPreco tabelaPreco,
                                                int codigoIbgeMunicipioOcorrencia,
                                                int codigoIbgeMunicipioIncidencia,
                                                OperacaoFiscal operacaoFiscal,
                                                IEnumerable<Autorizacao> autorizacoes,
                                                ICondicaoEspecial condicaoEspecial,
                                                decimal limiteDesconto,
                                                string numeroPedidoCompra,
                                                string numeroItemPedidoCompra,
                                                string codigoTributacaoMunicipio,
                                                PessoaHistorico empresa,
                                                PessoaHistorico destinatario,
                                                ObjectId departamentoReferencia,
                                                string descritivoConcatenado,
                                                IPercentualReformaTributaria percentualReformaTributaria,
                                                bool vendaOrgaoGovernamental,
                                                decimal percentualReducaoAliquota,
                                                Segmentacao segmentacao,
                                                bool permiteDesconto = true)
            : base(quantidade, precoUnitario, descontoDigitado, descontoProporcional,
                   outrasDespesasDigitado,outrasDespesasProporcional,
                   dataHora, observacao, produtoServico, produtoServicoEmpresaReferencia,
                   ncmNbs, pis, cofins, frete, seguro,
                   total, totalBruto,
				   cancelado, tabelaPreco, observacaoDigitada, autorizacoes, numeroPedidoCompra, numeroItemPedidoCompra, empresa, destinatario,
                   percentualReformaTributaria, vendaOrgaoGovernamental, percentualReducaoAliquota, segmentacao)
        {
            // A technician is optional, but a non-null one must be a FisicaHistorico.
            // ObterComissaoItem relies on this cast; any other PessoaHistorico makes the assertion
            // fail with the "invalid" message for "tecnico".
            AssertionConcern.AssertArgumentTrue(HelperObject.IsNull(tecnico) || tecnico is FisicaHistorico, string.Format(Messages.exception_Invalido, "tecnico", GetType().Name));

            // Assigned through the property so that TecnicoReferencia is filled at the same time.
            Tecnico = tecnico;
            ISS = iss;
            OperacaoFiscal = operacaoFiscal;
            CodigoIbgeMunicipioOcorrencia = codigoIbgeMunicipioOcorrencia;
            CodigoIbgeMunicipioIncidencia = codigoIbgeMunicipioIncidencia;
            CondicaoEspecial = condicaoEspecial;
            LimiteDesconto = limiteDesconto;
            PermiteDesconto = permiteDesconto;
            CodigoTributacaoMunicipio = codigoTributacaoMunicipio;
            
            DepartamentoReferencia = departamentoReferencia;
            DescritivoConcatenado = descritivoConcatenado;
        }

        #endregion

        #region Propriedades

        /// <summary>
        /// Tributacao, TotalDeducoes, TotalDeducoesCalculado and the net-total recalculation
        /// dereference ISS without a null check, so an item used by them needs ISS set.
        /// </summary>
        public virtual IISS ISS { get; protected set; }

        public virtual string CodigoTributacaoMunicipio { get; protected set; }

        /// <summary>
        /// Null when the historical product is not a ServicoHistorico.
        /// </summary>
        public virtual ServicoHistorico Servico => ProdutoServico as ServicoHistorico;

        public virtual int CodigoIbgeMunicipioOcorrencia { get; protected set; }

        public virtual int CodigoIbgeMunicipioIncidencia { get; protected set; }

        /// <summary>
        /// The tax type is taken from the type of the ISS CST, not from the base item.
        /// </summary>
        public override Tributacao Tributacao => ISS.CstIss.Tipo;

        public override decimal Aliquota
        {
            get
            {
                // Only a normal ISS CST carries a rate; for any other CST the conversion yields
                // null and the rate is 0.
                ISSNormal issNormal = HelperObject.To<ISSNormal>(ISS.CstIss);

                if (issNormal == null)
                    return 0;

                return issNormal.Percentual;
            }
        }       

        /// <summary>
        /// Backing field so the setter can keep TecnicoReferencia in step with the technician.
        /// </summary>
        private PessoaHistorico _tecnico;

        /// <summary>
        /// Técnico poderia ser genérico, em todo documento de saída, para identificar o vendedor, já que comissão pode ser via técnico ou não
        /// </summary>
        public virtual PessoaHistorico Tecnico
        {
            get { return _tecnico; }
            protected set
            {
                _tecnico = value;
                // Clearing the technician resets the reference to ObjectId.Empty rather than
                // leaving a stale id.
                TecnicoReferencia = _tecnico?.PessoaReferencia ?? ObjectId.Empty;
            }
        }

        public virtual string DescritivoConcatenado { get; protected set; }

        /// <summary>
        /// Departamento onde ocorreu a venda
        /// </summary>
        public virtual ObjectId DepartamentoReferencia { get; protected set; }
        #endregion

        #region Métodos

        /// <summary>
        /// Declared with new, so a call made through a base-type reference runs the base version.
        /// Returns null when there is no physical technician, when the product's commission
        /// percentage is zero or negative, or when the computed base is exactly zero. Otherwise it
        /// builds an item with commission abatement off and the technician's own commission type.
        /// </summary>
        public virtual new FinanceirosAgg.Comissoes.ItemComissao ObterComissaoItem()
        {
            var colaborador = Tecnico as FisicaHistorico;

            if (HelperObject.IsNull(colaborador))
                return null;

            decimal percentualComissao = ProdutoServico.PercentualComissao;

            if (percentualComissao <= 0)
                return null;

            // The base is computed from the technician's Tecnico data, which decides how the
            // commission base is derived.
            decimal baseCalculo = ObterBaseCalculoComissao(colaborador.Tecnico);

            if (baseCalculo == 0)
                return null;

            return FinanceirosAgg.Comissoes.ItemComissao
                            .Criar()
                            .ComBaseCalculo(baseCalculo)
                            .ComPercentual(percentualComissao)
                            .ComColaborador(colaborador)
                            .ComTipoComissao(colaborador.Tecnico.Comissao)
                            .ComAbatimentoComissao(false)
                            .Build();
        }

        #endregion

        #region IItemDocumentoFiscalServicoSaida

        /// <summary>
        /// CondicaoEspecial and LimiteDesconto have no setter; they are fixed by the constructor.
        /// </summary>
        public virtual ICondicaoEspecial CondicaoEspecial { get; }

        public virtual decimal LimiteDesconto { get; }

        /// <summary>
        /// A non-zero LimiteDesconto is a percentage of TotalBruto: TotalBruto 200 with limit 15
        /// gives 30. With limit 0 the cap is TotalBruto minus one cent (200 gives 199.99), so a
        /// discount can never bring the item to zero.
        /// </summary>
        public override decimal ValorLimiteDesconto
        {
            get
            {
                if (LimiteDesconto != 0)
                {
                    return ((TotalBruto * LimiteDesconto) / 100);
                }

                return TotalBruto - 0.01m;
            }
        }

        public virtual bool PermiteDesconto { get; protected set; }

        #endregion

        #region IItemDocumentoFiscalSaida

        /// <summary>
        /// Este método permite saber qual o total de deduções para o item de NFS-e
        /// </summary>
        public virtual decimal TotalDeducoes
        {
            get
            {
                // PIS counts as a deduction only when it implements IAbaterValorPisCofins with the
                // abatement flag off, and its value is read through IPI.IValor. In every other
                // case it contributes 0; the net-total recalculation subtracts it in exactly those
                // cases.
                IAbaterValorPisCofins pisNormal = HelperObject.To<IAbaterValorPisCofins>(this.PIS);
                decimal totalPis = (pisNormal != null && !pisNormal.AbaterValorPisCofinsDoTotalLiquido) ? HelperObject.To<IPI.IValor>(this.PIS)?.Valor ?? 0 : 0;

                IAbaterValorPisCofins cofinsNormal = HelperObject.To<IAbaterValorPisCofins>(this.COFINS);
                decimal totalCofins = (cofinsNormal != null && !cofinsNormal.AbaterValorPisCofinsDoTotalLiquido) ? HelperObject.To<IPI.IValor>(this.COFINS)?.Valor ?? 0 : 0;

                // INSS always counts. CSLL and IRRF count only when they are not abated from the
                // net total. CPP counts only above 10: 10.00 adds nothing, 10.01 adds 10.01.
                decimal retorno = totalPis + totalCofins +
												this.ISS.ValorInss +
												((this.ISS.AbaterValorCsllDoTotalLiquido) ? 0 : this.ISS.ValorCsll) +
												((this.ISS.AbaterValorIrrfDoTotalLiquido) ? 0 : this.ISS.ValorIrrf) +
												((this.ISS.ValorCpp > 10) ? this.ISS.ValorCpp : 0);

                // The inherited Total is the amount compared against the ISS retention threshold.
                decimal valorISS = this.Total;

				// Retained ISS is added only when ISS is an IISSRetido and Total is strictly above
				// its threshold. If ISS is not retained, the lifted comparison with null is false
				// and 0 is added. Example: Total 1000, threshold 500, ValorIss 50 adds 50; Total
				// 500 adds 0.
				IISSRetido issRetido = HelperObject.To<IISSRetido>(this.ISS);
				return retorno +
				((valorISS > issRetido?.ValorIniciarRetencaoIss)
					?
					(HelperObject.To<IISSRetido>(this.ISS)?.ValorIss ?? 0) : (0));
            }
        }

		/// <summary>
		/// Este método permite saber qual o total de deduções para o item de NFe - para validação do cancelamento 
		/// </summary>
		public virtual decimal TotalDeducoesCalculado
		{
			get
			{
				// Unlike TotalDeducoes, PIS, COFINS, CSLL and IRRF are summed regardless of
				// abatement flags. Only the CPP rule above 10 and the retained-ISS threshold still
				// filter.
				decimal totalPis = HelperObject.To<IPI.IValor>(this.PIS)?.Valor ?? 0;
				decimal totalCofins = HelperObject.To<IPI.IValor>(this.COFINS)?.Valor ?? 0;

				decimal retorno = totalPis + totalCofins +
												this.ISS.ValorInss +
												this.ISS.ValorCsll +
												this.ISS.ValorIrrf +
												((this.ISS.ValorCpp <= 10) ? 0 : this.ISS.ValorCpp);

				decimal valorISS = this.Total;

				IISSRetido issRetido = HelperObject.To<IISSRetido>(this.ISS);
				return retorno +
				((valorISS > issRetido?.ValorIniciarRetencaoIss)
					?
					(HelperObject.To<IISSRetido>(this.ISS)?.ValorIss ?? 0) : (0));
			}
		}

		/// <summary>
		/// The base applies the discount first, so Total is already updated when the net total is
		/// recomputed below.
		/// </summary>
		public override void SetarDescontoProporcional(decimal desconto)
        {
            //Optando por usar o método base e recalcular o total do item apenas apos setar os descontos,
            //para caso seja necessário alterar o valor do desconto no total.
            base.SetarDescontoProporcional(desconto);
			          
            // Only purchase movements get the net total recomputed here; other types keep what the
            // base set.
            if (TipoMovimentacao != TipoMovimentacao.Compra)
                return;
			
			var totalPis = HelperObject.To<IAbaterValorPisCofins>(this.PIS);
			var totalCofins = HelperObject.To<IAbaterValorPisCofins>(this.COFINS);
			// PIS and COFINS are subtracted when they carry no abatement interface or their flag
			// is on, the complement of the cases counted in TotalDeducoes.
			var valorPis = (totalPis == null || totalPis.AbaterValorPisCofinsDoTotalLiquido) ? HelperObject.To<IPI.IValor>(this.PIS)?.Valor ?? 0 : 0;
			var valorCofins = (totalCofins == null || totalCofins.AbaterValorPisCofinsDoTotalLiquido) ? HelperObject.To<IPI.IValor>(this.COFINS)?.Valor ?? 0 : 0;

			// Example: Total 1000, PIS 6.50, COFINS 30, INSS 0, CSLL 10 abated, IRRF 15 not
			// abated, CPP 8 gives 1000 - 6.50 - 30 - 0 - 10 - 0 - 0 = 953.50.
			var valorTotal = this.Total - valorPis - valorCofins -
								this.ISS.ValorInss -
								((this.ISS.AbaterValorCsllDoTotalLiquido) ? this.ISS.ValorCsll : 0) -
								((this.ISS.AbaterValorIrrfDoTotalLiquido) ? this.ISS.ValorIrrf : 0) -
                                ((this.ISS.ValorCpp > 10) ? this.ISS.ValorCpp : 0);

            IISSRetido issRetido = HelperObject.To<IISSRetido>(this.ISS);
            // Same retention rule as the deduction totals. With a threshold of 500 and ValorIss
            // 50, the 953.50 above becomes a net of 903.50.
            var valorRetencaoISS = (this.Total > issRetido?.ValorIniciarRetencaoIss) ? HelperObject.To<IISSRetido>(this.ISS)?.ValorIss ?? 0 : 0;

			// TotalLiquido is overwritten, not adjusted, so repeated calls give the same result
			// for the same inputs.
			this.TotalLiquido = valorTotal - valorRetencaoISS;
        }

        /// <summary>
        /// The base applies the other expenses first; the net-total computation below repeats the
        /// discount version step for step and should change together with it.
        /// </summary>
        public override void SetarOutrasDespesasProporcional(decimal outrasDespesas)
        {
			//Optando por usar o método base e recalcular o total do item apenas apos setar as outras despesas,
			//para caso seja necessário alterar o valor no total.
            base.SetarOutrasDespesasProporcional(outrasDespesas);
            

            // As with discounts, only purchase movements recompute the net total.
            if (TipoMovimentacao != TipoMovimentacao.Compra)
				return;

			var totalPis = HelperObject.To<IAbaterValorPisCofins>(this.PIS);
			var totalCofins = HelperObject.To<IAbaterValorPisCofins>(this.COFINS);
			var valorPis = (totalPis == null || totalPis.AbaterValorPisCofinsDoTotalLiquido) ? HelperObject.To<IPI.IValor>(this.PIS)?.Valor ?? 0 : 0;
			var valorCofins = (totalCofins == null || totalCofins.AbaterValorPisCofinsDoTotalLiquido) ? HelperObject.To<IPI.IValor>(this.COFINS)?.Valor ?? 0 : 0;

			var valorTotal = this.Total - valorPis - valorCofins - 
								this.ISS.ValorInss -
								((this.ISS.AbaterValorCsllDoTotalLiquido) ? this.ISS.ValorCsll : 0) -
								((this.ISS.AbaterValorIrrfDoTotalLiquido) ? this.ISS.ValorIrrf : 0) -
								((this.ISS.ValorCpp > 10) ? this.ISS.ValorCpp : 0);

			IISSRetido issRetido = HelperObject.To<IISSRetido>(this.ISS);
			var valorRetencaoISS = (this.Total > issRetido?.ValorIniciarRetencaoIss) ? HelperObject.To<IISSRetido>(this.ISS)?.ValorIss ?? 0 : 0;

			// The net total is the abated taxes and any retained ISS taken from the updated Total.
			this.TotalLiquido = valorTotal - valorRetencaoISS;
        }              

        /// <summary>
        /// INSS is reported as retained only when ISS is an IISSRetido; for any other ISS this
        /// returns 0 even if ValorInss is non-zero.
        /// </summary>
        public virtual decimal InssRetido
        {
            get
            {
                if (!HelperObject.Is<IISSRetido>(this.ISS))
                    return 0;

                return ISS.ValorInss;
            }
        }

		/// <summary>
		/// Inicializa a instancia interna de <see cref = "ItemDocumentoFiscalSaidaServicoDigitado" />.
		/// </summary>
		public ItemDocumentoFiscalSaidaServicoDigitado()
		{
		}
		#endregion
	}
}
