/*
 * Describes one grade entry of a product: a barcode, a row and column option and its stock. Its
 * reference properties start as null-object instances, so ToText can read Linha.Descricao and
 * Coluna.Descricao on a new instance. GradeDtoNull is the variant whose getters ignore stored
 * values.
 */
using System.Runtime.Serialization;
using MelriRa.Application.Main.Dto.Cadastros.Grades;
using MelriRa.Infrastructure.Crosscutting.Dto;

namespace MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos
{
    /// <summary>
    /// Lets DataContractSerializer accept a GradeDtoNull wherever a GradeDto is declared.
    /// </summary>
    [KnownType(typeof(GradeDtoNull))]
    public class GradeDto : BaseDto
    {
        private string CodigoBarrasInternal = string.Empty;

        public virtual string CodigoBarras { get => CodigoBarrasInternal; set => CodigoBarrasInternal = value; }
        
        private LinhaColunaDto ColunaInternal = new LinhaColunaDtoNull();

        public virtual LinhaColunaDto Coluna { get => ColunaInternal; set => ColunaInternal = value; }
        
        /// <summary>
        /// If Linha is later set to null, ToText throws when it reads Linha.Descricao.
        /// </summary>
        private LinhaColunaDto LinhaInternal = new LinhaColunaDtoNull();

        public virtual LinhaColunaDto Linha { get => LinhaInternal; set => LinhaInternal = value; }
        
        private EstoqueDto EstoqueInternal = new EstoqueDtoNull();

        public virtual EstoqueDto Estoque { get => EstoqueInternal; set => EstoqueInternal = value; }
        public override string ToText => $"Grade - Barras: {CodigoBarras} Linha: {Linha.Descricao} Coluna: {Coluna.Descricao}";
    }
    public class GradeDtoNull : GradeDto
    {
        public override string CodigoBarras => string.Empty;
        /// <summary>
        /// Only the getter is overridden, so the inherited setter still writes ColunaInternal, but
        /// reads ignore it. Each read builds a new LinhaColunaDtoNull, so two reads never return
        /// the same reference.
        /// </summary>
        public override LinhaColunaDto Coluna => new LinhaColunaDtoNull();
        public override LinhaColunaDto Linha => new LinhaColunaDtoNull();
        public override EstoqueDto Estoque => new EstoqueDtoNull();
    }
}
