/*
 * Describes an administration type by its Descricao on top of EntityDto. The setter rejects null,
 * and TipoAdministracaoDtoNull reports an empty description and Id, inactive, DateTime.MinValue
 * for DataInclusao and a zero Versao.
 */
using System;
using System.Runtime.Serialization;

namespace MelriRa.Application.Main.Dto.Cadastros.TipoAdministracao
{
    [KnownType(typeof(TipoAdministracaoDtoNull))]
    public class TipoAdministracaoDto : EntityDto
    {
        private string _descricao = string.Empty;

        public virtual string Descricao { get => _descricao; set => _descricao = value ?? throw new ArgumentNullException(nameof(value)); }
    }

    public class TipoAdministracaoDtoNull : TipoAdministracaoDto
    {
        public override string Descricao => string.Empty;
        public override string Id => string.Empty;
        public override bool Ativo => false;
        public override DateTime DataInclusao => DateTime.MinValue;
        public override TimeSpan Versao => TimeSpan.Zero;
    }
}
