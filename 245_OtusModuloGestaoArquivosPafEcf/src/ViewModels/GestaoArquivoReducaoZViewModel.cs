/*
 * Holds the Redução Z tab's choices: the ECF manufacturing numbers of the logged-in point of sale,
 * and the two selection modes PorCrz and PorData, which both write into this view model's Dto.
 * ProjectedAsViewModel must run before AtualizarDto or Dispose, because it is where both lists are
 * created. AtualizarDto writes the selected number into the DTO and then lets only the selected
 * mode fill its own fields.
 */
using System.Linq;
using MelriRa.Infrastructure.Crosscutting.Model;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using Otus.Infraestrutura.ViewModels;
using Otus.Infraestrutura.Models;

namespace Otus.Modulo.GestaoArquivosPafEcf.ViewModels
{
    public class GestaoArquivoReducaoZViewModel : ViewModelDtoBase<ArquivoReducaoZ>, IViewModelPrincipal
    {
        public GestaoArquivoReducaoZViewModel()
            : base(new ArquivoReducaoZ())
        {
        }

        public Lista<string> NumerosFabricacaoEcf { get; set; }
        
        public Lista<IViewModelDtoBase> OpcoesTipo
        {
            get { return GetProperty(() => OpcoesTipo); }
            set { SetProperty(() => OpcoesTipo, value); }
        }

        public override void ProjectedAsViewModel()
        {
            NumerosFabricacaoEcf = new Lista<string>();
            // Each ECF of the logged-in point of sale contributes its NumeroFabricacao, and the
            // first one is preselected.
            NumerosFabricacaoEcf.Adicionar(DadosSistema.EmpresaLogada.PontoDeVenda.Ecfs.Select(x=>x.NumeroFabricacao));
            NumerosFabricacaoEcf.PosicionarNoPrimeiro();

            OpcoesTipo = new Lista<IViewModelDtoBase>();
            // Both options share the same Dto instance, so switching between them edits one DTO.
            OpcoesTipo.Adicionar(new PorCrz(Dto), new PorData(Dto));
            foreach (var item in OpcoesTipo.Itens)
                item.ProjectedAsViewModel();

            OpcoesTipo.PosicionarNoPrimeiro();
        }

        public  override void AtualizarDto<T>(ref T dto)
        {
            var dtoRefinado = dto as ArquivoReducaoZ;

            dtoRefinado.NumeroFabricacao = NumerosFabricacaoEcf.ItemSelecionado;

            // Only the selected mode writes its fields; PorData, for example, sets the dates and
            // clears isPorCrz.
            OpcoesTipo.ItemSelecionado.AtualizarDto(ref dtoRefinado);
        }

        #region Implementação de interfaces

        /// <summary>
        /// No form is created here; the ficha view model builds GestaoArquivoPafEcfFormulario
        /// itself.
        /// </summary>
        public IFormulario CriarFormulario()
        {
            return null;
        }
        public string ToTituloLista()
        {
            return string.Empty;
        }

        public string ToTituloFicha()
        {
            return "Gestão Arquivo PAF-ECF";
        }

        #endregion

        public override void Dispose()
        {
            NumerosFabricacaoEcf.Dispose();
            base.Dispose();
        }
    }
}
