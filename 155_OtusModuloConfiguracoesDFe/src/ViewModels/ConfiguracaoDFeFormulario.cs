/*
 * Form for the server settings made of a single tab. The tab wraps a new GeralViewModel built over
 * the same DTO the form holds, and the tab list is handed to the base class as an array.
 */
using MelriRa.Application.Main.Dto.Auxiliares.Configuracoes;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using System.Collections.Generic;
using System.Linq;

namespace Otus.Modulo.ConfiguracoesDFe.ViewModels
{
    public class ConfiguracaoDFeFormulario : FormularioEntity<ConfiguracaoServidorDto>
    {
        public ConfiguracaoDFeFormulario(ConfiguracaoServidorDto dto)
            : base(dto)
        {
            var abas = new List<IAbaViewModelBase>
            {
                new GeralAbaViewModel(new GeralViewModel(Dto))
            };
            AdicionarAbasConfiguracao(abas);
        }

        private void AdicionarAbasConfiguracao(IEnumerable<IAbaViewModelBase> abas)
        {
            AdicionarProjetarAbas(abas.ToArray());
        }
    }
}
