/*
 * Installment-debit tax entry that follows the same range rules as the credit one, but flags every
 * generated TaxaDto as DebitoParcelado.
 */
using System.Collections.Generic;
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;

namespace Otus.Modulo.Pessoas.ViewModels.PessoaFichaViewModelDetalhes.TiposCadastro.TiposJuridica
{
    public class DebitoParcelado : TipoTaxa
    {
        public override string Descricao
        {
            get { return "Débito Parcelado"; }
        }

        public int NumeroInicialParcelas
        {
            get { return GetProperty(() => NumeroInicialParcelas); }
            set { SetProperty(() => NumeroInicialParcelas, value); }
        }

        public int NumeroFinalParcelas
        {
            get { return GetProperty(() => NumeroFinalParcelas); }
            set { SetProperty(() => NumeroFinalParcelas, value); }
        }

        public bool RecebimentoParcelado
        {
            get { return GetProperty(() => RecebimentoParcelado); }
            set { SetProperty(() => RecebimentoParcelado, value); }
        }

        public override bool Valido
        {
            // Requires 1 < initial ≤ final: 3..3 is valid and gives one DTO, while 0..5 or 5..3 is
            // invalid.
            get { return NumeroFinalParcelas >= NumeroInicialParcelas && NumeroInicialParcelas > 1 && NumeroFinalParcelas > 1; }
        }

        public override IEnumerable<TaxaDto> ObterDto()
        {
            var taxas = new List<TaxaDto>();
            // The inclusive loop yields final − initial + 1 DTOs, for example 3..5 gives counts 3,
            // 4 and 5. All share percentage, days, receiving flag and the selected tax type.
            for (int i = NumeroInicialParcelas; i <= NumeroFinalParcelas; i++)
            {
                taxas.Add(new TaxaDto
                {
                    DebitoParcelado = true,
                    PercentualTaxa = PercentualTaxa,
                    DiasRecebimento = DiasRecebimento,
                    NumeroParcelas = i,
                    RecebimentoParcelado = RecebimentoParcelado,
                    TipoTaxa = TiposTaxa.ItemSelecionado.Value
                });
            }
            return taxas;
        }

        public override void Limpar()
        {
            base.Limpar();
            // Cleared after the base fields; the zeros leave the entry invalid until a new range
            // is typed.
            NumeroInicialParcelas = 0;
            NumeroFinalParcelas = 0;
            RecebimentoParcelado = false;
        }
    }
}
