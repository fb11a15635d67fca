/*
 * Models a product or service as the point of sale holds it while selling: description, price,
 * taxes, commission history and printers. One constructor copies these from an ItemDto; the other
 * copies them from a company catalogue record found by a search. Setters adjust quantity, price,
 * fiscal operation and commission afterwards. CriarItemDocumentoFiscal turns the instance into a
 * fiscal-document item through the panel reached by Seletor. The base Vender throws, so selling is
 * left to the derived types registered for the MongoDB serializer.
 */
using MelriRa.Application.Core.Projections.CadastrosProjection;
using MelriRa.Application.Core.Projections.CadastrosProjection.TributacoesFederal.PsISCOFINS;
using MelriRa.Application.Core.Projections.MovimentacoesProjection.ProdutosServicosHistorico;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Impressoras;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.OperacoesFiscal;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.CondicoesEspeciais;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Precos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Produtos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Servicos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Setores;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesFederal.PISCOFINS;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.PessoasHistorico;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.ProdutosServicosHistorico;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.UnidadesMedida;
using MelriRa.Domain.Main.Services.CadastrosSer.NsCMNsBS;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using MongoDB.Bson;
using MongoDB.Bson.Serialization.Attributes;
using Otus.Modulo.PontoDeVendas.ViewModels;
using Otus.Modulo.PontoDeVendas.ViewModels.Paineis;
using Otus.Modulo.PontoDeVendas.ViewModels.Vendas;
using System;

namespace Otus.Modulo.PontoDeVendas.Aggregates
{
    /// <summary>
    /// Lets the MongoDB BSON serializer map stored discriminators back to these derived types when
    /// reading a ProdutoServicoLocal.
    /// </summary>
    [BsonKnownTypes(typeof(ProdutoLocal), typeof(ServicoLocal), typeof(MedicamentoFarmaciaPopularLocal), typeof(MedicamentoPbmLocal), typeof(ProdutoServicoCatalogoLocal))]
    public class ProdutoServicoLocal
    {
        /// <summary>
        /// Catalogue record the instance came from. The weight, medicine and characteristic
        /// properties read it live with null checks, so they return 0 or empty when it is null.
        /// </summary>
        protected internal ProdutoServicoEmpresa ProdutoServicoEmpresa;
        /// <summary>
        /// Gives access to the panels. Only the search-context constructor sets it, and
        /// CriarItemDocumentoFiscal needs it.
        /// </summary>
        protected Seletor<IPainel> Seletor;
        protected string InformacaoPesquisa;

        protected ProdutoServicoLocal() { }

        /// <summary>
        /// Rebuilds the item from an ItemDto, taking almost every value from the DTO rather than
        /// from the catalogue record. Pesavel is forced false, and Quantidade and Preco come
        /// straight from the DTO. ProdutoServicoEmpresaReferencia must be a valid ObjectId string
        /// or ObjectId.Parse throws. Seletor stays null on this path.
        /// </summary>
        protected ProdutoServicoLocal(ItemDto itemDto, ProdutoServicoEmpresa produtoServicoEmpresa)
        {
            // A record that is exactly a ServicoEmpresa gets the NBS from ObterNbsCodigoZero
            // instead of its own NcmNbs. Any other record uses its own, which NcmNbsLocal needs to
            // be non-null.
            NcmNbsLocal ncmNbsLocal = produtoServicoEmpresa.IsExactlyObject<ServicoEmpresa>()
                ? NcmNbsLocal.Criar().ComNcmNbs(new NCMNBSService().ObterNbsCodigoZero())
                : NcmNbsLocal.Criar().ComNcmNbs(produtoServicoEmpresa.NcmNbs);

            ProdutoServicoEmpresa = produtoServicoEmpresa;
            Descricao = itemDto.ProdutoServico.Descricao.RemoverCaracteresNaoImprimiveis();
            Marca = itemDto.ProdutoServico.Produto?.Marca?.Descricao.RemoverCaracteresNaoImprimiveis();
            CodigoInterno = itemDto.ProdutoServico.CodigoInterno;
            Barras = itemDto.ProdutoServico.Produto?.CodigoBarras;
            Unidade = itemDto.ProdutoServico.UnidadeMedida.Sigla;
            LimiteDesconto = itemDto.LimiteDesconto;
            IndicadorArredondamentoTruncamento = itemDto.ProdutoServico.IndicadorArredondamentoTruncamento.Indicador;
            IndicadorProducaoPropriaTerceiro = itemDto.ProdutoServico.IndicadorProducaoPropriaTerceiro.Indicador;
            Pesavel = false;
            Cest = itemDto.CodigoEspecificadorSubstituicaoTributaria;
            Ncm = ncmNbsLocal;
            Quantidade = itemDto.Quantidade;
            Preco = itemDto.PrecoUnitario;
            // Converts each DTO part (unit, sector, location) to its domain form and snapshots
            // them, with the commission percentage, into the history record.
            ProdutoServicoHistorico = ProdutoServicoHistoricoProjection.MorfarProdutoServicoHistorico(
                itemDto.ProdutoServico,
                UnidadeMedidaProjection.Morfar(itemDto.UnidadeMedida),
                SetorProjection.Morfar(itemDto.Setor),
                itemDto.PercentualComissao,
                LocalizacaoProjection.Morfar(itemDto.Localizacao),
                itemDto.VasilhameReferencia.ToStringEmptyWhenNull());

            ProdutoServicoEmpresaReferencia = ObjectId.Parse(itemDto.ProdutoServicoEmpresaReferencia);
            Pis = itemDto.Pis.MorfarCalculadoSistema();
            Cofins = itemDto.Cofins.MorfarCalculadoSistema();
            CodigoCartaoCombustivel = itemDto.ProdutoServico.Produto?.CodigoCartaoCombustivel.RemoverCaracteresNaoImprimiveis();
        }

        /// <summary>
        /// Builds the item from a search. The selector and search text are always stored, but with
        /// a null record the constructor stops there and every other property keeps its default of
        /// null, zero or false. Otherwise the prices come from the current sale price and cost, and
        /// PIS and COFINS come from the record's outgoing federal taxation. Barras, Cest and
        /// Quantidade are not set on this path.
        /// </summary>
        protected ProdutoServicoLocal(Seletor<IPainel> seletor, string informacao, ProdutoServicoEmpresa produtoServicoEmpresa, Impressora impressora = null)
        {
            Seletor = seletor;
            InformacaoPesquisa = informacao;

            if (produtoServicoEmpresa == null)
                return;

            NcmNbsLocal ncmNbsLocal = produtoServicoEmpresa.IsExactlyObject<ServicoEmpresa>()
                ? NcmNbsLocal.Criar().ComNcmNbs(new NCMNBSService().ObterNbsCodigoZero())
                : NcmNbsLocal.Criar().ComNcmNbs(produtoServicoEmpresa.NcmNbs);

            ProdutoServicoEmpresa = produtoServicoEmpresa;
            CodigoInterno = produtoServicoEmpresa.ProdutoServico.CodigoInterno;
            Descricao = produtoServicoEmpresa.ProdutoServico.Descricao.RemoverCaracteresNaoImprimiveis();
            // The null-conditional chain leaves Marca null whenever any step yields null, such as
            // a record with no product form or no brand.
            Marca = produtoServicoEmpresa.To<ProdutoEmpresa>()?.Produto?.Marca?.Descricao.RemoverCaracteresNaoImprimiveis();
            Unidade = produtoServicoEmpresa.ProdutoServico.UnidadeMedida.Sigla;
            LimiteDesconto = produtoServicoEmpresa.LimiteDesconto;
            IndicadorArredondamentoTruncamento = produtoServicoEmpresa.ProdutoServico.IndicadorArredondamentoTruncamento.Indicador;
            IndicadorProducaoPropriaTerceiro = produtoServicoEmpresa.ProdutoServico.IndicadorProducaoPropriaTerceiro.Indicador;
            Preco = produtoServicoEmpresa.Preco.PrecoVendaVigente;
            PrecoCusto = produtoServicoEmpresa.Preco.Custo.Valor;
            Ncm = ncmNbsLocal;
            ProdutoServicoHistorico = produtoServicoEmpresa.ProdutoServico.MorfarProdutoServicoHistorico(
                produtoServicoEmpresa.PercentualComissao,
                produtoServicoEmpresa.ProdutoServico.To<Produto>()?.Marca,
                produtoServicoEmpresa.ProdutoServico.UnidadeMedida,
                produtoServicoEmpresa.ProdutoServico.To<Servico>()?.Setor,
                produtoServicoEmpresa.To<ProdutoEmpresa>()?.Localizacao,
                produtoServicoEmpresa.To<ProdutoEmpresa>()?.VasilhameReferencia);

            ProdutoServicoEmpresaReferencia = produtoServicoEmpresa.Id;
            Pis = produtoServicoEmpresa.TributacaoFederal.TributacaoPisCofins.PISSaida;
            Cofins = produtoServicoEmpresa.TributacaoFederal.TributacaoPisCofins.COFINSSaida;
            CondicaoEspecial = produtoServicoEmpresa.CondicaoEspecial;
            // Records whether the price is promotional at the moment of construction; it is not
            // recalculated later.
            IsPrecoVendaPromocional = produtoServicoEmpresa.Preco.IsPrecoVendaPromocional();
            // Impressora is the printer passed by the caller, kept apart from ImpressoraProduto,
            // the one configured on the record.
            Impressora = impressora;
            ImpressoraProduto = produtoServicoEmpresa.Impressora;
            CodigoCartaoCombustivel = produtoServicoEmpresa.ProdutoServico.To<DerivadoPetroleo>()?.CodigoCartaoCombustivel.RemoverCaracteresNaoImprimiveis();
        }

        public string Descricao { get; protected set; }

        /// <summary>
        /// Adds the brand in parentheses when there is one: Descricao "Arroz" with Marca "Tio"
        /// gives "Arroz (Tio)", and without a brand just "Arroz".
        /// </summary>
        public string DescricaoEMarca
        {
            get
            {
                if (!HelperString.IsNullOrEmpty(Marca))
                    return string.Format("{0} ({1})", Descricao, Marca);
                else
                    return string.Format("{0}", Descricao);
            }
        }

        public string Marca { get; protected set; }

        public string DescricaoMenuRapido { get; protected set; }

        public string CodigoInterno { get; protected set; }

        public string Barras { get; protected set; }

        /// <summary>
        /// Builds the search tooltip. A non-empty brand adds a new "Marca:" line, and a non-empty
        /// Caracteristica adds its own line before it. A null Barras prints as empty after
        /// "Barras:".
        /// </summary>
        public string ToolTipBuscaAberta
        {
            get
            {
                var marca = HelperString.IsNullOrEmpty(Marca) ? string.Empty : string.Format("\nMarca: {0}", Marca);

                if (!HelperString.IsNullOrEmpty(Caracteristica))
                    return string.Format("Código: {0} Barras: {1} Descrição: {2} \nCaracterística: {3} {4}", CodigoInterno, Barras, Descricao, Caracteristica, marca);

                return string.Format("Código: {0} Barras: {1} Descrição: {2} {3}", CodigoInterno, Barras, Descricao, marca);
            }
        }

        public string Unidade { get; protected set; }

        public decimal LimiteDesconto { get; protected set; }

        public string IndicadorArredondamentoTruncamento { get; protected set; }

        public string IndicadorProducaoPropriaTerceiro { get; protected set; }

        public bool Pesavel { get; protected set; }

        public string Cest { get; protected set; }

        public string CodigoBeneficioFiscalUf { get; protected set; }

        public string CodigoBeneficioFiscalCreditoPresumido { get; protected set; }

        public decimal PercentualCreditoPresumido { get; protected set; }

        public NcmNbsLocal Ncm { get; protected set; }

        public decimal Quantidade { get; protected set; }

        public decimal QuantidadeSaldo { get; protected set; }

        /// <summary>
        /// Overwrites the quantity without validation; zero or negative values are stored as given.
        /// </summary>
        public void SetarQuantidade(decimal quantidade)
        {
            Quantidade = quantidade;
        }

        public decimal Preco { get; protected set; }

        public decimal PrecoCusto { get; protected set; }

        public Tributacao Tributacao { get; protected set; }

        public decimal PercentualAliquota { get; protected set; }

        /// <summary>
        /// Shows the tax description alone when PercentualAliquota is zero or negative. With 18 it
        /// appends " - 18%", while a rate stored as 18.00 keeps its scale and shows "18.00%".
        /// </summary>
        public string TributacaoDescricao
        {
            get
            {
                if (PercentualAliquota <= 0)
                    return HelperEnum.RetornarDescricao(Tributacao);

                return string.Format("{0} - {1}%", HelperEnum.RetornarDescricao(Tributacao), PercentualAliquota);
            }
        }

        public ProdutoServicoHistorico ProdutoServicoHistorico { get; protected set; }

        public ObjectId ProdutoServicoEmpresaReferencia { get; protected set; }

        public OperacaoFiscal OperacaoFiscal { get; protected set; }

        public IPISCOFINS Pis { get; protected set; }

        public IPISCOFINS Cofins { get; protected set; }

        public ICondicaoEspecial CondicaoEspecial { get; protected set; }

        public bool IsPrecoVendaPromocional { get; protected set; }

        public Impressora ImpressoraProduto { get; protected set; }

        public Impressora Impressora { get; protected set; }

        /// <summary>
        /// Weight and the medicine fields are read live rather than stored. They return 0 or an
        /// empty string when the record or its product or medicine form is missing.
        /// </summary>
        public decimal PesoBruto { get { return ProdutoServicoEmpresa?.ProdutoServico?.To<Produto>()?.PesoBruto ?? 0; } }

        public decimal PesoLiquido { get { return ProdutoServicoEmpresa?.ProdutoServico?.To<Produto>()?.PesoLiquido ?? 0; } }

        public string PrincipioAtivo { get { return ProdutoServicoEmpresa?.ProdutoServico?.To<Medicamento>()?.PrincipioAtivo ?? string.Empty; } }

        public string Laboratorio { get { return ProdutoServicoEmpresa?.ProdutoServico?.To<Medicamento>()?.Laboratorio ?? string.Empty; } }

        public string TipoMedicamento { get { return ProdutoServicoEmpresa?.ProdutoServico?.To<Medicamento>()?.TipoMedicamento?.Descricao ?? string.Empty; } }

        public string Caracteristica { get { return ProdutoServicoEmpresa?.ProdutoServico?.Caracteristica ?? string.Empty; } }

        public string CodigoCartaoCombustivel { get; protected set; }

        public void SetarOperacaoFiscal(OperacaoFiscal operacaoFiscal)
        {
            OperacaoFiscal = operacaoFiscal;
        }

        /// <summary>
        /// The base type cannot sell, so calling this on a plain ProdutoServicoLocal throws
        /// NotSupportedException; derived types override it.
        /// </summary>
        public virtual void Vender(decimal quantidade, bool capturouPeso = false)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Creates the document item from this instance, then attaches the seller and the sales
        /// department. The discount-limit permission is passed as a lambda, so the panel is asked
        /// each time the item checks it, not once here. Seletor must be set, which only the
        /// search-context constructor does.
        /// </summary>
        protected virtual ItemDocumentoFiscal CriarItemDocumentoFiscal()
        {
            var item = FluentFactory<ItemDocumentoFiscalFactory>.Init()
                .ComProdutoServicoLocal(this)
                .Criar()
                .ComVendedor(Seletor.Get<PainelDocumentoFiscal>().Vendedor)
                .ComPermitirVenderAcimaDoLimiteDeDesconto(() => { return Seletor.Get<PainelDocumentoFiscal>().PermitirVenderAcimaDoLimiteDeDesconto(); })
                .ComDepartamentoReferencia(Infraestrutura.Models.DadosSistema.ObterDepartamentoVenda().DepartamentoVendaReferencia);

            return item;
        }

        public override string ToString()
        {
            return this.Descricao;
        }

        /// <summary>
        /// Takes the commission percentage from a physical-person history that has a seller role. A
        /// null seller, another person type or missing seller data passes 0, and the other two
        /// arguments are always 0.
        /// </summary>
        public void VerificarPercentualComissao(VendedorLocal vendedor)
        {
            var percentualComissao = vendedor?.PessoaHistorico.To<FisicaHistorico>()?.Vendedor?.PercentualComissao ?? decimal.Zero;
            ProdutoServicoHistorico.VerificarPercentualComissao(percentualComissao, decimal.Zero, decimal.Zero);
        }

        /// <summary>
        /// An item percentage above zero wins over the table's. Item 2 with table 5 sets 2, item 0
        /// with table 5 sets 5, and both zero leave the history untouched. The table is read only
        /// when the item percentage is not positive, so a null table is tolerated only when the
        /// item percentage is positive.
        /// </summary>
        public void ProcessarComissaoTabelaPreco(TabelaPrecoLocal tabelaPrecoLocal, decimal percentualComissaoItem)
        {
            if ((percentualComissaoItem > decimal.Zero) || (tabelaPrecoLocal.PercentualComissao > decimal.Zero))
            {
                if (percentualComissaoItem > decimal.Zero)
                {
                    ProdutoServicoHistorico.SetarPercentualComissaoTabelaPreco(percentualComissaoItem);
                    return;
                }
                else
                {
                    if (tabelaPrecoLocal.PercentualComissao > decimal.Zero)
                        ProdutoServicoHistorico.SetarPercentualComissaoTabelaPreco(tabelaPrecoLocal.PercentualComissao);
                }
            }
        }

        /// <summary>
        /// Returns the same instance, so the price and the quick-menu description can be set in one
        /// chain.
        /// </summary>
        public ProdutoServicoLocal SetarPrecoUnitario(decimal precoUnitario)
        {
            Preco = precoUnitario;
            return this;
        }

        public ProdutoServicoLocal SetarDescricaoMenuRapido(string descricaoMenuRapido)
        {
            DescricaoMenuRapido = descricaoMenuRapido;
            return this;
        }
    }
}
