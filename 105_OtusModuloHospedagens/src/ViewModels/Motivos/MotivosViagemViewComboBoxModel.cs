/*
 * Combo-box list of the eight travel reasons, with codes 0 and 2 through 8. The constructor
 * positions the list on an entry whose Codigo equals dto.Codigo, and Dto() copies back the
 * selected code and label.
 */
using MelriRa.Application.Main.Dto.Cadastros.Hospedagens;
using MelriRa.Infrastructure.Crosscutting.Mvvm;


namespace Otus.Modulo.Hospedagens.ViewModels.Motivos
{
    public class MotivosViagemViewComboBoxModel : Lista<Motivo>
    {
        public MotivosViagemViewComboBoxModel(MotivoViagemDto dto)
        {
            Adicionar(new Compras());
            Adicionar(new CongressoFeira());
            Adicionar(new EstudosCursos());
            Adicionar(new LazerFerias());
            Adicionar(new Negocio());
            Adicionar(new ParentesAmigos());
            Adicionar(new Religiao());
            Adicionar(new Saude());

            Posicionar(x => x.Codigo.Equals(dto.Codigo));
        }

        /// <summary>
        /// Needs a selected item, and leaves DescricaoFNRH out of the DTO it builds on each call.
        /// </summary>
        public MotivoViagemDto Dto()
        {
            return new MotivoViagemDto()
              {
                  Codigo = ItemSelecionado.Codigo,
                  Descricao = ItemSelecionado.Descricao,
              };
        }
    }
}
