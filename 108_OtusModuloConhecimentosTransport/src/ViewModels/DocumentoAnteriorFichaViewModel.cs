/*
 * Detail ficha for one DocumentoAnteriorDto, editing its ChaveAcesso and its Emissor person
 * through a nested PessoaDetalheViewModel. The person comes from the DTO's Emissor when projected,
 * or from the Remetente of a CT-e picked in the list view through CTeCommandParameter.
 * AtualizarDto copies both values back into the DTO.
 */
using DevExpress.Mvvm;
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Application.Main.Dto.ConhecimentosTransporteEletronico;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Commands;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using Otus.Infraestrutura.ViewModels;
using Otus.Infraestrutura.ViewModels.PessoaViewModel;
using System.ComponentModel.DataAnnotations;
using System.Linq.Expressions;
using System.Windows;

namespace Otus.Modulo.ConhecimentosTransporteEletronico.ViewModels
{
    public class DocumentoAnteriorFichaViewModel : FichaManutencaoDetalheBase<DocumentoAnteriorDto>
    {
        public DocumentoAnteriorFichaViewModel(DocumentoAnteriorDto baseDto)
            : base(baseDto)
        {

        }

        #region Propriedades de comando

        public ISelecaoCommandParameter CTeCommandParameter
        {
            get
            {
                // Each read builds a new selection parameter; its callback copies the chosen
                // CT-e's ChaveAcesso and rebuilds the person detail from that CT-e's Remetente,
                // not its Emissor.
                return new SelecaoCommandParameter<ConhecimentoTransporteEletronicoDto>("ConhecimentoTransporteEletronicoListaView", cte =>
                {
                    ChaveAcesso = cte.ChaveAcesso;
                    // The person validator rejects any PessoaDto with ConsumidorReservadoSistema
                    // set, and every change in the person re-raises Valido so the ficha's validity
                    // refreshes.
                    PessoaDetalheViewModel = new PessoaDetalheViewModel(cte.Remetente, dto => RaisePropertyChanged(() => Valido), new ValidateParameterPessoa<PessoaDto>(x => x.ConsumidorReservadoSistema == false, "Informe uma pessoa diferente do consumidor!", TipoPessoaCadastro.Emitente, HorizontalAlignment.Center), true);
                    PessoaDetalheViewModel.ProjectedAsViewModel();
                    // Raised once more after the projection so bindings see the projected person
                    // detail.
                    RaisePropertyChanged(() => PessoaDetalheViewModel);
                }, true);
            }
        }

        #endregion Propriedades de comando

        #region Propriedades

        [Required(AllowEmptyStrings = false, ErrorMessage = "O campo 'Chave de acesso' é obrigatório!")]
        public string ChaveAcesso
        {
            get { return GetProperty(() => ChaveAcesso); }
            set { SetProperty(() => ChaveAcesso, value); }
        }

        public PessoaDetalheViewModel PessoaDetalheViewModel
        {
            get { return GetProperty(() => PessoaDetalheViewModel); }
            set { SetProperty(() => PessoaDetalheViewModel, value); }
        }

        #endregion Propriedades

        public override void ProjectedAsViewModel()
        {
            ChaveAcesso = Dto.ChaveAcesso;
            // Same validator and Valido notification as the selection path, but seeded from
            // Dto.Emissor.
            PessoaDetalheViewModel = new PessoaDetalheViewModel(Dto.Emissor, dto => RaisePropertyChanged(() => Valido), new ValidateParameterPessoa<PessoaDto>(x => x.ConsumidorReservadoSistema == false, "Informe uma pessoa diferente do consumidor!", TipoPessoaCadastro.Emitente, HorizontalAlignment.Center), true);
            PessoaDetalheViewModel.ProjectedAsViewModel();
        }

        public override void AtualizarDto<T>(ref T dto)
        {
            var docAnteriorDto = dto as DocumentoAnteriorDto;

            // A dto of any other type, or null, leaves the call with no change.
            if (docAnteriorDto.IsNull())
            {
                return;
            }

            // ObterDto on the person detail supplies the Emissor written back.
            docAnteriorDto.Emissor = PessoaDetalheViewModel.ObterDto();
            docAnteriorDto.ChaveAcesso = ChaveAcesso;
        }
    }
}
