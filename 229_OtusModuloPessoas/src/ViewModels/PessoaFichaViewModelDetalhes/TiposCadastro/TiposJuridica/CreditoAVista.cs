/*
 * Cash-credit tax entry that always produces exactly one TaxaDto flagged CreditoAVista and always
 * counts as valid.
 */
using System.Collections.Generic;
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;

namespace Otus.Modulo.Pessoas.ViewModels.PessoaFichaViewModelDetalhes.TiposCadastro.TiposJuridica
{
    public class CreditoAVista : TipoTaxa
    {
        public override string Descricao
        {
            get { return "Crédito à Vista"; }
        }

        public override IEnumerable<TaxaDto> ObterDto()
        {
            return new List<TaxaDto>
            {
                new TaxaDto{CreditoAVista = true, PercentualTaxa = PercentualTaxa, DiasRecebimento = DiasRecebimento , TipoTaxa = TiposTaxa.ItemSelecionado.Value}
            };
        }

        public override bool Valido
        {
            get { return true; }
        }
    }
}
