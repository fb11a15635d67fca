/*
 * Holds one extra information entry: a numeric code, a description and its text, with both strings
 * starting empty rather than null. LimparId clears the inherited identity fields.
 */
using System;
using System.Runtime.Serialization;

namespace MelriRa.Application.Main.Dto.Cadastros.InformacoesExtras
{
    [KnownType(typeof(InformacaoExtraDtoNull))]

    public class InformacaoExtraDto : EntityDto
    {
        public virtual long Codigo { get; set; }

        private string descricao = string.Empty;
        public virtual string Descricao
        {
            get { return descricao; }
            set { descricao = value; }
        }

        private string informacao = string.Empty;
        public virtual string Informacao
        {
            get { return informacao; }
            set { informacao = value; }
        }

        public void LimparId()
        {
            Id = string.Empty;
            // Versao becomes a TimeSpan whose tick count equals the current local time's ticks, so
            // it changes on every call.
            Versao = TimeSpan.FromTicks(DateTime.Now.Ticks);
        }
    }
}
