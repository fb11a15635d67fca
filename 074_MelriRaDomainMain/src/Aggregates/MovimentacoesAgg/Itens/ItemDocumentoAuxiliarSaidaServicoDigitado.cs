/*
 * Defines two service item models built from many constructor arguments that are mostly handed to
 * their base classes. ItemDocumentoAuxiliarSaidaServicoDigitado adds a technician, price table,
 * special condition, department reference and discount limit, and works out the largest discount
 * allowed from TotalBruto. ItemDocumentoAuxiliarServico holds the object, animal, municipal codes
 * and ISS of a service line, and gets Tributacao and Aliquota from the CstIss of that ISS.
 * Properties have protected setters, so outside code sets values only through the constructors.
 */
#region Import directives

using System;
using System.Collections.Generic;
using MongoDB.Bson;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.CondicoesEspeciais;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.ProdutosServicosHistorico;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.OperacoesFiscal;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.NsCMNsBS;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TabelasPreco;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesMunicipal;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Saidas;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Validation;
using MelriRa.Domain.Main.Resources;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.PessoasHistorico;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesReformaTributaria.Percentuais.Interfaces;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Segmentacoes;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.CsSTISS;

#endregion

namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens
{
    public class ItemDocumentoAuxiliarSaidaServicoDigitado : ItemDocumentoAuxiliarServicoDigitado, IItemDocumentoAuxiliarOrdemServico, IItemSaidaServico, IItemDocumentoAuxiliarSaida, IItemSaidaDepartamento
    {
        /// <summary>
        /// Backing field for Tecnico; the setter keeps TecnicoReferencia in step with it.
        /// </summary>
        private PessoaHistorico _tecnico;

        #region Construtores

        /// <summary>
        /// Leaves every property at its default; the Tecnico setter does not run here, so nothing
        /// assigns TecnicoReferencia.
        /// </summary>
        public ItemDocumentoAuxiliarSaidaServicoDigitado()
        {
        }

        public ItemDocumentoAuxiliarSaidaServicoDigitado(decimal quantidade, decimal precoUnitario, decimal descontoDigitado, decimal descontoProporcional, decimal outrasDespesasDigitado, decimal outrasDespesasProporcional, DateTime dataHora, string observacao, int codigoIbgeMunicipioOcorrencia, int codigoIbgeMunicipioIncidencia, ProdutoServicoHistorico produtoServico, ObjectId produtoServicoEmpresaReferencia, NCMNBS ncmNbs, IISS iss, decimal frete, decimal seguro, decimal total, decimal totalBruto, PessoaHistorico tecnico, TabelaPreco tabelaPreco, ObjetoMovimentacao objeto, AnimalMovimentacao animal, bool cancelado, string observacaoDigitada, OperacaoFiscal operacaoFiscal, IEnumerable<AuxiliaresAgg.Autorizacoes.Autorizacao> autorizacoes, CadastrosAgg.TributacoesFederal.PISCOFINS.IPISCOFINS pis, CadastrosAgg.TributacoesFederal.PISCOFINS.IPISCOFINS cofins, ICondicaoEspecial condicaoEspecial, decimal limiteDesconto, string numeroPedidoCompra, string numeroItemPedidoCompra, string codigoTributacaoMunicipio,
            PessoaHistorico empresa,
            PessoaHistorico destinatario, ObjectId departamentoReferencia, string descritivoConcatenado, IPercentualReformaTributaria percentualReformaTributaria, Segmentacao segmentacao)
            : base(quantidade, precoUnitario, descontoDigitado, descontoProporcional, outrasDespesasDigitado, outrasDespesasProporcional, dataHora, observacao, codigoIbgeMunicipioOcorrencia, codigoIbgeMunicipioIncidencia, produtoServico, produtoServicoEmpresaReferencia, ncmNbs, iss, frete, seguro, total, totalBruto, objeto, animal, cancelado, operacaoFiscal, observacaoDigitada, autorizacoes, pis, cofins, numeroPedidoCompra, numeroItemPedidoCompra, codigoTributacaoMunicipio, empresa, destinatario, descritivoConcatenado, percentualReformaTributaria, segmentacao)
        {
            // Tecnico is optional, but when given it must be a FisicaHistorico; any other
            // PessoaHistorico subtype fails this assertion before any property of this class is
            // set.
            AssertionConcern.AssertArgumentTrue(
                    (HelperObject.IsNull(tecnico) || tecnico is FisicaHistorico),
                        String.Format(Messages.exception_Invalido, "tecnico", GetType().Name)
                 );

            // Goes through the setter so TecnicoReferencia is filled at the same time as Tecnico.
            Tecnico = tecnico;
            TabelaPreco = tabelaPreco;
            CondicaoEspecial = condicaoEspecial;
            LimiteDesconto = limiteDesconto;
            DepartamentoReferencia = departamentoReferencia;
            DescritivoConcatenado = descritivoConcatenado; 
        }

        #endregion

        #region Propriedades
        
        public virtual PessoaHistorico Tecnico
        {
            get
            {
                return _tecnico;
            }
            protected set
            {
                _tecnico = value;
                // A null technician stores ObjectId.Empty; otherwise its PessoaReferencia is
                // copied, so the reference always matches the current Tecnico.
                TecnicoReferencia = HelperObject.IsNull(_tecnico) ? ObjectId.Empty : _tecnico.PessoaReferencia;
            }
        }

        public virtual TabelaPreco TabelaPreco
        {
            get;
            protected set;
        }

        public virtual ICondicaoEspecial CondicaoEspecial
        {
            get;
            protected set;
        }

        /// <summary>
        /// Percentage of TotalBruto used by ValorLimiteDesconto; zero means no percentage limit was
        /// set.
        /// </summary>
        public virtual decimal LimiteDesconto
        {
            get;
            protected set;
        }

        public virtual ObjectId DepartamentoReferencia
        {
            get;
            protected set;
        }

        /// <summary>
        /// Largest discount allowed on the item, derived from TotalBruto and LimiteDesconto.
        /// </summary>
        public override decimal ValorLimiteDesconto
        {
            get
            {
                // With no limit the discount may reach all but one cent: TotalBruto 200 gives
                // 199.99. When TotalBruto is 0 the result is -0.01.
                if (LimiteDesconto == decimal.Zero)
                    return TotalBruto - 0.01M;
                else
                {
                    // Treated as a percentage and not rounded: TotalBruto 200 with LimiteDesconto
                    // 15 gives 30, and 10.01 with 10 gives 1.001.
                    return (TotalBruto * LimiteDesconto) / 100;
                }
            }
        }
        
        
        #endregion
    }
    
    /// <summary>
    /// Service item that keeps its ISS taxation and answers Tributacao and Aliquota through it.
    /// </summary>
    public class ItemDocumentoAuxiliarServico : ItemDocumentoAuxiliar, IItemDocumentoAuxiliarServico
    {
        /// <summary>
        /// Read only through the ISS getter, which binds it to this item first.
        /// </summary>
        private IISS _iss;

        #region Construtores

        public ItemDocumentoAuxiliarServico()
        {
        }

        /// <summary>
        /// Construtor que inicializa os campos
        /// </summary>
        /// <param name="operacaoFiscal">Obrigatório: Operação fiscal da emissão</param>
        public ItemDocumentoAuxiliarServico(decimal quantidade, int decimaisQuantidade, decimal precoUnitario, int decimaisPrecoUnitario, decimal descontoDigitado, decimal descontoProporcional,
            decimal outrasDespesasDigitado, decimal outrasDespesasProporcional, decimal frete, decimal seguro, DateTime dataHora, string observacao, int codigoIbgeMunicipioOcorrencia, int codigoIbgeMunicipioIncidencia, ProdutoServicoHistorico produtoServico,
            ObjectId produtoServicoEmpresaReferencia, NCMNBS ncmNbs, PessoaHistorico empresa, PessoaHistorico destinatario, ObjetoMovimentacao objeto, AnimalMovimentacao animal,
            bool cancelado, string observacaoDigitada, IEnumerable<AuxiliaresAgg.Autorizacoes.Autorizacao> autorizacoes, CadastrosAgg.TributacoesFederal.PISCOFINS.IPISCOFINS pis,
            CadastrosAgg.TributacoesFederal.PISCOFINS.IPISCOFINS cofins, TabelaPreco tabelaPreco, OperacaoFiscal operacaoFiscal, IISS iss, string numeroPedidoCompra,
            string numeroItemPedidoCompra, string codigoTributacaoMunicipio,
            string descritivoConcatenado, IPercentualReformaTributaria percentualReformaTributaria, Segmentacao segmentacao)

            : base(quantidade, decimaisQuantidade, precoUnitario, decimaisPrecoUnitario, descontoDigitado, descontoProporcional, outrasDespesasDigitado, outrasDespesasProporcional,
            frete, seguro, dataHora, observacao, produtoServico, produtoServicoEmpresaReferencia, ncmNbs, empresa, destinatario, cancelado, observacaoDigitada, autorizacoes, pis,
            cofins, numeroPedidoCompra, numeroItemPedidoCompra, percentualReformaTributaria, segmentacao)
        {
            // OperacaoFiscal is required, and this check runs only after the base constructor has
            // already run. The iss argument is not checked, yet the ISS getter, Tributacao and
            // Aliquota all need it to be set.
            AssertionConcern.AssertArgumentNotNull(operacaoFiscal, String.Format(Messages.exception_NaoPodeSerNulo, "OperacaoFiscal", GetType().Name));

            Objeto = objeto;
            Animal = animal;
            // Writes the field directly. The ISS setter does the same, so the item is not bound to
            // the ISS here but on each later read.
            _iss = iss;
            OperacaoFiscal = operacaoFiscal;
            TabelaPreco = tabelaPreco;
            // Municipal IBGE codes are kept as given, with no range or zero check.
            CodigoIbgeMunicipioOcorrencia = codigoIbgeMunicipioOcorrencia;
            CodigoIbgeMunicipioIncidencia = codigoIbgeMunicipioIncidencia;
            CodigoTributacaoMunicipio = codigoTributacaoMunicipio;
            DescritivoConcatenado = descritivoConcatenado;
        }

        #endregion

        #region Propriedades

        public virtual ObjetoMovimentacao Objeto
        {
            get;
            protected set;
        }

        public virtual AnimalMovimentacao Animal
        {
            get;
            protected set;
        }

        /// <summary>
        /// Neither constructor in this class assigns it, so it stays null unless a subclass sets
        /// it.
        /// </summary>
        public virtual long? SetorReferencia
        {
            get;
            protected set;
        }

        public virtual TabelaPreco TabelaPreco
        {
            get;
            protected set;
        }

        public virtual int CodigoIbgeMunicipioOcorrencia
        {
            get;
            protected set;
        }

        public virtual int CodigoIbgeMunicipioIncidencia
        {
            get;
            protected set;
        }

        public virtual IISS ISS
        {
            get
            {
                // Calls SetarItem(this) before handing out the ISS on every read, so callers
                // always get an ISS that has just been given this item. Reading ISS is therefore
                // not free of side effects.
                _iss.SetarItem(this);
                return _iss;
            }
            protected set
            {
                _iss = value;
            }
        }

        public virtual string CodigoTributacaoMunicipio
        {
            get;
            protected set;
        }

        public virtual string DescritivoConcatenado
        {
            get;
            protected set;
        }

        #endregion

        #region Implementação interface IItemServico

        public override Tributacao Tributacao
        {
            get
            {
                // Reads through the ISS property, so SetarItem runs before CstIss is used.
                return ISS.CstIss.Tipo;
            }
        }

        public override decimal Aliquota
        {
            get
            {
                // When HelperObject.To returns null for the CstIss, the aliquota is 0; otherwise
                // it is the Percentual of the ISSNormal. For example, a CstIss that converts to an
                // ISSNormal with Percentual 5 gives 5.
                var normal = HelperObject.To<ISSNormal>(ISS.CstIss);
                return normal == null ? default(decimal) : normal.Percentual;
            }
        }

        #endregion
    }
}
