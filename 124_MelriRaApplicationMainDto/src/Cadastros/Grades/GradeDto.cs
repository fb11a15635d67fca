/*
 * Carries a Descricao string plus the sequences Itens and LinhasColunas over EntityDto, with each
 * setter passing its value through Guard.ArgumentNotNull. Fields start as empty strings and empty
 * lists typed with the Null subclasses, so a new instance reads as empty rather than null.
 * AdicionarItens replaces Itens as a whole. GradeDtoNull overrides the getters with fixed empty
 * values, and KnownType lets a data-contract serializer accept that subclass wherever a GradeDto
 * is declared.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Application.Main.Dto.Cadastros.Grades
{
    [KnownType(typeof(GradeDtoNull))]
    public class GradeDto : EntityDto
    {
        private string _descricao = string.Empty;
        private IEnumerable<ItemDto> _itens = new List<ItemDtoNull>();
        private IEnumerable<LinhaColunaDto> _linhasColunas = new List<LinhaColunaDtoNull>();

        public virtual string Descricao
        {
            get { return _descricao; }
            set { Guard.ArgumentNotNull(value,"value"); _descricao = value; }
        }

        public virtual IEnumerable<ItemDto> Itens
        {
            get { return _itens; }
            set { Guard.ArgumentNotNull(value,"value"); _itens = value; }
        }

        public virtual IEnumerable<LinhaColunaDto> LinhasColunas
        {
            get { return _linhasColunas; }
            set { Guard.ArgumentNotNull(value,"value"); _linhasColunas = value; }
        }

        public void AdicionarItens(IEnumerable<ItemDto> itens)
        {
            Guard.ArgumentNotNull(itens,"itens");
            var itensToList = itens.ToListEmptyWhenNull();
            // Example: an empty array leaves Itens as a fresh empty List<ItemDtoNull>. A two-item
            // array leaves Itens as the list built by ToListEmptyWhenNull, not the caller's array.
            Itens = itensToList.Any() ? itensToList : new List<ItemDtoNull>();
        }
    }

    public class GradeDtoNull : GradeDto
    {
        public override string Descricao
        {
            get { return string.Empty; }
        }

        public override IEnumerable<ItemDto> Itens
        {
            get { return new List<ItemDtoNull>(); }
        }

        public override bool Ativo
        {
            get { return false; }
        }

        public override string Id
        {
            get { return string.Empty; }
        }

        public override DateTime DataInclusao
        {
            get { return DateTime.MinValue; }
        }

        public override TimeSpan Versao
        {
            get { return TimeSpan.Zero; }
        }

        public override IEnumerable<LinhaColunaDto> LinhasColunas
        {
            get { return new List<LinhaColunaDtoNull>(); }
        }
    }
}
