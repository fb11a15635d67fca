/*
 * Edit screen for a seller–client link, built wholly from the generic update base by naming the
 * DTO, the view model that edits it and the service contract it calls.
 */
#region Using

using MelriRa.Application.Main.Dto.Cadastros.RelacoesVendedorCliente;
using MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using Otus.Infraestrutura.ViewModels;

#endregion

namespace Otus.Modulo.RelacoesVendedorCliente.ViewModels
{
    public class RelacaoVendedorClienteFichaAtualizarViewModel : FichaBaseAtualizar<RelacaoVendedorClienteDto, RelacaoVendedorClienteViewModel, IRelacaoVendedorClienteModuleService>
    {
        public RelacaoVendedorClienteFichaAtualizarViewModel(IWService service)
            : base(service)
        {
        }
    }
}
