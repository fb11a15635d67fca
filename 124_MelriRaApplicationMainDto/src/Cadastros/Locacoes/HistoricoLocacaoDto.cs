/*
 * Holds one rental history entry for transfer: timestamp, user, title, note, the new situation as
 * a nested object and the old situation only as text.
 */
using System;
using System.Runtime.Serialization;

namespace MelriRa.Application.Main.Dto.Cadastros.Locacoes
{
    /// <summary>
    /// Lets a data contract serializer accept HistoricoLocacaoDtoNull wherever this type appears.
    /// </summary>
    [KnownType(typeof(HistoricoLocacaoDtoNull))]
    public class HistoricoLocacaoDto : EntityDto
    {
        public virtual DateTime DataHora { get; set; } = DateTime.MinValue;

        public virtual bool NovaLocacao { get; set; }

        public virtual string Usuario { get; set; } = string.Empty;

        public virtual SituacaoLocacaoDto NovaSituacaoLocacao { get; set; } = new SituacaoLocacaoDto();

        public virtual string SituacaoAntiga { get; set; } = string.Empty;

        public virtual string Observacao { get; set; } = string.Empty;

        public virtual string Titulo { get; set; } = string.Empty;
    }

}
