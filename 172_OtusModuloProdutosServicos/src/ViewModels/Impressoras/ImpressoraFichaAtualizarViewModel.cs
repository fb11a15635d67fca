/*
 * The update form for printers. It binds ImpressoraDto, ImpressoraViewModel and
 * IImpressoraModuleService to FichaBaseAtualizar and passes the IWService through, adding no
 * behaviour of its own.
 */
using MelriRa.Application.Main.Dto.Cadastros.Grupos;
using MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using Otus.Infraestrutura.ViewModels;

namespace Otus.Modulo.ProdutosServicos.ViewModels.Impressoras
{
    public class ImpressoraFichaAtualizarViewModel : FichaBaseAtualizar<ImpressoraDto, ImpressoraViewModel, IImpressoraModuleService>
    {
        public ImpressoraFichaAtualizarViewModel(IWService service)
            : base(service)
        {
        }
    }
}
