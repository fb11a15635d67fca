/*
 * Collects the values of an NF-e item that was not imported and builds one ItemNaoImportadoNFe
 * from them. Callers chain the Setar methods in any order, since each one only stores its argument
 * in a private field and returns the same factory. Criar then passes all stored fields to the
 * ItemNaoImportadoNFe constructor. No setter is required: fields never set keep their C# defaults.
 * The factory keeps its state after Criar, so later calls reuse whatever was set before unless a
 * setter overwrites it.
 */
using System.Collections.Generic;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.NsCMNsBS;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.RelacoesProdutoFornecedor;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.RelacoesDadosFornecedorEntrada;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.TiposItem;

namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.ImportacoesXmlNFe
{
    public class ItemNaoImportadoNFeFactory
    {
        /// <summary>
        /// Each field holds the last value given to its setter, or null, 0 or the default TipoItem
        /// if that setter was never called; nothing here checks that a value was supplied.
        /// </summary>
        private string _codigo;
        private string _barras;
        private string _barrasTributavel;
        private string _descricao;
        private NCMNBS _ncm;
        private string _unidade;
        private string _unidadeTributavel;
        private decimal _valorUnitario;
        private TipoItem _tipoItem;
        private string _cest;
        private ItemRelacaoProdutoServicoEmpresaFornecedor _itemRelacaoProdutoServicoEmpresaFornecedor;
        /// <summary>
        /// For these non-nullable ints a never-set value reaches the constructor as 0, which cannot
        /// be told apart from an explicit 0.
        /// </summary>
        private int _cfop;
        /// <summary>
        /// The nullable fields let "not informed" reach the constructor as null rather than 0,
        /// unlike the plain int codes next to them.
        /// </summary>
        private int? _cstCsosn;
        private int _cstPis;
        private int _cstCofins;
        private int _cstIpi;
        private int? _origemMercadoria;
        private decimal _quantidade;
        private int? _codigoAnp;
        private decimal? _percentualGlp;
        private decimal? _percentualGlpNacional;
        private decimal? _percentualGlpImportado;
        private decimal? _percentualBioDiesel;
        /// <summary>
        /// The factory stores the sequence reference it was given and passes it to the constructor
        /// as-is; nothing here enumerates it.
        /// </summary>
        private IEnumerable<LoteItemNaoImportadoNFe> _lotes;
        private MedicamentoItemNaoImportadoNFe _medicamento;
        private IEnumerable<RelacaoDadosFornecedorEntrada> _relacoesDadosFornecedorEntrada;
        
        /// <summary>
        /// The setters follow one pattern: overwrite the field and return this so calls can be
        /// chained, so calling a setter twice keeps only the second value.
        /// </summary>
        public virtual ItemNaoImportadoNFeFactory SetarCodigo(string codigo)
        {
            _codigo = codigo;
            return this;
        }
        
        public virtual ItemNaoImportadoNFeFactory SetarBarras(string barras)
        {
            _barras = barras;
            return this;
        }
        
        public virtual ItemNaoImportadoNFeFactory SetarBarrasTributavel(string barrasTributavel)
        {
            _barrasTributavel = barrasTributavel;
            return this;
        }
        
        public virtual ItemNaoImportadoNFeFactory SetarDescricao(string descricao)
        {
            _descricao = descricao;
            return this;
        }
        
        public virtual ItemNaoImportadoNFeFactory SetarNcm(NCMNBS ncm)
        {
            _ncm = ncm;
            return this;
        }
        
        public virtual ItemNaoImportadoNFeFactory SetarUnidade(string unidade)
        {
            _unidade = unidade;
            return this;
        }
        
        public virtual ItemNaoImportadoNFeFactory SetarUnidadeTributavel(string unidadeTributavel)
        {
            _unidadeTributavel = unidadeTributavel;
            return this;
        }
        
        public virtual ItemNaoImportadoNFeFactory SetarValorUnitario(decimal valorUnitario)
        {
            _valorUnitario = valorUnitario;
            return this;
        }
        
        public virtual ItemNaoImportadoNFeFactory SetarTipoItem(TipoItem tipoItem)
        {
            _tipoItem = tipoItem;
            return this;
        }
        
        public virtual ItemNaoImportadoNFeFactory SetarCest(string cest)
        {
            _cest = cest;
            return this;
        }
        
        public virtual ItemNaoImportadoNFeFactory SetarItemRelacaoProdutoServicoEmpresaFornecedor(ItemRelacaoProdutoServicoEmpresaFornecedor itemRelacaoProdutoServicoEmpresaFornecedor)
        {
            _itemRelacaoProdutoServicoEmpresaFornecedor = itemRelacaoProdutoServicoEmpresaFornecedor;
            return this;
        }
        
        public virtual ItemNaoImportadoNFeFactory SetarCfop(int cfop)
        {
            _cfop = cfop;
            return this;
        }
        
        /// <summary>
        /// Passing null here clears a value set by an earlier call.
        /// </summary>
        public virtual ItemNaoImportadoNFeFactory SetarCstCsosn(int? cstCsosn)
        {
            _cstCsosn = cstCsosn;
            return this;
        }
        
        public virtual ItemNaoImportadoNFeFactory SetarCstPis(int cstPis)
        {
            _cstPis = cstPis;
            return this;
        }
        
        public virtual ItemNaoImportadoNFeFactory SetarCstCofins(int cstCofins)
        {
            _cstCofins = cstCofins;
            return this;
        }
        
        public virtual ItemNaoImportadoNFeFactory SetarCstIpi(int cstIpi)
        {
            _cstIpi = cstIpi;
            return this;
        }
        
        public virtual ItemNaoImportadoNFeFactory SetarOrigemMercadoria(int? origemMercadoria)
        {
            _origemMercadoria = origemMercadoria;
            return this;
        }
        
        public virtual ItemNaoImportadoNFeFactory SetarQuantidade(decimal quantidade)
        {
            _quantidade = quantidade;
            return this;
        }
        
        /// <summary>
        /// The ANP code and the four GLP and biodiesel percentages are optional; null passes
        /// through to the constructor unchanged.
        /// </summary>
        public virtual ItemNaoImportadoNFeFactory SetarCodigoAnp(int? codigoAnp)
        {
            _codigoAnp = codigoAnp;
            return this;
        }
        
        public virtual ItemNaoImportadoNFeFactory SetarPercentualGlp(decimal? percentualGlp)
        {
            _percentualGlp = percentualGlp;
            return this;
        }
        
        public virtual ItemNaoImportadoNFeFactory SetarPercentualGlpNacional(decimal? percentualGlpNacional)
        {
            _percentualGlpNacional = percentualGlpNacional;
            return this;
        }
        
        public virtual ItemNaoImportadoNFeFactory SetarPercentualGlpImportado(decimal? percentualGlpImportado)
        {
            _percentualGlpImportado = percentualGlpImportado;
            return this;
        }
        
        public virtual ItemNaoImportadoNFeFactory SetarPercentualBioDiesel(decimal? percentualBioDiesel)
        {
            _percentualBioDiesel = percentualBioDiesel;
            return this;
        }
        
        /// <summary>
        /// A null or empty sequence is stored just like any other; the factory adds no default.
        /// </summary>
        public virtual ItemNaoImportadoNFeFactory SetarLotes(IEnumerable<LoteItemNaoImportadoNFe> lotes)
        {
            _lotes = lotes;
            return this;
        }
        
        public virtual ItemNaoImportadoNFeFactory SetarMedicamento(MedicamentoItemNaoImportadoNFe medicamento)
        {
            _medicamento = medicamento;
            return this;
        }
        
        /// <summary>
        /// Called SetarRelacoesDadosFornecedorEntrda; callers must use this exact spelling.
        /// </summary>
        public virtual ItemNaoImportadoNFeFactory SetarRelacoesDadosFornecedorEntrda(IEnumerable<RelacaoDadosFornecedorEntrada> relacoesDadosFornecedorEntrada)
        {
            _relacoesDadosFornecedorEntrada = relacoesDadosFornecedorEntrada;
            return this;
        }

        /// <summary>
        /// Every call creates a new ItemNaoImportadoNFe from the current field values. Calling it
        /// twice without setters in between gives two items built from the same values and sharing
        /// the same collection and object references.
        /// </summary>
        public virtual ItemNaoImportadoNFe Criar()
        {
            // The arguments are positional and do not follow field order: _unidadeTributavel comes
            // after the supplier relation, and _origemMercadoria and the PIS, COFINS and IPI codes
            // come last. Adding or reordering a constructor parameter means matching this list by
            // position, because several neighbouring parameters have the same type and a swap
            // would still compile.
            return new ItemNaoImportadoNFe(
                _codigo,
                _barras,
                _barrasTributavel,
                _descricao,
                _ncm,
                _unidade,
                _valorUnitario,
                _tipoItem,
                _cest,
                _itemRelacaoProdutoServicoEmpresaFornecedor,
                _unidadeTributavel,
                _cfop,
                _cstCsosn,
                _quantidade,
                _codigoAnp,
                _percentualGlp,
                _percentualGlpNacional,
                _percentualGlpImportado,
                _percentualBioDiesel,
                _lotes,
                _medicamento,
                _relacoesDadosFornecedorEntrada,
                _origemMercadoria,
                _cstPis,
                _cstCofins,
                _cstIpi);
        }
    }
}
