/*
 * Holds a storage location as a single description that also serves as its display text.
 */
using System;
using System.Runtime.Serialization;
using MelriRa.Infrastructure.Crosscutting;
using NullGuard;

namespace MelriRa.Application.Main.Dto.Cadastros.Localizacoes
{
    [KnownType(typeof(LocalizacaoDtoNull))]
    public class LocalizacaoDto : EntityDto
    {
        public virtual string Descricao
        {
            get { return _descricao; }
            set { _descricao = value; }
        }

        public override string ToText { get { return Descricao; } }

        [AllowNull] private string _descricao = string.Empty;
    }

    /// <summary>
    /// Ativo, Versao and ToText are not overridden. ToText still comes out empty because it reads
    /// the overridden Descricao.
    /// </summary>
    public class LocalizacaoDtoNull : LocalizacaoDto
    {
        public override string Descricao { get { return string.Empty; } }
        public override string Id { get { return string.Empty; } }
        public override DateTime DataInclusao { get { return DateTime.MinValue; } }
    }
}
