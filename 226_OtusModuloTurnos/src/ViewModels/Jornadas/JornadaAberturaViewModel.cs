/*
 * Prepares a JornadaDto for opening. ProjectedAsViewModel copies the opening time into a bindable
 * property and sets whether the Bicos section is shown. When there are Bicos, it wraps each one in
 * a BicoJornadaViewModel, ordered by Numero. Edits to the time and to each Bico's readings are
 * written straight back into the shared DTO. CriarFormulario builds a form over that same DTO.
 */
using MelriRa.Application.Main.Dto.Auxiliares.Turnos;
using MelriRa.Infrastructure.Crosscutting.Model.Auditoria;
using MelriRa.Infrastructure.Crosscutting.Model.Caixas;
using MelriRa.Infrastructure.Crosscutting.Model.Turnos;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using Otus.Infraestrutura.ViewModels;
using System;
using System.Linq;
using System.Windows;

namespace Otus.Modulo.Turnos.ViewModels.Jornadas
{
    public class JornadaAberturaViewModel : ViewModelDtoBase<JornadaDto>, IViewModelPrincipal
    {
        #region [ Construtores ]

        public JornadaAberturaViewModel()
        {
           
        }

        public JornadaAberturaViewModel(JornadaDto dto)
            :base(dto)
        {
            
        }

        #endregion
        public override void ProjectedAsViewModel()
        {
            DataHoraAbertura = Dto.DataHoraAbertura;
            // For an empty Bicos collection the section is collapsed and the early return leaves
            // BicosJornada unassigned.
            MostrarBicos = Dto.Bicos.Any() ? Visibility.Visible : Visibility.Collapsed;
            if (Dto.Bicos.Any() == false)
            {
                return;
            }

            BicosJornada = new Lista<BicoJornadaViewModel>();
            // Ordering by Numero sets the display order, so Bicos numbered 3, 1, 2 are listed as
            // 1, 2, 3.
            BicosJornada.Adicionar(Dto.Bicos.OrderBy(o => o.Numero).Select(x => new BicoJornadaViewModel(x)));
        }

        #region [ Métodos ]

        public DateTime DataHoraAbertura
        {
            get { return GetProperty(() => DataHoraAbertura); }
            set { SetProperty(() => DataHoraAbertura, value, () => { Dto.DataHoraAbertura = value; }); }
        }

        /// <summary>
        /// This plain property is assigned only by ProjectedAsViewModel, so it shows the state of
        /// Bicos as of the last projection.
        /// </summary>
        public Visibility MostrarBicos
        {
            get; set;
        }

        public Lista<BicoJornadaViewModel> BicosJornada
        {
            get; set;
        }

        /// <summary>
        /// The new form wraps the same Dto instance, so its own view model shares this DTO and its
        /// edits.
        /// </summary>
        public IFormulario CriarFormulario()
        {
            return new JornadaAberturaFormulario(Dto);
        }

        public string ToTituloLista()
        {
            return "Abertura de jornadas";
        }

        public string ToTituloFicha()
        {
            return "Abertura de jornada";
        }


        #endregion

      
    }
}
