/*
 * Binds a delivery section to a DTO: a pickup note plus two option lists, one for the kind of
 * delivery date and one for the kind of delivery time. ProjectedAsViewModel must run first, since
 * it creates the lists and subscriptions that AtualizarDto and Dispose rely on. Writing back sends
 * only the selected date and time options to the DTO.
 */
using System;
using MelriRa.Application.Main.Dto.ConhecimentosTransporteEletronico;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using Otus.Modulo.ConhecimentosTransporteEletronico.ViewModels.Entregas;
using Otus.Modulo.ConhecimentosTransporteEletronico.ViewModels.ViewModelsOutrosServicos;

namespace Otus.Modulo.ConhecimentosTransporteEletronico.ViewModels.ViewModelsPadroes
{
    public class EntregaViewModel : InicioFimOutrosServicosViewModel
    {
        public EntregaViewModel(ConhecimentoTransporteEletronicoDto dto) : base(dto)
        {

        }

        public string ObservacoesRetirada
        {
            get { return GetProperty(() => ObservacoesRetirada); }
            set { SetProperty(() => ObservacoesRetirada, value); }
        }

        public Lista<DataEntregaViewModel> Datas { get; set; }
        /// <summary>
        /// Handle for the date list's selection subscription, kept so Dispose can end it before the
        /// list itself is disposed.
        /// </summary>
        private IDisposable _disposableData;

        public Lista<HoraEntregaViewModel> Horas { get; set; }
        private IDisposable _disposableHora;

        public override void ProjectedAsViewModel()
        {
            ObservacoesRetirada = Dto.ObservacoesRetirada;

            Datas = new Lista<DataEntregaViewModel>();
            Datas.Adicionar(new DataEntregaViewModel(Dto, TipoData.SemData));
            Datas.Adicionar(new ComDataViewModel(Dto, TipoData.Emissao));
            Datas.Adicionar(new ComDataViewModel(Dto, TipoData.TransportadorSolicitou));
            Datas.Adicionar(new ComDataViewModel(Dto, TipoData.DataEspecifica));
            Datas.Adicionar(new NoPeriodoViewModel(Dto));

            // The subscription is made before Posicionar, so if positioning raises a selection
            // change, the option chosen from the DTO loads its own values at once.
            _disposableData = Datas.WhenAlterouItemSelecionado.Subscribe(x => x.ProjectedAsViewModel());

            // Selects the entry whose TipoData equals the DTO's stored TipoDataEntrega, bringing
            // back the choice saved earlier.
            Datas.Posicionar(x => x.TipoData == Dto.TipoDataEntrega);

            Horas = new Lista<HoraEntregaViewModel>();
            Horas.Adicionar(new HoraEntregaViewModel(Dto, TipoHora.SemHorario));
            Horas.Adicionar(new ComHoraViewModel(Dto, TipoHora.AteAs));
            Horas.Adicionar(new ComHoraViewModel(Dto, TipoHora.NoInicioDo));
            Horas.Adicionar(new ComHoraViewModel(Dto, TipoHora.AS));
            Horas.Adicionar(new NoIntervaloViewModel(Dto));

            _disposableHora = Horas.WhenAlterouItemSelecionado.Subscribe(x => x.ProjectedAsViewModel());

            Horas.Posicionar(x => x.TipoHora == Dto.TipoHoraEntrega);

            base.ProjectedAsViewModel();
        }

        public override void AtualizarDto<T>(ref T dto)
        {
            var dtoObj = dto as ConhecimentoTransporteEletronicoDto;
            // A null argument, or one of another DTO type, leaves everything untouched.
            if (dtoObj.IsNull()) return;

            dtoObj.ObservacoesRetirada = ObservacoesRetirada;

            // Only the currently selected options write to the DTO, so values entered in an option
            // that was later deselected are not saved.
            Datas.ItemSelecionado.AtualizarDto(ref dtoObj);
            Horas.ItemSelecionado.AtualizarDto(ref dtoObj);

            base.AtualizarDto(ref dtoObj);
        }

        public override void Dispose()
        {
            // Each subscription is ended before its list is disposed, and the base class cleans up
            // last.
            _disposableData.Dispose();
            Datas.Dispose();

            _disposableHora.Dispose();
            Horas.Dispose();

            base.Dispose();
        }
    }
}
