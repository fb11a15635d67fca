/*
 * Offers a choice of two entries, days then months. It preselects months when the DTO's Mes flag
 * is set and days otherwise, and builds a new DTO from the current selection plus the given time
 * value.
 */
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;

namespace Otus.Modulo.ProdutosServicos.ViewModels.IntervalosValidade
{
    public class IntervaloValidadeComboBoxViewModel : Lista<IntervaloValidade>
    {
        public IntervaloValidadeComboBoxViewModel(IntervaloValidadeDto intervaloValidadeDto)
        {
            Adicionar(new Dias());
            Adicionar(new Meses());

            if (intervaloValidadeDto.Mes)
                PosicionarNoUltimo();
            else
                PosicionarNoPrimeiro();
        }

        public IntervaloValidadeDto Dto(int tempoValidade)
        {
            // Mes is true only when the selected entry is a Meses, so choosing Dias yields false.
            return new IntervaloValidadeDto() { Mes = ItemSelecionado.Is<Meses>(), TempoValidade = tempoValidade };
        }
    }
}
