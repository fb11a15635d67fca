/*
 * Models one service line of an incoming fiscal document, where the municipal service tax (ISS)
 * object drives the line's tax classification, rate and withheld totals. The ISS getter links the
 * stored ISS object back to this item before each use. Tributacao, Aliquota, TotalDeducoes and
 * InssRetido all read through that getter. The full constructor passes the shared item data to the
 * base class, requires a fiscal operation, then stores the ISS and municipal codes. The
 * parameterless constructor sets nothing, so these members need _iss assigned before they are
 * read.
 */
using System;
using System.Collections.Generic;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Autorizacoes;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.NsCMNsBS;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.OperacoesFiscal;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesFederal.IPI;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesFederal.PISCOFINS;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesMunicipal;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesReformaTributaria.Percentuais.Interfaces;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Segmentacoes;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.PessoasHistorico;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.ProdutosServicosHistorico;
using MelriRa.Domain.Main.Resources;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Validation;
using MongoDB.Bson;

namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens
{
    /// <summary>
    /// Adds ISS-specific members to the base incoming item and fulfils IItemDocumentoFiscalServico;
    /// the product/service history is exposed as a service only when it really is a
    /// ServicoHistorico, otherwise Servico is null.
    /// </summary>
    public class ItemDocumentoFiscalEntradaServico : ItemDocumentoFiscalEntrada, IItemDocumentoFiscalServico
    {
        #region Properties

        /// <summary>
        /// The classification comes from the Tipo of the ISS CST, read through the ISS getter, so
        /// _iss must already be set.
        /// </summary>
        public override Tributacao Tributacao => this.ISS.CstIss.Tipo;

        public override decimal Aliquota
        {
            get
            {
                // When the CST does not convert to ISSNormal (the conversion yields null), the
                // rate is reported as 0; for example, an ISSNormal CST with Percentual 5 gives 5,
                // and any other CST gives 0.
                var issNormal = this.ISS.CstIss.To<ISSNormal>();
                if (issNormal == null) return 0;
                return issNormal.Percentual;
            }
        }

        /// <inheritdoc />
        public virtual IISS ISS
        {
            get
            {
                // Each read re-links the ISS object to this item through SetarItem, so an ISS
                // stored by the constructor or the setter refers to the current item before its
                // values are used.
                _iss.SetarItem(this);
                return _iss;
            }
            protected set
            {
                // Stores the object without linking it; linking is left to the getter.
                _iss = value;
            }
        }

        /// <inheritdoc />
        public virtual string CodigoTributacaoMunicipio
        {
            get => _codigoTributacaoMunicipio;
            protected set => _codigoTributacaoMunicipio = value;
        }

        /// <inheritdoc />
        public virtual string DescritivoConcatenado
        {
            get => _descritivoConcatenado;
            protected set => _descritivoConcatenado = value;
        }

        /// <inheritdoc />
        public virtual ServicoHistorico Servico => this.ProdutoServico as ServicoHistorico;

        /// <inheritdoc />
        public virtual int CodigoIbgeMunicipioOcorrencia
        {
            get => _codigoIbgeMunicipioOcorrencia;
            protected set => _codigoIbgeMunicipioOcorrencia = value;
        }

        /// <inheritdoc />
        public virtual int CodigoIbgeMunicipioIncidencia
        {
            get => _codigoIbgeMunicipioIncidencia;
            protected set => _codigoIbgeMunicipioIncidencia = value;
        }

        /// <summary>
        /// CPP enters TotalDeducoes only when it is strictly above this limit: 10.00 adds nothing,
        /// 10.01 is added in full. TotalDeducoes also adds PIS and COFINS only when they expose
        /// IValor, and always adds INSS, CSLL and IRRF. ISS is added only when the ISS is
        /// IISSRetido and Total exceeds ValorIniciarRetencaoIss. For a non-retained ISS, that
        /// comparison is made against null and is false, so it adds 0. Example: Total 1000,
        /// threshold 500, ValorIss 50 adds 50. TotalDeducoesCalculado returns the same sum, and
        /// InssRetido gives INSS only for a retained ISS.
        /// </summary>
        private const decimal LIMITE_PARA_RETENCAO_DE_CONTRIBUICOES = 10m;

        /// <inheritdoc />
        public virtual decimal TotalDeducoes => (this.PIS.To<IValor>()?.Valor    ?? decimal.Zero)
                                                + (this.COFINS.To<IValor>()?.Valor ?? decimal.Zero)
                                                + this.ISS.ValorInss
                                                + this.ISS.ValorCsll
                                                + this.ISS.ValorIrrf
                                                + (this.ISS.ValorCpp > LIMITE_PARA_RETENCAO_DE_CONTRIBUICOES ? this.ISS.ValorCpp : decimal.Zero)
                                                + (this.Total > this.ISS.To<IISSRetido>()?.ValorIniciarRetencaoIss ? this.ISS.To<IISSRetido>()?.ValorIss ?? decimal.Zero : decimal.Zero);


        /// <inheritdoc />
        public virtual decimal TotalDeducoesCalculado => TotalDeducoes;


        /// <inheritdoc />
        public virtual decimal InssRetido => this.ISS.Is<IISSRetido>() ? this.ISS.ValorInss : decimal.Zero;

        #endregion


        #region Construtores

        /// <inheritdoc />
        public ItemDocumentoFiscalEntradaServico(decimal                                                    quantidade,
                                                 int                                                        decimaisQuantidade,
                                                 decimal                                                    precoUnitario,
                                                 int                                                        decimaisPrecoUnitario,
                                                 decimal                                                    descontoDigitado,
                                                 decimal                                                    descontoProporcional,
                                                 decimal                                                    outrasDespesasDigitado,
                                                 decimal                                                    outrasDespesasProporcional,
                                                 decimal                                                    frete,
                                                 decimal                                                    seguro,
                                                 DateTime                                                   dataHora,
                                                 string                                                     observacao,
                                                 ProdutoServicoHistorico                                    produtoServico,
                                                 ObjectId                                                   produtoServicoEmpresaReferencia,
                                                 NCMNBS                                                     ncmNbs,
                                                 PessoaHistorico                                            empresa,
                                                 PessoaHistorico                                            destinatario,
                                                 bool                                                       cancelado,
                                                 string                                                     observacaoDigitada,
                                                 IPISCOFINS                                                 pis,
                                                 IPISCOFINS                                                 cofins,
                                                 IEnumerable<Autorizacao>                                   autorizacoes,
                                                 IISS                                                       iss,
                                                 int                                                        codigoIbgeMunicipioOcorrencia,
                                                 int                                                        codigoIbgeMunicipioIncidencia,
                                                 OperacaoFiscal                                             operacaoFiscal,
                                                 string                                                     numeroPedidoCompra,
                                                 string                                                     numeroItemPedidoCompra,
                                                 string                                                     codigoTributacaoMunicipio,
                                                 string                                                     descritivoConcatenado,
                                                 IPercentualReformaTributaria                               percentualReformaTributaria,
                                                 Segmentacao                                                segmentacao)
            : base(quantidade,
                   decimaisQuantidade,
                   precoUnitario,
                   decimaisPrecoUnitario,
                   descontoDigitado,
                   descontoProporcional,
                   outrasDespesasDigitado,
                   outrasDespesasProporcional,
                   frete,
                   seguro,
                   dataHora,
                   observacao,
                   produtoServico,
                   produtoServicoEmpresaReferencia,
                   ncmNbs,
                   empresa,
                   destinatario,
                   cancelado,
                   observacaoDigitada,
                   pis,
                   cofins,
                   autorizacoes,
                   numeroPedidoCompra,
                   numeroItemPedidoCompra,
                   percentualReformaTributaria,
                   segmentacao)
        {
            // The fiscal operation is the only argument this constructor checks, and the check
            // runs after the base constructor has finished. The message names the missing property
            // and the concrete type.
            AssertionConcern.AssertArgumentNotNull(operacaoFiscal, string.Format(Messages.exception_NaoPodeSerNulo, "OperacaoFiscal", GetType().Name));

            // Written to the field directly rather than through the protected setter, and stored
            // as given; linking to this item happens on the first ISS read.
            this._iss                            = iss;
            // OperacaoFiscal is a member of the base type; it is assigned only after the check
            // above has passed.
            this.OperacaoFiscal                  = operacaoFiscal;
            // IBGE municipality codes are kept as plain ints, with no range check, for the place
            // where the service occurred and where the tax falls due.
            this.CodigoIbgeMunicipioOcorrencia   = codigoIbgeMunicipioOcorrencia;
            this.CodigoIbgeMunicipioIncidencia   = codigoIbgeMunicipioIncidencia;
            // The municipal taxation code and the concatenated description are stored as given, so
            // null or empty strings pass through unchanged.
            this.CodigoTributacaoMunicipio       = codigoTributacaoMunicipio;
            this.DescritivoConcatenado           = descritivoConcatenado;
        }

        /// <summary>
        /// Leaves every field at its default value (_iss null, IBGE codes 0, strings null). Any
        /// member that reads ISS needs _iss assigned through the protected setter first.
        /// </summary>
        public ItemDocumentoFiscalEntradaServico()
        {
        }

        #endregion


        #region Fields

        /// <summary>
        /// Shared state behind ISS, Tributacao, Aliquota, TotalDeducoes and InssRetido; read only
        /// through the ISS getter, which links it to this item.
        /// </summary>
        private IISS _iss;
        private string _codigoTributacaoMunicipio;
        private string _descritivoConcatenado;
        /// <summary>
        /// Both codes default to 0 until a constructor or a derived setter assigns them.
        /// </summary>
        private int _codigoIbgeMunicipioOcorrencia;
        private int _codigoIbgeMunicipioIncidencia;

        #endregion
    }
}
