/*
 * Holds one cell's purchase suggestion. The sales figures are fixed when the object is built. The
 * descriptive and stock properties read through to the wrapped grid cell each time they are
 * accessed, so they show that cell's current values.
 */
using MongoDB.Bson;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Estoques;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Domain.Main.Services.SugestoesCompraSer
{
    public class SugestaoCompraCelula
    {
        public SugestaoCompraCelula(IItemEstoqueGrade celula, decimal quantidadeVendida, decimal vendaDiaria, decimal sugestao, decimal quantidadePedir)
        {
            Celula = celula;
            QuantidadeVendida = quantidadeVendida;
            VendaDiaria = vendaDiaria;
            Sugestao = sugestao;
            QuantidadePedir = quantidadePedir;
        }

        /// <summary>
        /// Leaves Celula null and the four computed figures at zero.
        /// </summary>
        public SugestaoCompraCelula()
        {
        }
        
        
        public virtual IItemEstoqueGrade Celula { get; }
        
        public virtual ObjectId EstoqueReferencia => Celula.Id;

        /// <summary>
        /// Falls back to an empty string when the row axis or its description is null; Coluna does
        /// the same for the column.
        /// </summary>
        public virtual string Linha => Celula.Linha?.Descricao ?? string.Empty;
        public virtual string Coluna => Celula.Coluna?.Descricao ?? string.Empty;

        public virtual string CodigoBarras => Celula.CodigoBarras ?? string.Empty;
        public virtual decimal QuantidadeEstoqueAtual => Celula.Quantidade;
        public virtual decimal Saldo => Celula.QuantidadeSaldo;
        
        /// <summary>
        /// These four values are set only by the constructor, unlike the properties above, which
        /// follow the cell.
        /// </summary>
        public virtual decimal QuantidadeVendida { get; }
        public virtual decimal VendaDiaria { get; }
        public virtual decimal Sugestao { get; }
        public virtual decimal QuantidadePedir { get; }
    }
}
