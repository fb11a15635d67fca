/*
 * Lists eight pharmacotechnical units in fixed order and preselects the given DTO's unit by code.
 * For the null-object DTO the first entry, Ampola, is chosen instead.
 */
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Model.UnidadesFarmacotecnicas;
using MelriRa.Infrastructure.Crosscutting.Mvvm;

namespace Otus.Modulo.ProdutosServicos.ViewModels.Medicamentos
{
    public class UnidadeFarmacotecnicaComboBoxViewModel : Lista<UnidadeFarmacotecnica>
    {
        public UnidadeFarmacotecnicaComboBoxViewModel(UnidadeFarmacotecnicaDto unidadeFarmacotecnicaDto)
        {
            Adicionar(new Ampola());
            Adicionar(new Capsula());
            Adicionar(new Cartela());
            Adicionar(new Comprimido());
            Adicionar(new Dose());
            Adicionar(new Mililitro());
            Adicionar(new Refil());
            Adicionar(new Tira());

            // The null-object check comes first because that DTO carries no code to match against.
            if (unidadeFarmacotecnicaDto.Is<UnidadeFarmacotecnicaDtoNull>())
                PosicionarNoPrimeiro();
            else
                Posicionar(x => x.Codigo.Equals(unidadeFarmacotecnicaDto.Codigo));
        }

        /// <summary>
        /// Builds a new DTO from the code and description of the selected item, so a selection must
        /// exist when it is called.
        /// </summary>
        public UnidadeFarmacotecnicaDto Dto()
        {
            return new UnidadeFarmacotecnicaDto
            {
                Codigo = ItemSelecionado.Codigo,
                Descricao = ItemSelecionado.Descricao
            };
        }
    }
}
