/*
 * Maps the setting that plays an alert sound with important messages onto a boolean field and
 * writes it back into the client configuration. The field starts checked, and ProjectedAsViewModel
 * overwrites it from the stored configuration when there is one. AtualizarDto then stores a
 * configuration rebuilt from the field.
 */
using MelriRa.Application.Main.Dto.Auxiliares.Configuracoes;
using MelriRa.Infrastructure.Crosscutting.Config;
using Otus.Infraestrutura.ViewModels;
using Otus.Infraestrutura.ViewModels.Tipos;

namespace Otus.Modulo.Configuracoes.ViewModels
{
    public class SomAlertaViewModel : ViewModelDtoBase<ConfiguracaoSomAlerta>
    {
        public BoleanoViewModel TocarSomAlerta { get; protected set; }
        
        public SomAlertaViewModel(ConfiguracaoSomAlerta configuracaoSomAlerta) : base(configuracaoSomAlerta)
        {
            TocarSomAlerta = new BoleanoViewModel(new BoleanoDto { Titulo = "Emitir alerta sonoro ao exibir mensagens importantes", Valor = true });
        }

        public override void ProjectedAsViewModel()
        {
            // Without a stored configuration the field keeps its default of true.
            if (Dto == null)
                return;

            TocarSomAlerta.Valor = Dto.TocarSomAlerta;
        }

        public override void AtualizarDto<T>(ref T dto)
        {
            (dto as ConfiguracaoDto)?.ConfiguracaoClient.SetarTocarSomAlerta(RetornarConfiguracaoSomAlerta());
        }

        public ConfiguracaoSomAlerta RetornarConfiguracaoSomAlerta()
        {
            return ConfiguracaoSomAlerta.Criar().ComTocarSomAlerta(TocarSomAlerta.Valor);
        }
    }
}
