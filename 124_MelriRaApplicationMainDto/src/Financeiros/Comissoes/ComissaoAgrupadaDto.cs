/*
 * Pairs one collaborator with a commission total and the renegotiated installments and receipts
 * behind it, and formats the collaborator and total as one line of display text.
 */
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Application.Main.Dto.Financeiros.PagamentosRecebimentos;
using System.Collections.Generic;

namespace MelriRa.Application.Main.Dto.Financeiros.Comissoes
{
    public class ComissaoAgrupadaDto
    {
        /// <summary>
        /// Defaults to a PessoaDtoNull instance instead of null, so ColaborValorToText can read
        /// Colaborador.Nome on a freshly built object.
        /// </summary>
        public PessoaDto Colaborador { get; set; } = new PessoaDtoNull();
        public decimal Valor { get; set; }
        public IEnumerable<ParcelaComissaoRenegociadaDto> ParcelasRenegociadas { get; set; }
            = new List<ParcelaComissaoRenegociadaDto>();
        public IEnumerable<RecebimentoDto> Recebimentos { get; set; }
            = new List<RecebimentoDto>();
        /// <summary>
        /// With Nome "X" and Valor 1234.5 this gives "X - R$1,234.50" under an invariant-style
        /// culture; N2 takes its separators from the current culture.
        /// </summary>
        public string ColaborValorToText => string.Format("{0} - R${1:N2}", Colaborador.Nome, Valor);
    }
}
