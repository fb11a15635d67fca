/*
 * A data holder for one invoice item that carries product codes, the NCM/NBS classification, the
 * unit and tax unit, quantity and price, tax situation codes, fuel percentages, batches, medicine
 * data and supplier entry relations. The full constructor copies each parameter into the property
 * of the same name, with no checks or conversions. The empty constructor leaves everything at its
 * default. Properties are virtual with protected setters, so outside code can read them but can
 * change them only through a subclass.
 */
using System.Collections.Generic;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.NsCMNsBS;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.RelacoesProdutoFornecedor;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.RelacoesDadosFornecedorEntrada;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.TiposItem;

namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.ImportacoesXmlNFe
{
    public class ItemNaoImportadoNFe
    {
        /// <summary>
        /// Many neighbouring parameters share a type (several strings, and cfop, cstPis, cstCofins
        /// and cstIpi as int), so a caller that passes them out of order still compiles. The
        /// parameter order also differs from the order in which the properties are declared.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public ItemNaoImportadoNFe(string codigo, string barras, string barrasTributavel, string descricao,
            NCMNBS ncm, string unidade, decimal valorUnitario, TipoItem tipoItem, string cest,
            ItemRelacaoProdutoServicoEmpresaFornecedor itemRelacaoProdutoServicoEmpresaFornecedor,
            string unidadeTributavel, int cfop, int? cstCsosn, decimal quantidade, int? codigoAnp, decimal? percentualGlp,
            decimal? percentualGlpNacional, decimal? percentualGlpImportado, decimal? percentualBioDiesel, IEnumerable<LoteItemNaoImportadoNFe> lotes,
            MedicamentoItemNaoImportadoNFe medicamento, IEnumerable<RelacaoDadosFornecedorEntrada> relacoesDadosFornecedorEntrada,
            int? origemMercadoria, int cstPis, int cstCofins, int cstIpi)
        {
            Codigo = codigo;
            Barras = barras;
            BarrasTributavel = barrasTributavel;
            Descricao = descricao;
            Ncm = ncm;
            Unidade = unidade;
            ValorUnitario = valorUnitario;
            TipoItem = tipoItem;
            Cest = cest;
            ItemRelacaoProdutoServicoEmpresaFornecedor = itemRelacaoProdutoServicoEmpresaFornecedor;
            UnidadeTributavel = unidadeTributavel;
            Cfop = cfop;
            CstCsosn = cstCsosn;
            Quantidade = quantidade;
            CodigoAnp = codigoAnp;
            PercentualGlp = percentualGlp;
            PercentualGlpNacional = percentualGlpNacional;
            PercentualGlpImportado = percentualGlpImportado;
            PercentualBioDiesel = percentualBioDiesel;
            // Lotes and RelacoesDadosFornecedorEntrada keep the caller's references rather than
            // copies, so later changes to those collections show through, and a lazy sequence is
            // evaluated again on each enumeration.
            Lotes = lotes;
            Medicamento = medicamento;
            RelacoesDadosFornecedorEntrada = relacoesDadosFornecedorEntrada;
            OrigemMercadoria = origemMercadoria;
            CstPis = cstPis;
            CstCofins = cstCofins;
            CstIpi = cstIpi;
        }

        /// <summary>
        /// Leaves strings, references and nullable values null and the plain numbers at 0. Lotes
        /// and RelacoesDadosFornecedorEntrada are then null rather than empty, so readers must
        /// check for null before enumerating them.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public ItemNaoImportadoNFe()
        {
        }

        #region Propriedades

        /// <summary>
        /// Stored exactly as passed; an empty or null code is kept as it is.
        /// </summary>
        public virtual string Codigo { get; protected set; }

        public virtual string Barras { get; protected set; }

        public virtual string BarrasTributavel { get; protected set; }

        public virtual string Descricao { get; protected set; }

        public virtual NCMNBS Ncm { get; protected set; }

        public virtual string Unidade { get; protected set; }
        
        public virtual int Cfop { get; protected set; }

        /// <summary>
        /// CstCsosn, CodigoAnp and OrigemMercadoria are nullable, so "not given" differs from 0.
        /// CstPis, CstCofins and CstIpi cannot show that difference.
        /// </summary>
        public virtual int? CstCsosn { get; protected set; }

        public virtual decimal ValorUnitario { get; protected set; }

        public virtual TipoItem TipoItem { get; protected set; }

        public virtual string Cest { get; protected set; }

        public virtual ItemRelacaoProdutoServicoEmpresaFornecedor ItemRelacaoProdutoServicoEmpresaFornecedor { get; protected set; }

        public virtual string UnidadeTributavel { get; protected set; }
        
        public virtual decimal Quantidade { get; protected set; }

        public virtual int? CodigoAnp { get; protected set; }

        /// <summary>
        /// None of the percentage values is range-checked; any decimal or null is accepted.
        /// </summary>
        public virtual decimal? PercentualGlp { get; protected set; }

        public virtual decimal? PercentualGlpNacional { get; protected set; }

        public virtual decimal? PercentualGlpImportado { get; protected set; }

        public virtual decimal? PercentualBioDiesel { get; protected set; }

        public virtual IEnumerable<LoteItemNaoImportadoNFe> Lotes { get; protected set; }

        /// <summary>
        /// Holds a single medicine record rather than a collection, and it may be null.
        /// </summary>
        public virtual MedicamentoItemNaoImportadoNFe Medicamento { get; protected set; }

        public virtual IEnumerable<RelacaoDadosFornecedorEntrada> RelacoesDadosFornecedorEntrada { get; protected set; }

        public virtual int? OrigemMercadoria { get; protected set; }

        public virtual int CstPis { get; protected set; }

        public virtual int CstCofins { get; protected set; }

        public virtual int CstIpi { get; protected set; }

        #endregion Propriedades
    }
}
