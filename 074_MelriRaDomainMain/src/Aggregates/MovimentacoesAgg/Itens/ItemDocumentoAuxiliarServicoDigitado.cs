/*
 * Abstract base for a typed service line item that adds ISS tax data, two IBGE municipality codes
 * and service details to the typed document item base. It derives the item's taxation type and
 * rate from its ISS object. The full constructor hands the shared monetary, product and tax values
 * to the base and keeps only the service-specific ones here. Tributacao and Aliquota read the
 * stored ISS on every call, so ISS has to be assigned before either is read.
 */
using System;
using System.Collections.Generic;
using MongoDB.Bson;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Autorizacoes;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.NsCMNsBS;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.OperacoesFiscal;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Segmentacoes;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesFederal.PISCOFINS;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesMunicipal;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesReformaTributaria.Percentuais.Interfaces;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.PessoasHistorico;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.ProdutosServicosHistorico;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Saidas;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Validation.Validations;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.CsSTISS;
using MelriRa.Infrastructure.Crosscutting.Validation.Extension;

namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens
{
    public abstract class ItemDocumentoAuxiliarServicoDigitado : ItemDocumentoAuxiliarDigitado, IItemDocumentoAuxiliarServico
    {
        #region Construtores

        /// <summary>
        /// The base constructor runs first with quantity, prices, discounts, freight, insurance,
        /// totals, PIS/COFINS, the tax-reform percentage and segmentation. This body then stores
        /// the fields the base does not take.
        /// </summary>
        protected ItemDocumentoAuxiliarServicoDigitado(decimal quantidade, decimal precoUnitario, decimal descontoDigitado, decimal descontoProporcional, decimal outrasDespesasDigitado, decimal outrasDespesasProporcional, DateTime dataHora, string observacao, int codigoIbgeMunicipioOcorrencia, int codigoIbgeMunicipioIncidencia, ProdutoServicoHistorico produtoServico, ObjectId produtoServicoEmpresaReferencia, NCMNBS ncmNbs, IISS iss, decimal frete, decimal seguro, decimal total, decimal totalBruto, ObjetoMovimentacao objeto, AnimalMovimentacao animal, bool cancelado, OperacaoFiscal operacaoFiscal, string observacaoDigitada, IEnumerable<Autorizacao> autorizacoes, IPISCOFINS pis, IPISCOFINS cofins, string numeroPedidoCompra, string numeroItemPedidoCompra, string codigoTributacaoMunicipio, PessoaHistorico empresa, PessoaHistorico destinatario, string descritivoConcatenado, IPercentualReformaTributaria percentualReformaTributaria, Segmentacao segmentacao)
            : base(quantidade, precoUnitario, descontoDigitado, descontoProporcional, outrasDespesasDigitado, outrasDespesasProporcional, dataHora, observacao, produtoServico, produtoServicoEmpresaReferencia, ncmNbs, frete, seguro, total, totalBruto, cancelado, observacaoDigitada, autorizacoes, pis, cofins, numeroPedidoCompra, numeroItemPedidoCompra, empresa, destinatario, percentualReformaTributaria, segmentacao)
        {
            Objeto = objeto;
            Animal = animal;
            ISS = iss;
            // OperacaoFiscal is assigned directly because the base constructor does not receive
            // it.
            OperacaoFiscal = operacaoFiscal;
            CodigoIbgeMunicipioOcorrencia = codigoIbgeMunicipioOcorrencia;
            CodigoIbgeMunicipioIncidencia = codigoIbgeMunicipioIncidencia;
            CodigoTributacaoMunicipio = codigoTributacaoMunicipio;
            DescritivoConcatenado = descritivoConcatenado;
        }

        /// <summary>
        /// Leaves every property at its default, so ISS is null and Tributacao or Aliquota throw a
        /// NullReferenceException if read before ISS is set.
        /// </summary>
        public ItemDocumentoAuxiliarServicoDigitado()
        {
        }

        #endregion

        #region Propriedades
        /// <summary>
        /// The taxation type comes only from the ISS situation code, not from any other field of
        /// the item.
        /// </summary>
        public override Tributacao Tributacao
        {
            get
            {
                return ISS.CstIss.Tipo;
            }
        }

        public override decimal Aliquota
        {
            get
            {
                // Only a situation that converts to ISSNormal carries a percentage; for example,
                // one with Percentual 5 gives Aliquota 5, while any conversion that yields null
                // gives 0.
                var cstISSNormal = ISS.CstIss.To<ISSNormal>();
                if (cstISSNormal == null)
                    return decimal.Zero;

                return cstISSNormal.Percentual;
            }
        }

        /// <summary>
        /// Objeto and Animal have public setters, unlike the other service fields, so they can be
        /// replaced after construction.
        /// </summary>
        public virtual ObjetoMovimentacao Objeto { get; set; }

        public virtual AnimalMovimentacao Animal { get; set; }

        /// <summary>
        /// Both IBGE codes are stored as given, without checks, and can only be set by the
        /// constructor or a subclass.
        /// </summary>
        public virtual int CodigoIbgeMunicipioOcorrencia { get; protected set; }

        public virtual int CodigoIbgeMunicipioIncidencia { get; protected set; }

        public virtual IISS ISS { get; protected set; }

        public virtual string CodigoTributacaoMunicipio { get; protected set; }

        public virtual string DescritivoConcatenado { get; protected set; }
        #endregion
    }
}
