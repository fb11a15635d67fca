/*
 * Offers two independent build-and-save pairs, one for Configuracao and one for
 * ConfiguracaoServidor. Each pair handles a single Persistent wrapper rather than a list, and each
 * Montar result type matches its Salvar parameter.
 */
using System.Threading.Tasks;
using TalriBex.Framework.Models;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.ConfiguracoesServidor;

namespace TalriBex.Framework.Services.Interfaces
{
    public interface IMontarConfiguracaoService
    {
        Task<Persistent<Configuracao>> MontarConfiguracao();
        Task SalvarConfiguracao(Persistent<Configuracao> configuracao);
        Task<Persistent<ConfiguracaoServidor>> MontarConfiguracaoServidor();
        Task SalvarConfiguracaoServidor(Persistent<ConfiguracaoServidor> configuracaoServidor);
    }
}
