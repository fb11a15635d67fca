/*
 * Edits one on/off setting that controls use of a biometric reader. The constructor defaults it to
 * false, ProjectedAsViewModel copies the stored value when a Dto exists, and AtualizarDto writes a
 * freshly built ConfiguracaoLeitorBiometrico into the client configuration.
 */
using MelriRa.Application.Main.Dto.Auxiliares.Configuracoes;
using MelriRa.Infrastructure.Crosscutting.Config;
using Otus.Infraestrutura.ViewModels;
using Otus.Infraestrutura.ViewModels.Tipos;

namespace Otus.Modulo.Configuracoes.ViewModels
{
    public class LeitorBiometricoViewModel : ViewModelDtoBase<ConfiguracaoLeitorBiometrico>
    {
        public LeitorBiometricoViewModel(ConfiguracaoLeitorBiometrico configuracaoLeitorBiometrico)
            : base(configuracaoLeitorBiometrico)
        {
            UtilizarLeitorBiometrico = new BoleanoViewModel(new BoleanoDto
                                                            {
                                                                Titulo = "Utilizar leitor biométrico",
                                                                Valor = false
                                                            });
        }

        public BoleanoViewModel UtilizarLeitorBiometrico { get; protected set; }

        public override void ProjectedAsViewModel()
        {
            if (Dto == null) return;

            // With a null Dto the default false from the constructor remains.
            UtilizarLeitorBiometrico.Valor = Dto.UtilizarLeitorBiometrico;
        }

        public override void AtualizarDto<T>(ref T dto)
        {
            var cds = dto as ConfiguracaoDto;
            // Always writes a configuration, including when the reader is off; a
            // non-ConfiguracaoDto argument writes nothing.
            cds?.ConfiguracaoClient.SetarLeitorBiometrico(RetornarConfiguracaoLeitorBiometrico());
        }

        public ConfiguracaoLeitorBiometrico RetornarConfiguracaoLeitorBiometrico()
        {
            return ConfiguracaoLeitorBiometrico.Criar().ComUtilizaLeitorBiometrico(UtilizarLeitorBiometrico.Valor);
        }
    }
}
