/*
 * Debit tax entry that always produces exactly one TaxaDto flagged Debito and always counts as
 * valid.
 */
using System.Collections.Generic;
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;

namespace Otus.Modulo.Pessoas.ViewModels.PessoaFichaViewModelDetalhes.TiposCadastro.TiposJuridica
{
    public class Debito : TipoTaxa
    {

        public override string Descricao
        {
            get { return "Débito";  }
        }

        public override IEnumerable<TaxaDto> ObterDto()
        {
            return new List<TaxaDto>
            {
                new TaxaDto{Debito = true, PercentualTaxa = PercentualTaxa, DiasRecebimento = DiasRecebimento , TipoTaxa = TiposTaxa.ItemSelecionado.Value}
            };
        }

        public override bool Valido
        {
            get { return true; }
        }
    }
}
