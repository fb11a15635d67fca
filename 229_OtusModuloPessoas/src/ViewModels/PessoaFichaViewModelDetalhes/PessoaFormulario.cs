/*
 * Acts as the form view model for a person record: it wraps a PessoaDto, builds the main person
 * tab and rebuilds the auxiliary tabs whenever the person type changes. The PessoaViewModel gets
 * three callbacks from here (duplicate-document permission, Simples Nacional percentage and
 * IMendes subscription), and this class listens to its type-change event. Each new TipoPessoa is
 * then listened to for client toggles, which add or remove the credit, cashback and credit-service
 * tabs. Credit and cashback view models receive delegates that call IPessoaModuleService through
 * _service.Canal, so every server call goes through the injected service. Dispose detaches the
 * handler attached in the constructor.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using MelriRa.Application.Main.Dto.Auxiliares.Autorizacoes;
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Module;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Right;
using MelriRa.Infrastructure.Crosscutting.Service.IMendes.Classes.Base.CadastroClientes;
using MelriRa.Infrastructure.Crosscutting.ViewModel;
using Otus.Infraestrutura.Interfaces;
using Otus.Infraestrutura.Models;
using Otus.Infraestrutura.ViewModels.CamposPersonalizado;
using Otus.Modulo.Pessoas.ViewModels.PessoaFichaViewModelDetalhes.Anexos;
using Otus.Modulo.Pessoas.ViewModels.PessoaFichaViewModelDetalhes.CreditosServicos;
using Otus.Modulo.Pessoas.ViewModels.PessoaFichaViewModelDetalhes.Pessoas;
using Otus.Modulo.Pessoas.ViewModels.PessoaFichaViewModelDetalhes.Pessoas.TiposPessoa;
using Otus.Modulo.Pessoas.ViewModels.PessoaFichaViewModelDetalhes.Segmentacoes;
using Otus.Modulo.Pessoas.ViewModels.PessoaFichaViewModelDetalhes.Veiculos;
using Otus.Modulo.Pessoas.ViewModels.PessoaFichaViewModelDetalhes.Creditos;
using Otus.Modulo.Pessoas.ViewModels.PessoaFichaViewModelDetalhes.Cashback;
using Prism.Modularity;
using Model = MelriRa.Infrastructure.Crosscutting.Model;
namespace Otus.Modulo.Pessoas.ViewModels.PessoaFichaViewModelDetalhes
{
    public class PessoaFormulario : FormularioEntity<PessoaDto>
    {
        private readonly IAutenticacaoService _autenticacaoService;

        private readonly PessoaViewModel _pessoaViewModel;
        
        private readonly IWService _service;

        private readonly IImpressoraNaoFiscalService _impressoraNaoFiscalService;

        /// <summary>
        /// Public field, unlike the other dependencies; it is handed to the credit and
        /// credit-service view models so they can navigate.
        /// </summary>
        public readonly NavigationBase _navigation;
        private readonly IModuleManager _moduleManager;


        /// <summary>
        /// The dependencies are stored before PessoaViewModel is created because the callbacks
        /// passed to it use them. The type-change handler is attached only after PessoaViewModel is
        /// built, so an event raised inside its constructor would not reach this form.
        /// </summary>
        public PessoaFormulario(PessoaDto dto, IAutenticacaoService autenticacaoService, IWService service, IImpressoraNaoFiscalService impressoraNaoFiscalService, IModuleManager moduleManager, NavigationBase navigation)
            : base(dto)
        {
            _autenticacaoService = autenticacaoService;
            _service = service;
            _impressoraNaoFiscalService = impressoraNaoFiscalService;
            _navigation = navigation;
            _moduleManager = moduleManager;

            _pessoaViewModel = new PessoaViewModel(Dto, PermitirDocumentoDuplicado, AplicarPercentualSimplesNacional, AssinarServicoIMendes);
            _pessoaViewModel.AlterouTipoPessoaEvent += PessoaViewModelOnAlterouTipoPessoaEvent;
            AdicionarProjetarAbas(new PessoaAbaViewModel(_pessoaViewModel));
        }

        /// <summary>
        /// Passed to PessoaViewModel as a delegate, so the permission check against the current
        /// authentication instance runs again each time it is invoked rather than once at
        /// construction.
        /// </summary>
        private AutorizacaoDto PermitirDocumentoDuplicado()
        {
            return _autenticacaoService.Instancia.VerificarPermissao<Pessoa, PermitirDocumentoDuplicado>();
        }

        /// <summary>
        /// Rebuilds the auxiliary tabs for the newly chosen person type. A null type leaves the
        /// current tabs untouched.
        /// </summary>
        private void PessoaViewModelOnAlterouTipoPessoaEvent(object sender, TipoPessoa tipoPessoa)
        {
            if (tipoPessoa.IsNull())
                return;

            // Copying into a list first lets RemoverAba change Abas without breaking the
            // enumeration. Only tabs deriving from AbaAuxiliarViewModelBase are removed; any other
            // tab stays.
            Abas.OfType<AbaAuxiliarViewModelBase>()
                .ToListEmptyWhenNull()
                .ForEach(o => RemoverAba(o));

            AdicionarProjetarAbas(tipoPessoa.Abas.ToArray());

            // The same list object is given to both the vehicle and the vehicle-set view models,
            // so both work on one shared collection.
            var veiculos = Dto.Veiculos.ToList();
            AdicionarProjetarAbas(new VeiculoAbaViewModel(new VeiculoViewModel(veiculos)));
            AdicionarProjetarAbas(new ConjuntoAbaViewModel(new ConjuntoViewModel(Dto.Conjuntos.ToList(), veiculos)));

            // Custom fields and segmentation appear only when the running system is Gerencial,
            // Administrador or AdministradorIndustria.
            if (DadosSistema.PodeExecutarFuncao(typeof(Model.Sistemas.Gerencial), typeof(Model.Sistemas.Administrador), typeof(Model.Sistemas.AdministradorIndustria)))
            {
                AdicionarProjetarAbas(new PersonalizadoAbaViewModel(new PersonalizadoViewModel(Dto.Personalizado)));
                AdicionarProjetarAbas(new SegmentacaoAbaViewModel(new SegmentacaoViewModel(Dto.Segmentacao)));
            }

            // Removing before adding keeps one subscription if the same TipoPessoa instance is
            // selected again; otherwise each re-selection would add another handler and fire the
            // tab updates more than once.
            tipoPessoa.AlterouTipoPessoaEvent -= TipoPessoaOnAlterouTipoPessoaEvent;
            tipoPessoa.AlterouTipoPessoaEvent += TipoPessoaOnAlterouTipoPessoaEvent;
            // A ClienteDtoNull client counts as "not a client", so these calls remove the client
            // tabs instead of adding them.
            AdicionarAbaCreditos(Dto.Cliente.IsNot<ClienteDtoNull>());
            AdicionarAbaCashback(Dto.Cliente.IsNot<ClienteDtoNull>());
            AdicionarAbaCreditoServico(Dto.Cliente.IsNot<ClienteDtoNull>());
            AdicionarProjetarAbas(new PessoaAnexosAbaViewModel(new PessoaAnexosViewModel(Dto, _service)));
        }

        /// <summary>
        /// Fires when the type's client flag toggles. True adds each missing client tab; false
        /// removes the existing ones.
        /// </summary>
        private void TipoPessoaOnAlterouTipoPessoaEvent(object sender, bool isCliente)
        {
            AdicionarAbaCreditos(isCliente);
            AdicionarAbaCashback(isCliente);
            AdicionarAbaCreditoServico(isCliente);
        }

        /// <summary>
        /// Adds the credit-service tab at most once and removes it when the person stops being a
        /// client. Nothing happens for a transient Dto or outside the three administrative systems.
        /// </summary>
        private void AdicionarAbaCreditoServico(bool isCliente)
        {
            if (Dto.IsTransient())
                return;

            if (!DadosSistema.PodeExecutarFuncao(typeof(Model.Sistemas.Gerencial), typeof(Model.Sistemas.Administrador), typeof(Model.Sistemas.AdministradorIndustria)))
                return;

            // The All check prevents a duplicate tab when the flag is reported as true more than
            // once. InserirProjetarAba is called with false here, unlike AdicionarProjetarAbas
            // used for the other tabs.
            if (isCliente && Abas.All(x => !(x is CreditoServicoAbaViewModel)))
            {
                InserirProjetarAba(new CreditoServicoAbaViewModel(new CreditoServicoViewModel(Dto.CreditosServicos, _pessoaViewModel, _navigation, _impressoraNaoFiscalService)), false);
            }
            else if (!isCliente)
            {
                RemoverAba(Abas.FirstOrDefault(aba => aba is CreditoServicoAbaViewModel));
            }
        }

        /// <summary>
        /// Same add-once/remove rule as the credit-service tab. Here the system check passes either
        /// for the three administrative systems or when additional module 106 is present.
        /// </summary>
        private void AdicionarAbaCreditos(bool isCliente)
        {
            if (Dto.IsTransient())
                return;

            if (!DadosSistema.PodeExecutarFuncao(typeof(Model.Sistemas.Gerencial), typeof(Model.Sistemas.Administrador), typeof(Model.Sistemas.AdministradorIndustria))
                && !DadosSistema.ContemModuloAdicional(106))
                return;

            if (isCliente && Abas.All(x => !(x is CreditoAbaViewModel)))
            {
                // CreditoViewModel receives the four service delegates below, so it loads, clears,
                // receives and adds client credit without holding the service itself.
                InserirProjetarAba(new CreditoAbaViewModel(new CreditoViewModel(Dto, ObterItensCreditoDebitoCliente, ZerarCreditoCliente, GerarRecebimentoCreditoCliente, AdicionarCreditoCliente, _impressoraNaoFiscalService, _navigation)), false);
            }
            else if (!isCliente)
            {
                RemoverAba(Abas.FirstOrDefault(aba => aba is CreditoAbaViewModel));
            }
        }

        /// <summary>
        /// Unlike the credit tabs, cashback has no transient or system check, so it is toggled
        /// purely by isCliente.
        /// </summary>
        private void AdicionarAbaCashback(bool isCliente)
        {
            if (isCliente && Abas.All(x => !(x is CashbackAbaViewModel)))
            {
                InserirProjetarAba(new CashbackAbaViewModel(new CashbackViewModel(Dto, ObterItensCreditoDebitoCashback, ZerarCashbackCliente, AdicionarCashbackCliente, _impressoraNaoFiscalService)), false);
            }
            else if (!isCliente)
            {
                RemoverAba(Abas.FirstOrDefault(aba => aba is CashbackAbaViewModel));
            }
        }

        /// <summary>
        /// Callback for PessoaViewModel. The loader is hidden in finally, so it disappears whether
        /// the service call succeeds or throws. Errors are shown to the user and not rethrown, and
        /// the confirmation appears only on success.
        /// </summary>
        private void AplicarPercentualSimplesNacional(string uf, decimal percentualSimplesNacional, string tributacaoEstadualReferencia)
        {
            try
            {
                LoaderProcessoService.MostrarLoader("Alterando percentuais");
                _service.Canal<ITributacaoEstadualModuleService>(service => service.AplicarPercentualSimplesNacional(uf, percentualSimplesNacional, tributacaoEstadualReferencia));
                DialogoFactory.MostrarDialogoConfirma("Concluído!", false, HorizontalAlignment.Center);
            }
            catch (Exception e)
            {
                HelperException.ShowLastException(e, "", false, false);
            }
            finally
            {
                LoaderProcessoService.EsconderLoader();
            }
        }

        /// <summary>
        /// Each of these thin delegates opens a call through _service.Canal on IPessoaModuleService
        /// and returns its result unchanged. The async ones await the returned Task so failures
        /// surface to the caller.
        /// </summary>
        private IEnumerable<ItemCreditoDebitoClienteDto> ObterItensCreditoDebitoCliente(string pessoaId)
        {
            return _service.Canal<IPessoaModuleService, IEnumerable<ItemCreditoDebitoClienteDto>>(s => s.ObterItensCreditoDebitoCliente(pessoaId));
        }

        /// <summary>
        /// Clears the client's credit balance on the server for the given person id.
        /// </summary>
        private async Task ZerarCreditoCliente(string pessoaId)
        {
            await _service.Canal<IPessoaModuleService, Task>(s => s.ZerarCreditosCliente(pessoaId));
        }

        private ItemCreditoDebitoClienteDto GerarRecebimentoCreditoCliente(ItemCreditoDebitoClienteDto dto)
        {
            return _service.Canal<IPessoaModuleService, ItemCreditoDebitoClienteDto>(s => s.GerarRecebimentoCreditoCliente(dto));
        }

        /// <summary>
        /// Awaits the server-side task and returns the created credit item.
        /// </summary>
        private async Task<ItemCreditoDebitoClienteDto> AdicionarCreditoCliente(ItemCreditoDebitoClienteDto dto)
        {
            return await _service.Canal<IPessoaModuleService, Task<ItemCreditoDebitoClienteDto>>(s => s.AdicionarItemCreditoCliente(dto));
        }

        private IEnumerable<ItemCreditoDebitoCashbackDto> ObterItensCreditoDebitoCashback(string pessoaId)
        {
            return _service.Canal<IPessoaModuleService, IEnumerable<ItemCreditoDebitoCashbackDto>>(s => s.ObterItensCreditoDebitoCashback(pessoaId));
        }

        /// <summary>
        /// Clears the cashback balance for the given person id.
        /// </summary>
        private async Task ZerarCashbackCliente(string pessoaId)
        {
            await _service.Canal<IPessoaModuleService, Task>(s => s.ZerarCashbackCliente(pessoaId));
        }

        private async Task AdicionarCashbackCliente(ItemCreditoDebitoCashbackDto dto)
        {
            await _service.Canal<IPessoaModuleService, Task>(s => s.AdicionarItemCashbackCliente(dto));
        }

        /// <summary>
        /// Builds an IMendes customer record from ToDto, a snapshot of the current form state, and
        /// sends it asynchronously. Status "N" and the observation text are fixed. Nested values
        /// such as EnderecoPrincipal.Municipio.UF and Juridica.Emitente.IMendes are read directly,
        /// so each must be present in the snapshot.
        /// </summary>
        private void AssinarServicoIMendes()
        {
            LoaderProcessoService.MostrarLoader("Processando...");
            var pessoaDto = ToDto<PessoaDto>();
            var cadastroCliente = CadastroCliente
                .Criar()
                .ComCnpjCpf(pessoaDto.CpfCnpj)
                .ComRazaoSocial(pessoaDto.Nome)
                .ComEndereco(pessoaDto.EnderecoPrincipal.Logradouro)
                .ComNumero(pessoaDto.EnderecoPrincipal.Numero)
                .ComBairro(pessoaDto.EnderecoPrincipal.Bairro)
                .ComCidade(pessoaDto.EnderecoPrincipal.Municipio.Nome)
                .ComUf(pessoaDto.EnderecoPrincipal.Municipio.UF.Sigla)
                .ComCep(pessoaDto.EnderecoPrincipal.Cep)
                .ComTelefone(pessoaDto.TelefonePrincipal.Numero)
                .ComResponsavel(pessoaDto.Juridica.NomeDoResponsavel)
                .ComEmail(pessoaDto.EmailPrincipal.Endereco)
                .ComValorImplantacao(pessoaDto.Juridica.Emitente.IMendes.ValorImplantacao)
                .ComValorMensalidade(pessoaDto.Juridica.Emitente.IMendes.ValorMensalidade)
                .ComStatus("N")
                .ComObservacoes("Propriedade da Revenda")
                .ComRegimeTributario(pessoaDto.Juridica.Emitente.IMendes.CodigoFaixa)
                .ComTipoAtividade(pessoaDto.Juridica.Emitente.IMendes.TipoAtividade)
                .ComWhatsApp(pessoaDto.TelefoneWhatsApp.Numero)
                .ComCnaeCaracTrib(pessoaDto.Juridica.Emitente.IMendes.CnaeCaracTrib)
                .ComSubstitutoDoIcms(pessoaDto.Juridica.Emitente.IMendes.SubstitutoDoIcms)
                .ComRevenda(Revenda.Criar()
                    .ComCnpjCpf(pessoaDto.Juridica.Emitente.IMendes.CnpjRevenda)
                    .ComNome(pessoaDto.Juridica.Emitente.IMendes.RazaoSocialRevenda)
                    .ComEmail(pessoaDto.Juridica.Emitente.IMendes.EmailRevenda)
                    .ComFone(pessoaDto.Juridica.Emitente.IMendes.TelefoneRevenda));

            // AssinarServico returns a Task. The continuation runs off the UI thread, so all UI
            // work is marshalled through ThreadPrincipal.Executar.
            DadosSistema.GetService()
                .Canal<IIMendesModuleService, Task<MelriRa.Infrastructure.Crosscutting.Service.IMendes.Classes.Retorno.StatusCliente.StatusCliente>>(x => x.AssinarServico(cadastroCliente)).ContinueWith(task =>
                {
                    ThreadPrincipal.Executar(() =>
                    {
                        // The loader is hidden before the outcome is checked, so it closes on both
                        // success and failure.
                        LoaderProcessoService.EsconderLoader();
                        if (task.IsFaulted)
                        {
                            HelperException.ShowLastException(task.Exception, "", false, false);
                            return;
                        }
                        // A completed call can still be unsuccessful. In that case the server's
                        // mensagem is shown instead of the success text.
                        DialogoFactory.MostrarDialogoConfirma(task.Result.sucesso ? "Serviço assinado com sucesso" : task.Result.mensagem, false, HorizontalAlignment.Center);
                    });
                });
        }

        public override void Dispose()
        {
            // Detaching this handler stops PessoaViewModel from calling back into a disposed form.
            // It runs before base.Dispose.
            _pessoaViewModel.AlterouTipoPessoaEvent -= PessoaViewModelOnAlterouTipoPessoaEvent;
            base.Dispose();
        }
    }
}
