/*
 * Turns a chosen UF into a person filter in two stages. The first callback records the UF's text
 * and returns a service query. The second awaits that query and adds the returned people to the
 * temporary data.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo;
using MelriRa.Infrastructure.Crosscutting.Dto.Cadastros.UFs;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Commands;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Modulo.Etiquetas.ViewModels.EtiquetasImpressao.Tipos
{
    public class BuscaFiltroEntityUfViewModel : BuscaFiltroViewModel<UFDto>
    {
        public BuscaFiltroEntityUfViewModel()
            : base("UFListaView")
        {
        }

        public override ISelecaoCommandParameter SelecaoCommand()
        {
            return new SelecaoCommandParameter<UFDto, IPessoaModuleService, Task<IEnumerable<PessoaDto>>>
            (View, dto =>
            {
                DescricaoReferencia = dto.ToText;
                // Active people are searched by principal address, using the UF's IBGE code
                // converted to a string.
                return service => service.PesquisarAtivosPorEnderecoPrincipalAsync(dto.CodigoIbge.ToString());
            }, async resultado =>
            {
                var pessoa = await resultado;
                AdicionarItensTemporarios(pessoa);
            }, true);
        }
    }
}
