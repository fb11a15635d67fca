/*
 * View model for one monthly goal: a description plus twelve decimal monthly amounts, with
 * selection support for lists. ProjectedAsViewModel copies each DTO field into its property, and
 * AtualizarDto copies them back into a given MetaDto before the base update. Only Descricao also
 * writes to the bound Dto each time it is set; month values reach a DTO only through AtualizarDto.
 * CriarFormulario opens a MetaFormulario over the same Dto.
 */
using MelriRa.Application.Main.Dto.Cadastros.Metas;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using Otus.Infraestrutura.ViewModels;
using DevExpress.Mvvm;
using System.ComponentModel.DataAnnotations;

namespace Otus.Modulo.Pessoas.ViewModels.Metas
{
    public class MetaViewModel : ViewModelAtivoBase<MetaDto>, IViewModelPrincipal, IViewModelSelecao
    {
        public MetaViewModel() : base()
        {

        }

        public MetaViewModel(MetaDto dto) : base(dto)
        {
        }

        /// <summary>
        /// An empty or missing description fails validation with this message.
        /// </summary>
        [Required(AllowEmptyStrings = false, ErrorMessage = "O campo 'Descrição' é obrigatório.")]
        public string Descricao
        {
            get { return GetProperty(() => Descricao); }
            // The callback runs when the value changes and mirrors the description straight into
            // Dto. During ProjectedAsViewModel it therefore writes Dto.Descricao back onto itself.
            set { SetProperty(() => Descricao, value, () => Dto.Descricao = Descricao); }
        }

        /// <summary>
        /// Unlike Descricao, each month setter only stores the value. A DTO receives it only in
        /// AtualizarDto.
        /// </summary>
        public decimal Janeiro
        {
            get { return GetProperty(() => Janeiro); }
            set { SetProperty(() => Janeiro, value); }
        }

        public decimal Fevereiro
        {
            get { return GetProperty(() => Fevereiro); }
            set { SetProperty(() => Fevereiro, value); }
        }

        public decimal Marco
        {
            get { return GetProperty(() => Marco); }
            set { SetProperty(() => Marco, value); }
        }

        public decimal Abril
        {
            get { return GetProperty(() => Abril); }
            set { SetProperty(() => Abril, value); }
        }

        public decimal Maio
        {
            get { return GetProperty(() => Maio); }
            set { SetProperty(() => Maio, value); }
        }

        public decimal Junho
        {
            get { return GetProperty(() => Junho); }
            set { SetProperty(() => Junho, value); }
        }

        public decimal Julho
        {
            get { return GetProperty(() => Julho); }
            set { SetProperty(() => Julho, value); }
        }

        public decimal Agosto
        {
            get { return GetProperty(() => Agosto); }
            set { SetProperty(() => Agosto, value); }
        }

        public decimal Setembro
        {
            get { return GetProperty(() => Setembro); }
            set { SetProperty(() => Setembro, value); }
        }

        public decimal Outubro
        {
            get { return GetProperty(() => Outubro); }
            set { SetProperty(() => Outubro, value); }
        }

        public decimal Novembro
        {
            get { return GetProperty(() => Novembro); }
            set { SetProperty(() => Novembro, value); }
        }

        public decimal Dezembro
        {
            get { return GetProperty(() => Dezembro); }
            set { SetProperty(() => Dezembro, value); }
        }

        /// <summary>
        /// Loads the description and all twelve months from Dto, so the properties start from the
        /// stored values.
        /// </summary>
        public override void ProjectedAsViewModel()
        {
            Descricao = Dto.Descricao;
            Janeiro = Dto.Janeiro;
            Fevereiro = Dto.Fevereiro;
            Marco = Dto.Marco;
            Abril = Dto.Abril;
            Maio = Dto.Maio;
            Junho = Dto.Junho;
            Julho = Dto.Julho;
            Agosto = Dto.Agosto;
            Setembro = Dto.Setembro;
            Outubro = Dto.Outubro;
            Novembro = Dto.Novembro;
            Dezembro = Dto.Dezembro;

        }

        /// <summary>
        /// Quietly ignores anything that is not a MetaDto. Otherwise it copies the description and
        /// all twelve months into it and then calls the base update on that same object.
        /// </summary>
        public override void AtualizarDto<T>(ref T dto)
        {
            var dados = dto as MetaDto;

            if (dados == null)
            {
                return;
            }

            dados.Descricao = Descricao;
            dados.Janeiro = Janeiro;
            dados.Fevereiro = Fevereiro;
            dados.Marco = Marco;
            dados.Abril = Abril;
            dados.Maio = Maio;
            dados.Junho = Junho;
            dados.Julho = Julho;
            dados.Agosto = Agosto;
            dados.Setembro = Setembro;
            dados.Outubro = Outubro;
            dados.Novembro = Novembro;
            dados.Dezembro = Dezembro;
            base.AtualizarDto(ref dados);

        }

        public bool Selecionado
        {
            get { return GetProperty(() => Selecionado); }
            set { SetProperty(() => Selecionado, value); }
        }

        /// <summary>
        /// Toggles the selection on each call: false becomes true, and a second call sets it back
        /// to false.
        /// </summary>
        public void Selecionar()
        {
            Selecionado = !Selecionado;
        }

        /// <summary>
        /// Fixed title for the list: "Metas". The single-record title is "Meta".
        /// </summary>
        public string ToTituloLista()
        {
            return "Metas";
        }

        public string ToTituloFicha()
        {
            return "Meta";
        }


        /// <summary>
        /// The form wraps this view model's own Dto, not a copy made here.
        /// </summary>
        public IFormulario CriarFormulario()
        {
            return new MetaFormulario(Dto);
        }
    }
}
