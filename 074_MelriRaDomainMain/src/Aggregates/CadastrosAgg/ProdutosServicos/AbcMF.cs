/*
 * Turns one flat medication record, held as string and decimal columns, into a
 * ProdutoServicoEmpresa built through chained fluent factories. Most values are computed
 * properties that are recalculated on every read. Brand, NCM, unit of measure and the tax and
 * company references are supplied later through the Setar methods. Obter combines the raw columns,
 * the computed properties and the supplied values in a single call, so every Setar call must come
 * before it.
 */
using System.Collections.Generic;
using System.Linq;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Estoques;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Precos;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Marcas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.UnidadesMedida;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.NsCMNsBS;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Produtos;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Model.ClassesTerapeuticas;
using MelriRa.Infrastructure.Crosscutting.Model.IndicadoresArredondamentoTruncamento;
using MelriRa.Infrastructure.Crosscutting.Model.IndicadoresProducaoPropriaTerceiro;
using MelriRa.Infrastructure.Crosscutting.Model.TiposMedicamento;
using MelriRa.Infrastructure.Crosscutting.Model.TiposUsoProlongado;
using MelriRa.Infrastructure.Crosscutting.Model.UnidadesMedidaMedicamento;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos
{
    public class AbcMF
    {
        /// <summary>
        /// Brand list supplied by SetarMarcas and searched by Marca. It stays null until
        /// SetarMarcas is called.
        /// </summary>
        private IEnumerable<Marca> _marcas;

        public virtual string MED_ABC { get; set; }
        public virtual string MED_CTR { get; set; }
        public virtual string MED_LAB { get; set; }
        public virtual string LAB_NOM { get; set; }
        public virtual string MED_DES { get; set; }
        public virtual string MED_APR { get; set; }
        public virtual decimal MED_PLA1 { get; set; }
        public virtual decimal MED_PCO1 { get; set; }
        public virtual decimal MED_FRA1 { get; set; }
        public virtual decimal MED_PLA0 { get; set; }
        public virtual decimal MED_PCO0 { get; set; }
        public virtual decimal MED_FRA0 { get; set; }
        public virtual int MED_UNI { get; set; }
        public virtual decimal MED_IPI { get; set; }
        public virtual System.DateTime MED_DTVIG { get; set; }
        public virtual string EXP_13 { get; set; }
        public virtual string MED_VARPRE { get; set; }
        public virtual string MED_BARRA { get; set; }
        public virtual string MED_REGIMS { get; set; }
        public virtual string MED_REF { get; set; }
        public virtual string MED_TIPMED { get; set; }
        public virtual string MED_NEGPOS { get; set; }
        public virtual string MED_NCM { get; set; }
        public virtual string MED_DCB { get; set; }
        public virtual string MED_CAS { get; set; }
        public virtual string MED_PRINCI { get; set; }
        public virtual string MED_ATC { get; set; }
        public virtual string MED_CLATER { get; set; }
        public virtual string MED_TARJA { get; set; }
        public virtual string MED_POR344 { get; set; }
        public virtual string MED_TISS { get; set; }
        public virtual string MED_CONF87 { get; set; }
        public virtual string MED_CAP { get; set; }
        /// <summary>
        /// Joins MED_DES and MED_APR with a separator. For example, "A" and "B" give "A - B".
        /// </summary>
        public virtual string Descricao { get { return string.Format("{0} - {1}", MED_DES, MED_APR); } }
        public virtual string PrincipioAtivo { get { return MED_PRINCI; } }
        /// <summary>
        /// Barcodes shorter than 8 characters come back as empty. For example, a 7-character value
        /// gives "", and so does the empty string that LimparCodigoBarras leaves behind.
        /// </summary>
        public virtual string CodigoBarras { get { return MED_BARRA.Length >= 8 ? MED_BARRA : string.Empty; } }
        public virtual string Laboratorio { get { return LAB_NOM; } }
        /// <summary>
        /// Returns the first brand whose DescricaoPesquisa exactly equals MarcaPesquisa, or null
        /// when none match. The search runs on every read over the list from SetarMarcas.
        /// </summary>
        public virtual Marca Marca { get { return _marcas.FirstOrDefault(a => a.DescricaoPesquisa.Equals(MarcaPesquisa)); } }
        /// <summary>
        /// Strips diacritics from LAB_NOM and lowercases it. A brand only matches in Marca if its
        /// DescricaoPesquisa is stored in this same normalized form.
        /// </summary>
        public virtual string MarcaPesquisa { get { return (LAB_NOM).RemoveDiacritics().ToLower(); } }
        /// <summary>
        /// MED_NCM passed through ApenasNumeros. SetarNCMNBS compares this value against
        /// NCMNBS.Codigo.
        /// </summary>
        public virtual string NCMPesquisa { get { return (MED_NCM).ApenasNumeros(); } }

        public virtual NCMNBS NCM { get; private set; }
        public virtual UnidadeMedida UnidadeMedida { get; private set; }
        /// <summary>
        /// Each read builds a new stock object of type ApenasInformativo. Nothing is kept between
        /// reads.
        /// </summary>
        public virtual Estoque Estoque { get { return FluentFactory<EstoqueFactory>.Init().SetarTipo(TipoEstoque.ApenasInformativo).Criar(); } }
        /// <summary>
        /// Caso alguma palavra da apresentação contenha "fr" considerará frasco, caso contrário caixa
        /// </summary>
        public virtual UnidadeMedidaMedicamento UnidadeMedidaMedicamento
        {
            get
            {
                // Split() with no arguments breaks on whitespace, and Contains is case-sensitive.
                // So "100 ml fr" gives Frasco, while "20 comp" or "100 ML FR" give Caixa.
                return !MED_APR.Split().Any(a => a.Contains("fr")) ? new Caixa() as UnidadeMedidaMedicamento : new Frasco();
            }
        }

        public virtual TipoMedicamento TipoMedicamento
        {
            get
            {
                // Exact, case-sensitive comparison. Only "GENERICO" and "SIMILAR" map to their own
                // types. Any other value, including null or lowercase text, becomes EticoOuMarca.
                string tipoMedicamento = MED_TIPMED;
                if (tipoMedicamento == "GENERICO")
                {
                    return new Generico();
                }
                if (tipoMedicamento == "SIMILAR")
                {
                    return new Similar();
                }
                return new EticoOuMarca();
            }
        }

        public virtual void SetarMarcas(IEnumerable<Marca> marcas)
        {
            _marcas = marcas;
        }

        public virtual void SetarNCMNBS(IEnumerable<NCMNBS> ncms, NCMNBS ncmnbs)
        {
            // Falls back to the supplied default ncmnbs when no entry's Codigo equals NCMPesquisa.
            // NCM is therefore only null if that default is null.
            NCM = ncms.FirstOrDefault(a => a.Codigo.Equals(NCMPesquisa)) ?? ncmnbs;
        }

        public virtual void SetarUnidadeMedida(UnidadeMedida unidadeMedida)
        {
            UnidadeMedida = unidadeMedida;
        }

        /// <summary>
        /// This and the other reference setters below only store values that Obter later copies
        /// into the resulting product.
        /// </summary>
        public virtual void SetarTributacaoEstadual(string tributacaoEstadualReferencia)
        {
            TributacaoEstadualReferencia = tributacaoEstadualReferencia;
        }

        public virtual void SetarEmpresaReferencia(string empresaReferencia)
        {
            EmpresaReferencia = empresaReferencia;
        }

        public virtual void SetarTributacaoFederal(string tributacaoFederalReferencia)
        {
            TributacaoFederalReferencia = tributacaoFederalReferencia;
        }
        public virtual void SetarTributacaoEmpresas(IDictionary<string, string> tributacaoEmpresas)
        {
            TributacaoEmpresas = tributacaoEmpresas;
        }
        public virtual IDictionary<string, string> TributacaoEmpresas { get; private set; }
        public virtual string TributacaoEstadualReferencia { get; private set; }
        public virtual string TributacaoFederalReferencia { get; private set; }
        public virtual string EmpresaReferencia { get; private set; }
        public virtual decimal PrecoVenda
        {
            get
            {
                // Prefers MED_PCO1, then MED_PLA1, and otherwise uses 0.01. For example, PCO1 0
                // and PLA1 12.50 give 12.50, while both at 0 or below give 0.01.
                return MED_PCO1 > 0 ? MED_PCO1 : MED_PLA1 > 0 ? MED_PLA1 : 0.01M;
            }
        }
        public virtual Preco Preco
        {
            get
            {
                // The sale price comes from PrecoVenda, but the cost comes straight from MED_PLA1.
                // So when both columns are zero, the cost is 0 while the sale price is 0.01. A new
                // Preco is built on each read.
                return FluentFactory<PrecoFactory>.Init()
                    .SetarPrecoVenda(FluentFactory<PrecoBaseFactory>.Init().SetarValor(PrecoVenda).Criar<Venda>())
                    .SetarPrecoCusto(FluentFactory<PrecoBaseFactory>.Init().SetarValor(MED_PLA1).Criar<Custo>())
                    .Criar();
            }
        }
        public virtual string RegistroMinisterioSaude
        {
            get
            {
                // A null, empty or whitespace-only value is replaced by the fixed text "NÃO
                // INFORMADO".
                return string.IsNullOrWhiteSpace(MED_REGIMS) ? "NÃO INFORMADO" : MED_REGIMS;
            }
        }

        public virtual void LimparCodigoBarras()
        {
            MED_BARRA = string.Empty;
        }

        /// <summary>
        /// Reads Marca, NCM, UnidadeMedida and the tax references at call time, so SetarMarcas and
        /// the other setters must run first. The product is always active and sellable, with a
        /// fixed therapeutic class, prolonged-use value, truncation indicator, third-party
        /// indicator and item type 0. MED_FRA1 feeds both unit-price fields. Because of the "as"
        /// cast, the method returns null if the factory result is not a ProdutoEmpresa.
        /// </summary>
        public virtual ProdutoServicoEmpresa Obter()
        {
            return FluentFactory<ProdutoServicoEmpresaFactory>.Init()
                .SetarProdutoServico(FluentFactory<ProdutoServicoFactory>.Init()
                    .SetarAtivo(true)
                    .SetarRegistroMinisterioSaude(RegistroMinisterioSaude)
                    .SetarCodigoAbcFarma(MED_ABC)
                    .SetarPrecoUnitarioApresentacao(MED_FRA1)
                    .SetarTipoMedicamento(TipoMedicamento.Codigo)
                    .SetarClasseTerapeutica(new NaoInformado().Codigo)
                    .SetarUsoProlongado(new Nulo().Codigo)
                    .SetarLaboratorio(Laboratorio)
                    .SetarPrincipioAtivo(PrincipioAtivo)
                    .SetarCodigoBarras(CodigoBarras)
                    .SetarMarca(Marca)
                    .SetarDescricao(Descricao)
                    .SetarCaracteristica(MED_CLATER)
                    .SetarIndicadorArredondamentoTruncamento(new Truncamento())
                    .SetarIndicadorProducaoPropriaTerceiro(new Terceiro())
                    .SetarTipoItem(0)
                    .SetarUnidadeMedida(UnidadeMedida)
                    .SetarUnidadeMedidaMedicamento(UnidadeMedidaMedicamento.Codigo)
                    .SetarTipoProdutoServico(TipoProdutoServico.ProdutoMedicamento)
                    .SetarPrecoUnitarioApresentacaoReferenciaBolsaFamilia(MED_FRA1)
                    .Criar())
                .SetarTributacaoEstadualReferencia(TributacaoEstadualReferencia)
                .SetarEstoque(Estoque)
                .SetarEmpresaReferencia(EmpresaReferencia)
                .SetarNcmNbs(NCM)
                .SetarPreco(Preco)
                .SetarTributacaoFederalReferencia(TributacaoFederalReferencia)
                .SetarVendavel(true)
                .Criar() as ProdutoEmpresa;
        }
    }
}
