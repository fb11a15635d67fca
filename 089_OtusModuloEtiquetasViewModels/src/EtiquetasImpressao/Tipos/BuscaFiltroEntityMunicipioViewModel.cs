/*
 * Label search by municipality. Picking a municipality in MunicipioListaView starts a service
 * query for active people whose principal address lies in it, then adds the people returned as
 * label rows.
 */
using MelriRa.Infrastructure.Crosscutting.Dto.Cadastros.Municipios;
using MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo;
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Commands;
using System.Collections.Generic;
using System.Threading.Tasks;
using System;

namespace Otus.Modulo.Etiquetas.ViewModels.EtiquetasImpressao.Tipos
{
  public class BuscaFiltroEntityMunicipioViewModel : BuscaFiltroViewModel<MunicipioDto>
  {
    public BuscaFiltroEntityMunicipioViewModel()
        : base("MunicipioListaView") { }

    public override ISelecaoCommandParameter SelecaoCommand()
    {
      var comando = new SelecaoCommandParameter<MunicipioDto, IPessoaModuleService, Task<IEnumerable<PessoaDto>>>(View, dto =>
      {
        DescricaoReferencia = dto.Nome;
        // The first lambda records the chosen name and returns the query to run. The IBGE code is
        // passed to the service as a string.
        return service => service.PesquisarAtivosPorEnderecoPrincipalAsync(dto.CodigoIbge.ToString());
      }, async resultado =>
      {
        // The second lambda awaits the service result and adds those people. It does not clear
        // DadosTemporarios beforehand.
        IEnumerable<PessoaDto> resultadoTratado = await resultado;
        AdicionarItensTemporarios(resultadoTratado);
      }, true);

      return comando;
    }
  }
}
