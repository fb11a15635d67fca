/*
 * Looks up products flagged as changed for the logged-in company through the IMendes API.
 * Consultar first loads the company's person record over WCF and checks the client's IMendes
 * status by its CpfCnpj. Only when that check succeeds does it post a send/receive request with
 * the CpfCnpj and state abbreviation. It stores the reply in Alterado, which raises change
 * notifications for the bound view. Any failure is shown to the user rather than rethrown, and the
 * loader is shown at the start and hidden at the end.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Otus.Infraestrutura.Models;
using Otus.Infraestrutura.ViewModels;
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Service.IMendes;
using MelriRa.Infrastructure.Crosscutting.Service.IMendes.Classes.Base;
using MelriRa.Infrastructure.Crosscutting.Service.IMendes.Classes.Base.EnviaRecebeDados;
using MelriRa.Infrastructure.Crosscutting.Service.IMendes.Classes.Retorno.EnviarReceberDados.Alterados;
using MelriRa.Infrastructure.Crosscutting.Service.IMendes.Classes.Retorno.StatusCliente;
using MelriRa.Infrastructure.Crosscutting.ViewModel;

namespace Otus.Modulo.ConsultasProdutoIMendes.ViewModels
{
    public class ConsultarProdutosAlteradosViewModel : ViewModelDtoBase<Alterado>
    {
        private readonly ApiIMendesService _apiIMendesService;

        public ConsultarProdutosAlteradosViewModel(ApiIMendesService apiIMendesService)
            : base(default(Alterado))
        {
            _apiIMendesService = apiIMendesService;
        }

        /// <summary>
        /// Does nothing, because the bound data comes from Consultar.
        /// </summary>
        public override void ProjectedAsViewModel()
        {
        }

        /// <summary>
        /// Returns true no matter what data is loaded.
        /// </summary>
        public override bool Valido
        {
            get { return true; }
        }

        public Alterado Alterado
        {
            get { return GetProperty(() => Alterado); }
            set { SetProperty(() => Alterado, value); }
        }

        public async Task Consultar(IWService service)
        {
            try
            {
                ThreadPrincipal.Executar(() => LoaderProcessoService.MostrarLoader("Consultando produtos alterados..."));

                // Fetches the logged-in company by DadosSistema.EmpresaLogada.Id; its CpfCnpj and
                // principal address supply both API calls below.
                var emitente = service.Canal<IPessoaModuleService, PessoaDto>(x => x.ObterPessoaPorId(DadosSistema.EmpresaLogada.Id));
                StatusCliente statusCliente = await _apiIMendesService.GetAsync<StatusCliente>(IMendesGetStatusCliente.Criar().ComCnpj(emitente.CpfCnpj));
                // Throwing here skips the product request and sends the status message to the
                // catch block, which shows it.
                if (!statusCliente.sucesso)
                    throw new Exception(statusCliente.mensagem);

                // The state sent is the UF Sigla of the principal address's municipality.
                Alterado = await _apiIMendesService.PostAsync<Alterado>(IMendesPostEnviaRecebeDados.Criar().ComDados(Alterados.Criar().ComCnpj(emitente.CpfCnpj).ComUf(emitente.EnderecoPrincipal.Municipio.UF.Sigla)), "application/json");
                // An empty product list is not an error; the user sees the reply header's message
                // instead.
                if (!Alterado.produto.Any())
                {
                    DialogoFactory.MostrarDialogoConfirma(Alterado.cabecalho.mensagem, false);
                }
            }
            catch (Exception ex)
            {
                HelperException.ShowLastException(ex);
            }
            finally
            {
                // Runs on success and on failure, so the loader is hidden even when the status
                // check throws.
                ThreadPrincipal.Executar(LoaderProcessoService.EsconderLoader);
            }
        }
    }
}
