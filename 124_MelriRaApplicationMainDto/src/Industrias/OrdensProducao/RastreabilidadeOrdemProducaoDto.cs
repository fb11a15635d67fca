/*
 * Describes the traceability of a production order: the produced item's stock record and text, and
 * the raw-material rows it consumed. The base class keeps non-null defaults by rejecting null in
 * each reference setter. The Null subclass stands in when there is no order, reporting zero, empty
 * strings, a minimum date and no rows.
 */
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
using System.Collections.Generic;
using System.Linq;
using System;

namespace MelriRa.Application.Main.Dto.Industrias.OrdensProducao {
    public class RastreabilidadeOrdemProducaoDto {
        public virtual long Numero { get; set; }

        string descricao = string.Empty;
        public virtual string Descricao { get => descricao; set => descricao = value ?? throw new ArgumentNullException(nameof(Descricao)); }

        string situacao = string.Empty;
        public virtual string Situacao { get => situacao; set => situacao = value ?? throw new ArgumentNullException(nameof(Situacao)); }

        string produtoProduzidoEstoqueToTextRelatorio = string.Empty;
        public virtual string ProdutoProduzidoEstoqueToTextRelatorio { get => produtoProduzidoEstoqueToTextRelatorio; set => produtoProduzidoEstoqueToTextRelatorio = value ?? throw new ArgumentNullException(nameof(ProdutoProduzidoEstoqueToTextRelatorio)); }

        EstoqueDto produtoProduzidoEstoque = new EstoqueDtoNull();
        public virtual EstoqueDto ProdutoProduzidoEstoque { get => produtoProduzidoEstoque; set => produtoProduzidoEstoque = value ?? throw new ArgumentNullException(nameof(ProdutoProduzidoEstoque)); }
        /// <summary>
        /// Defaults to the local time when the object is constructed.
        /// </summary>
        public virtual DateTime DataHoraEmissao { get; set; } = DateTime.Now;

        IEnumerable<RastreabilidadeOrdemProducaoItemMateriaPrimaDto> materiasPrimas = Enumerable.Empty<RastreabilidadeOrdemProducaoItemMateriaPrimaDto>();
        public virtual IEnumerable<RastreabilidadeOrdemProducaoItemMateriaPrimaDto> MateriasPrimas { get => materiasPrimas; set => materiasPrimas = value ?? throw new ArgumentNullException(nameof(MateriasPrimas)); }
    }

    /// <summary>
    /// Only the getters are overridden, so the inherited setters still run and still throw on null,
    /// but the values they store are never read back. After setting Numero to 5, Numero still
    /// returns 0.
    /// </summary>
    public class RastreabilidadeOrdemProducaoDtoNull : RastreabilidadeOrdemProducaoDto {
        public override long Numero => 0;
        public override DateTime DataHoraEmissao => DateTime.MinValue;
        public override string Descricao => string.Empty;
        public override string Situacao => string.Empty;
        public override string ProdutoProduzidoEstoqueToTextRelatorio => string.Empty;
        /// <summary>
        /// Builds a new EstoqueDtoNull on every read, so two reads never return the same reference.
        /// </summary>
        public override EstoqueDto ProdutoProduzidoEstoque => new EstoqueDtoNull();
        public override IEnumerable<RastreabilidadeOrdemProducaoItemMateriaPrimaDto> MateriasPrimas => Enumerable.Empty<RastreabilidadeOrdemProducaoItemMateriaPrimaDto>();
    }
}
