/*
 * Drives a scale over a serial link chosen from the client configuration. Inicializar ends any
 * previous connection, creates a brand-specific IBalancaFactory through Criar, applies the serial
 * settings through Configurar and opens communication. The factory is kept for LerPeso and
 * TerminarComunicacao. TestarComunicacao runs the same path on a separate, short-lived factory, so
 * the active one is untouched. Reads run on a worker task.
 */
#region Usings

using MelriRa.Infrastructure.Crosscutting.Balanca.Classes;
using MelriRa.Infrastructure.Crosscutting.Balanca.Classes.Bematech;
using MelriRa.Infrastructure.Crosscutting.Balanca.Classes.Elgin;
using MelriRa.Infrastructure.Crosscutting.Balanca.Classes.Filizola;
using MelriRa.Infrastructure.Crosscutting.Balanca.Classes.Systel;
using MelriRa.Infrastructure.Crosscutting.Balanca.Classes.Alnolor;
using MelriRa.Infrastructure.Crosscutting.Balanca.Types;
using MelriRa.Infrastructure.Crosscutting.Config;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using Otus.Infraestrutura.Interfaces;
using System;
using System.Threading.Tasks;
using MelriRa.Infrastructure.Crosscutting.Balanca.Classes.Urano;
using MelriRa.Infrastructure.Crosscutting.Balanca.Classes.Welmy;
using MelriRa.Infrastructure.Crosscutting.Balanca.Interfaces;

#endregion

namespace Otus.Infraestrutura.Services
{
    public class BalancaService : IBalancaService
    {
        private readonly IConfiguracaoClientService _configuracaoClientService;
        /// <summary>
        /// Null until Inicializar succeeds, and set back to null when no scale is configured.
        /// </summary>
        private IBalancaFactory _balancaFactory;

        public BalancaService(IConfiguracaoClientService configuracaoClientService)
        {
            _configuracaoClientService = configuracaoClientService;
        }

        public int ObterTimeOut()
        {
            int? time = _configuracaoClientService.ObterConfiguracao().Balanca?.Serial?.TempoLimiteDeEspera;
            // Falls back to 3 when there is no scale section, no serial section or no timeout.
            if (!time.HasValue)
                return 3;
            return (int)time;
        }

        public async Task<ResultadoBalanca> LerPeso()
        {
            return await Task.Factory.StartNew(() =>
            {
                // Without an initialized scale, the result has weight 0 and null captured text.
                var peso = _balancaFactory?.LerPeso() ?? 0;
                return new ResultadoBalanca(_balancaFactory?.PesoLido, peso);
            });
        }

        public void TerminarComunicacao()
        {
            _balancaFactory.TerminarComunicacao();
        }

        public void Inicializar(bool isAutoAtendimento = false)
        {
            // Finaliza a comunicação da balança antiga
            _balancaFactory?.TerminarComunicacao();

            var balanca = _configuracaoClientService.ObterConfiguracao()?.Balanca;
            if (balanca == null || !balanca.BalancaConfigurada)
            {
                _balancaFactory = null;
                return;
            }

            _balancaFactory = Criar(balanca);
            Configurar(_configuracaoClientService.ObterConfiguracao().Balanca, _balancaFactory);
            _balancaFactory.IniciarComunicacao(isAutoAtendimento);
        }

        private IBalancaFactory Criar(ConfiguracaoBalanca balanca)
        {
            // An unparseable brand or Nenhum is rejected; a valid brand without a case below
            // reaches default and also throws.
            if (!Enum.TryParse(balanca.Marca, out BalancaTipo.Marcas marca) || marca == BalancaTipo.Marcas.Nenhum)
            {
                throw new Exception("Configuração da balança inválida");
            }

            // If the model does not parse, modelo keeps the enum's default value and is passed on
            // as is.
            Enum.TryParse(balanca.Modelo, out BalancaTipo.Modelos modelo);
            switch (marca)
            {
                case BalancaTipo.Marcas.Urano:
                    return new BalancaFactory<Urano>(modelo);
                case BalancaTipo.Marcas.Alnolor:
                    // Alnolor and Systel always get Modelos.Nenhum, whatever model is configured.
                    return new BalancaFactory<Alnolor>(BalancaTipo.Modelos.Nenhum);
                case BalancaTipo.Marcas.Filizola:
                    return new BalancaFactory<Filizola>(modelo);
                case BalancaTipo.Marcas.Bematech:
                    return new BalancaFactory<Bematech>(modelo);
                case BalancaTipo.Marcas.Elgin:
                    return new BalancaFactory<Elgin>(modelo);
                case BalancaTipo.Marcas.Welmy:
                    return new BalancaFactory<Welmy>(modelo);
                case BalancaTipo.Marcas.Systel:
                    return new BalancaFactory<Systel>(BalancaTipo.Modelos.Nenhum);
                default:
                    throw new Exception("(Balança) Marca não implementada");
            }
        }

        /// <summary>
        /// Copies the serial settings one to one; balanca.Serial must not be null.
        /// </summary>
        private void Configurar(ConfiguracaoBalanca balanca, IBalancaFactory balancaFactory)
        {
            balancaFactory.Porta = balanca.Serial.Porta;
            balancaFactory.BaudRate = balanca.Serial.BitsPorSegundo;
            balancaFactory.DataBits = balanca.Serial.BitsDeDado;
            balancaFactory.Parity = balanca.Serial.RetornarParity();
            balancaFactory.StopBits = balanca.Serial.RetornarStopBits();
            balancaFactory.TimeOut = balanca.Serial.TempoLimiteDeEspera;
        }

        public async Task<ResultadoBalanca> TestarComunicacao(ConfiguracaoBalanca balanca)
        {
            return await Task.Factory.StartNew(() =>
            {
                // Errors from Criar or Configurar occur outside the try and surface through the
                // returned task.
                var balancaFactory = Criar(balanca);
                Configurar(balanca, balancaFactory);
                try
                {
                    balancaFactory?.IniciarComunicacao();
                    var peso = balancaFactory?.LerPeso() ?? 0;
                    return new ResultadoBalanca(balancaFactory?.PesoLido, peso);
                }
                finally
                {
                    // Runs even when opening or reading throws, so a test does not leave the port
                    // open.
                    balancaFactory?.TerminarComunicacao();
                }
            });
        }
    }
}
