/*
 * Installment-credit tax entry that turns a range of installment counts into one TaxaDto per
 * count. Valido checks the range, ObterDto expands it, and Limpar resets it together with the base
 * fields.
 */
using System.Collections.Generic;
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;

namespace Otus.Modulo.Pessoas.ViewModels.PessoaFichaViewModelDetalhes.TiposCadastro.TiposJuridica
{
    public class Credito : TipoTaxa
    {
        public override string Descricao
        {
            get { return "Crédito"; }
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
            // Both bounds must be above 1 and ordered: 2..6 is valid, 1..6 fails on the start, and
            // 6..2 fails on the order.
            get { return NumeroFinalParcelas >= NumeroInicialParcelas && NumeroInicialParcelas > 1 && NumeroFinalParcelas > 1; }
        }

        public override IEnumerable<TaxaDto> ObterDto()
        {
            var taxas = new List<TaxaDto>();
            // One DTO per count in the inclusive range; 2..4 yields three DTOs with NumeroParcelas
            // 2, 3 and 4, all sharing percentage, days, flag and tax type. A reversed range yields
            // an empty list.
            for (int i = NumeroInicialParcelas; i <= NumeroFinalParcelas; i++)
            {
                taxas.Add(new TaxaDto
                {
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
            // Zero fails Valido, so the range has to be entered again before the entry is valid.
            NumeroInicialParcelas = 0;
            NumeroFinalParcelas = 0;
            RecebimentoParcelado = false;
        }
    }
}
