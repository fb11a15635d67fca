/*
 * Updates a TanqueDto through the inherited update workflow. After that save completes, it sends
 * the Id and Layout of DtoAtualizado to the auxiliary file service.
 */
using System.Threading.Tasks;
using MelriRa.Application.Main.Dto.Cadastros.PostosCombustiveis;
using MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using Otus.Infraestrutura.Interfaces;
using Otus.Infraestrutura.ViewModels;

namespace Otus.Modulo.TanquesBombasBicos.ViewModels
{
    public class TanqueFichaAtualizarViewModel : FichaBaseAtualizar<TanqueDto, TanqueViewModel, ITanqueModuleService>
    {
        private readonly IArquivoAuxiliarService _arquivoAuxiliarService;
        public TanqueFichaAtualizarViewModel(IWService service, IArquivoAuxiliarService arquivoAuxiliarService) : base(service)
        {
            _arquivoAuxiliarService = arquivoAuxiliarService;
        }

        protected override async Task Gravar()
        {
            // Awaiting first ensures the values are read after the save; an exception from the
            // base save skips the auxiliary file call.
            await base.Gravar();

            _arquivoAuxiliarService.AdicionarInformacaoPosto(DtoAtualizado.Id, DtoAtualizado.Layout);
        }
    }
}
