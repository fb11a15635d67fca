/*
 * Pairs two LinhaColunaDto values, Linha and Coluna, which both start as LinhaColunaDtoNull and
 * are guarded against null on set. ItemDtoNull always answers with a new LinhaColunaDtoNull.
 */
using System.Runtime.Serialization;
using MelriRa.Infrastructure.Crosscutting;

namespace MelriRa.Application.Main.Dto.Cadastros.Grades
{
    [KnownType(typeof(ItemDtoNull))]
    public class ItemDto
    {
        private LinhaColunaDto _coluna = new LinhaColunaDtoNull();
        private LinhaColunaDto _linha = new LinhaColunaDtoNull();

        public virtual LinhaColunaDto Coluna
        {
            get { return _coluna; }
            set { Guard.ArgumentNotNull(value,"value"); _coluna = value; }
        }

        public virtual LinhaColunaDto Linha
        {
            get { return _linha; }
            set { Guard.ArgumentNotNull(value,"value"); _linha = value; }
        }

    }

    public class ItemDtoNull : ItemDto
    { 
        public override LinhaColunaDto Linha
        {
            // A fresh instance comes back on each read, so changes made to the returned object are
            // lost by the next read.
            get { return new LinhaColunaDtoNull(); }
        }

        public override LinhaColunaDto Coluna
        {
            get { return new LinhaColunaDtoNull(); }
        }
    }
}
