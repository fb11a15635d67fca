/*
 * The update form for nutritional information adds no logic of its own. It is the generic update
 * base, typed to the nutritional DTO, its view model and its module service.
 */
using MelriRa.Application.Main.Dto.Cadastros.InformacoesNutricionais;
using MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using Otus.Infraestrutura.ViewModels;

namespace Otus.Modulo.ProdutosServicos.ViewModels.InformacoesNutricionais
{
    public class InformacaoNutricionalFichaAtualizarViewModel : FichaBaseAtualizar<InformacaoNutricionalDto, InformacaoNutricionalViewModel, IInformacaoNutricionalModuleService>
    {
        /// <summary>
        /// The service goes straight to the base, and this class keeps no state of its own.
        /// </summary>
        public InformacaoNutricionalFichaAtualizarViewModel(IWService service) : base(service) { }
    }
}
