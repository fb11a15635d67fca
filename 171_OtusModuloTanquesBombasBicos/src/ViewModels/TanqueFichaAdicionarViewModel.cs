/*
 * Creates a TanqueDto through the inherited add workflow. Once the save completes, it passes the
 * Id and Layout of DtoAtualizado to the auxiliary file service.
 */
using System;
using System.Threading.Tasks;
using MelriRa.Application.Main.Dto.Cadastros.PostosCombustiveis;
using MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using Otus.Infraestrutura.Interfaces;
using Otus.Infraestrutura.ViewModels;

namespace Otus.Modulo.TanquesBombasBicos.ViewModels
{
    public class TanqueFichaAdicionarViewModel : FichaBaseAdicionar<TanqueDto, TanqueViewModel, ITanqueModuleService>
    {
        private readonly IArquivoAuxiliarService _arquivoAuxiliarService;
        public TanqueFichaAdicionarViewModel(IWService service, IArquivoAuxiliarService arquivoAuxiliarService) : base(service)
        {
            _arquivoAuxiliarService = arquivoAuxiliarService;
        }

        protected override async Task Gravar()
        {
            // The save is awaited first, so DtoAtualizado is read only after it finishes; if the
            // base save throws, the auxiliary file call never runs.
            await base.Gravar();

            _arquivoAuxiliarService.AdicionarInformacaoPosto(DtoAtualizado.Id, DtoAtualizado.Layout);
        }
    }
}
