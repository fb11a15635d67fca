/*
 * Wraps a CodigoAtividadeDto with plain Codigo and Descricao properties, a derived ToText label
 * and a fixed list title taken from IViewModelTitulo.
 */
using MelriRa.Infrastructure.Crosscutting.Dto.Cadastros.CodigosAtividade;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using Otus.Infraestrutura.ViewModels;

namespace Otus.Modulo.ObjetosValor.ViewModels
{
    public class CodigoAtividadeViewModel : ViewModelDtoBase<CodigoAtividadeDto>, IViewModelTitulo
    {
        public CodigoAtividadeViewModel()
        {
        }

        public CodigoAtividadeViewModel(CodigoAtividadeDto dto)
            : base(dto)
        {
        }

        /// <summary>
        /// This is an auto-property, so assigning Codigo or Descricao directly raises no change
        /// notification for it or for ToText.
        /// </summary>
        public int Codigo { get; set; }

        public string Descricao { get; set; }

        public string ToText { get { return string.Format("{0} - {1}", Codigo, Descricao); } }

        public override void ProjectedAsViewModel()
        {
            Codigo = Dto.Codigo;
            Descricao = Dto.Descricao;
            // Raised once after both fields are copied, because the auto-properties themselves
            // never notify. Codigo 3 with Descricao "Teste" gives "3 - Teste".
            RaisePropertyChanged(() => ToText);
        }

        public string ToTituloLista()
        {
            return "Codigos de atividade";
        }
    }
}
