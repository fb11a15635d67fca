/*
 * Records one history entry of an InutilizacaoDto: situation, timestamp, user name and note.
 * Unlike the sibling DTOs, it does not derive from EntityDto, and its string fields start as null
 * rather than empty.
 */
using System;
using System.Runtime.Serialization;

namespace MelriRa.Application.Main.Dto.Auxiliares.Inutilizacoes
{
    [KnownType(typeof(HistoricoInutilizacaoDtoNull))]
    public class HistoricoInutilizacaoDto
    {
        private string situacao;
        private string nomeUsuario;
        private string observacao;
        public virtual string Situacao { get => situacao; set => situacao = value; }
        /// <summary>
        /// DataHora defaults to DateTime.MinValue when never assigned.
        /// </summary>
        public virtual DateTime DataHora { get; set; }
        public virtual string NomeUsuario { get => nomeUsuario; set => nomeUsuario = value; }
        public virtual string Observacao { get => observacao; set => observacao = value; }
    }
}
