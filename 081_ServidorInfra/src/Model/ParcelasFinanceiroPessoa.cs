/*
 * Pairs one person with their receivable instalments and exposes the person's WhatsApp contact
 * number, which is null when no person was given; both references are stored as passed in.
 */
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos.Parcelas.Recebimentos;
using System.Collections.Generic;

namespace Servidor.Infra.Model
{
    public class ParcelasFinanceiroPessoa
    {
        public ParcelasFinanceiroPessoa(Pessoa pessoa, IList<ParcelaRecebimento> parcelas)
        {
            Pessoa = pessoa;
            Parcelas = parcelas;
        }

        public Pessoa Pessoa { get; }
        public IList<ParcelaRecebimento> Parcelas { get; }

        public string ObterNumeroContato()
        {
            return Pessoa?.ObterNumeroContatoWhatsApp();
        }
    }
}
