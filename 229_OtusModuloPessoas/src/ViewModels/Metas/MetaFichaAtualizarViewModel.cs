/*
 * Update-record ficha for monthly goals. It binds MetaDto, MetaViewModel and IMetaModuleService to
 * FichaBaseAtualizar and hands the given IWService to the base.
 */
using MelriRa.Application.Main.Dto.Cadastros.Metas;
using MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using Otus.Infraestrutura.ViewModels;

namespace Otus.Modulo.Pessoas.ViewModels.Metas
{
    public class MetaFichaAtualizarViewModel : FichaBaseAtualizar<MetaDto, MetaViewModel, IMetaModuleService>
    {
        public MetaFichaAtualizarViewModel(IWService service) : base(service)
        {
        }
    }
}
