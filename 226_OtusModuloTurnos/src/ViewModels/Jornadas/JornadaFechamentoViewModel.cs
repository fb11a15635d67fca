/*
 * Prepares a JornadaDto for closing, following the same pattern as the opening view model but also
 * setting a closing time. Projection copies the opening time, stamps the closing time with the
 * current clock, sets whether Bicos are shown and wraps them in BicoJornadaViewModel instances
 * ordered by Numero. Each bindable setter writes its value back into the shared DTO, so the DTO
 * holds whatever the screen holds.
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
    public class JornadaFechamentoViewModel : ViewModelDtoBase<JornadaDto>, IViewModelPrincipal
    {
        #region [ Construtores ]

        public JornadaFechamentoViewModel()
        {
           
        }

        public JornadaFechamentoViewModel(JornadaDto dto)
            :base(dto)
        {
            
        }

        #endregion
        public override void ProjectedAsViewModel()
        {
            DataHoraAbertura = Dto.DataHoraAbertura;
            // On each projection the current time replaces any closing time already in the DTO,
            // because the setter's callback writes it through to Dto.DataHoraFechamento.
            DataHoraFechamento = DateTime.Now;
            // For an empty Bicos collection the section is collapsed and the early return leaves
            // BicosJornada unassigned.
            MostrarBicos = Dto.Bicos.Any() ? Visibility.Visible : Visibility.Collapsed;
            if (Dto.Bicos.Any() == false)
            {
                return;
            }

            BicosJornada = new Lista<BicoJornadaViewModel>();
            BicosJornada.Adicionar(Dto.Bicos.OrderBy(o => o.Numero).Select(x => new BicoJornadaViewModel(x)));
        }


        #region [ Métodos ]

        public DateTime DataHoraAbertura
        {
            get { return GetProperty(() => DataHoraAbertura); }
            set { SetProperty(() => DataHoraAbertura, value, () => { Dto.DataHoraAbertura = value; }); }
        }

        public DateTime DataHoraFechamento
        {
            get { return GetProperty(() => DataHoraFechamento); }
            // The change callback keeps Dto.DataHoraFechamento equal to the displayed value, and
            // it runs only when the value actually changes.
            set { SetProperty(() => DataHoraFechamento, value, () => { Dto.DataHoraFechamento = value; }); }
        }

        public Visibility MostrarBicos
        {
            get; set;
        }

        public Lista<BicoJornadaViewModel> BicosJornada
        {
            get; set;
        }

        public IFormulario CriarFormulario()
        {
            // The new form is built over the same Dto instance, not a copy.
            return new JornadaFechamentoFormulario(Dto);
        }

        public string ToTituloLista()
        {
            return "Fechamento de jornadas";
        }

        public string ToTituloFicha()
        {
            return "Fechamento de jornada";
        }


        #endregion
    }
}
