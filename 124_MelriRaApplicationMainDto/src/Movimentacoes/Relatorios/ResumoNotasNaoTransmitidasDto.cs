/*
 * Summary for a report that pairs one company, as a PessoaDto, with a list of CodigoDescricaoDto
 * movement entries.
 */
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Infrastructure.Crosscutting.Dto;
using NullGuard;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace MelriRa.Application.Main.Dto.Movimentacoes.Relatorios
{
    [DataContract]
    public class ResumoNotasNaoTransmitidasDto
    {
        /// <summary>
        /// Starts as a new PessoaDtoNull rather than null, so Empresa can be read before it is
        /// assigned.
        /// </summary>
        [DataMember]
        public PessoaDto Empresa { get; set; } = new PessoaDtoNull();

        [DataMember]
        public IEnumerable<CodigoDescricaoDto> ResumoMovimentacoes { get; set; } = new List<CodigoDescricaoDto>();
    }
}
