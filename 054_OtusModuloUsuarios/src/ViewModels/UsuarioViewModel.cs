/*
 * Edits a user record by copying UsuarioDto fields into bindable properties in
 * ProjectedAsViewModel and writing them back in AtualizarDto. The Nome, AcessoAlternativo and
 * Senha setters also write straight through to the Dto. The Nome and Senha setters copy their
 * values into static fields, which the static validators for AcessoAlternativo and SenhaConfirmada
 * read, so that state is shared by every instance. Fingerprint enrollment and removal run as async
 * commands through two injected delegates, and WPF image updates go back to the main thread
 * through ThreadPrincipal. The linked person is picked by search or list with a role check, and
 * emptying its name text drops the link.
 */
using DevExpress.Mvvm;
using Otus.Infraestrutura;
using Otus.Infraestrutura.Abstractions;
using Otus.Infraestrutura.Commands;
using Otus.Infraestrutura.Interfaces;
using Otus.Infraestrutura.Models;
using Otus.Infraestrutura.ViewModels;
using Otus.Modulo.Usuarios.Views;
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Application.Main.Dto.Cadastros.Usuarios;
using MelriRa.Infrastructure.Crosscutting.Attribute;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Model.Sistemas;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Commands;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Service;
using MelriRa.Infrastructure.Crosscutting.ViewModel;
using System;
using System.ComponentModel.DataAnnotations;
using System.Linq.Expressions;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media.Imaging;
using MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo;

namespace Otus.Modulo.Usuarios.ViewModels
{
    public class UsuarioViewModel :
        ViewModelAtivoBase<UsuarioDto>,
        IViewModelPrincipal, IViewModelTitulo
    {
        /// <summary>
        /// Supplies the id for a new fingerprint. It is null when either of the first two
        /// constructors is used, and CadastrarImpressaoDigital then does nothing.
        /// </summary>
        private readonly Func<long> _obterSequenciaImpressaoDigital;
        /// <summary>
        /// The factory is invoked on every use. CadastrarImpressaoDigital calls it separately to
        /// subscribe, enroll and unsubscribe, so these calls pair up only when it returns the same
        /// instance.
        /// </summary>
        private readonly Func<IImpressaoDigitalService> _obterImpressaoDigitalService;

        public event EventHandler<bool> AlterouUsaFarmaciaPopularEvent;
        public event EventHandler<bool> AlterouUsaDigiWebEvent;

        public UsuarioViewModel()
        { }

        public UsuarioViewModel(UsuarioDto dto)
            : base(dto)
        { }

        /// <summary>
        /// Only this constructor creates the three commands. With the other constructors those
        /// command properties stay null unless they are assigned from outside.
        /// </summary>
        public UsuarioViewModel(UsuarioDto dto,
            Func<long> obterSequenciaImpressaoDigital,
            Func<IImpressaoDigitalService> obterImpressaoDigitalService)
            : base(dto)
        {
            _obterSequenciaImpressaoDigital = obterSequenciaImpressaoDigital;
            _obterImpressaoDigitalService = obterImpressaoDigitalService;
            CadastrarImpressaoDigitalCommand = new AsyncCommand(CadastrarImpressaoDigital, PodeCadastrarImpressaoDigital);
            RemoverImpressaoDigitalCommand = new AsyncCommand(RemoverImpressaoDigital, PodeRemoverImpressaoDigital);
            RemoverPessoaCommand = new DelegateCommand(RemoverPessoa, PodeRemoverPessoa);
        }

        /// <summary>
        /// False when no service factory was given. The null check covers only the delegate, not
        /// the service it returns.
        /// </summary>
        public bool UtilizaLeitorBiometrico
            => DadosSistema.IsAdministrador
            && (_obterImpressaoDigitalService?.Invoke().UtilizaLeitorBiometrico ?? false);

        /// <summary>
        /// PessoaDtoNull marks "no person linked", so removal is offered only when a real PessoaDto
        /// is set.
        /// </summary>
        private bool PodeRemoverPessoa() => !Pessoa.Is<PessoaDtoNull>();
        private void RemoverPessoa()
        {
            // Setting Pessoa runs its callback, which copies the null object's Nome into
            // PessoaNome, so the text is emptied explicitly afterwards.
            // RemoverPessoaQuandoNomeApagado then finds PessoaDtoNull already set and does
            // nothing.
            Pessoa = new PessoaDtoNull();
            PessoaNome = string.Empty;
        }

        public bool MostrarCheckboxFarmaciaPopular
        {
            get { return GetProperty(() => MostrarCheckboxFarmaciaPopular); }
            set { SetProperty(() => MostrarCheckboxFarmaciaPopular, value); }
        }

        public bool MostrarCheckboxDigiWeb
        {
            get { return GetProperty(() => MostrarCheckboxDigiWeb); }
            set { SetProperty(() => MostrarCheckboxDigiWeb, value); }
        }

        public bool UsaFarmaciaPopular
        {
            get { return GetProperty(() => UsaFarmaciaPopular); }
            set
            {
                // The event fires on every assignment, even when SetProperty left the value
                // unchanged, unlike UsaDigiWeb.
                SetProperty(() => UsaFarmaciaPopular, value);
                OnAlterouUsaFarmaciaPopularEvent(UsaFarmaciaPopular);
            }
        }

        /// <summary>
        /// The custom attribute rejects negative values, so 0 is the lowest valid limit.
        /// </summary>
        [NaoPermitirValorMenorZero(ErrorMessage = "O 'Percentual de limite de desconto' não pode ser menor que zero.")]
        public decimal LimiteDesconto
        {
            get { return GetProperty(() => LimiteDesconto); }
            set { SetProperty(() => LimiteDesconto, value); }
        }

        /// <summary>
        /// Re-evaluated on each read with no change notification. True when the current user may
        /// run any of the three listed roles.
        /// </summary>
        public bool MostrarLimiteDesconto
        {
            get
            {
                return DadosSistema.PodeExecutarFuncao(
                    typeof(Gerencial),
                    typeof(Administrador),
                    typeof(AdministradorIndustria)
                );
            }
        }

        /// <summary>
        /// A new parameter is built on every read. Choosing a person from the list view assigns
        /// Pessoa, which in turn fills PessoaNome.
        /// </summary>
        public ISelecaoCommandParameter PessoaCommandParameter
            => new SelecaoValidacaoCommandParameter<PessoaDto>
            (
                "PessoaListaView",
                pessoa => Pessoa = pessoa,
                ValidacaoPessoa
            );

        /// <summary>
        /// Accepts a person whose physical-person data flags at least one of the five roles. The
        /// combined flags restrict the lookup to physical persons and employees.
        /// </summary>
        private ValidateParameterPessoa<PessoaDto> ValidacaoPessoa
            => new ValidateParameterPessoa<PessoaDto>
            (
                (x) => x.Fisica.Vendedor.IsVendedor
                    || x.Fisica.Tecnico.IsTecnico
                    || x.Fisica.Frentista.IsFrentista
                    || x.Fisica.Entregador.IsEntregador
                    || x.Fisica.ColaboradorIndustria.IsColaboradorIndustria,
                "Selecione uma pessoa do tipo 'Técnico', 'Vendedor', 'Frentista', 'Entregador' ou 'Colaborador da indústria!",
                TipoPessoaCadastro.PessoaFisica | TipoPessoaCadastro.Funcionario,
                HorizontalAlignment.Center
            );

        public ICommand PesquisarPessoaCommand
            => new DelegateCommand<ICommand>(PesquisarPessoa);

        /// <summary>
        /// Uses the typed PessoaNome as the search text. navegarCommand.Execute is handed over so
        /// the search can navigate, and the same role validation as the list selection applies.
        /// </summary>
        private async void PesquisarPessoa(ICommand navegarCommand)
            => await PesquisaPessoa.ExecutarAsync(
                PessoaNome,
                TipoPessoaCadastro.PessoaFisica | TipoPessoaCadastro.Funcionario,
                x => Pessoa = x,
                navegarCommand.Execute,
                true,
                ValidacaoPessoa
            );

        /// <summary>
        /// Keeps the link in step with the text: once the name text is emptied, a real person is
        /// replaced by the null object. IsNotNull guards the case where Pessoa was never set.
        /// </summary>
        private void RemoverPessoaQuandoNomeApagado()
        {
            if (PessoaNome.IsNullOrEmpty() && Pessoa.IsNotNull() && Pessoa.IsNot<PessoaDtoNull>())
            {
                Pessoa = new PessoaDtoNull();
            }
        }
        [Required(AllowEmptyStrings = false, ErrorMessage = "O campo 'Nome' é obrigatório.")]
        public string Nome
        {
            get { return GetProperty(() => Nome); }
            // AtualizarNome runs only when the value changes. It updates Dto.Nome and the shared
            // _nome used by VerificarAcessoAlternativo.
            set { SetProperty(() => Nome, value, AtualizarNome); }
        }
        /// <summary>
        /// Validated against the Nome most recently set on any instance, through the static _nome.
        /// </summary>
        [CustomValidation(typeof(UsuarioViewModel), "VerificarAcessoAlternativo", ErrorMessage = "O Nome de usuário deve ser diferente do acesso alternativo.")]
        public string AcessoAlternativo
        {
            get { return GetProperty(() => AcessoAlternativo); }
            set { SetProperty(() => AcessoAlternativo, value, AtualizarAcessoAlternativo); }
        }
        [Required(AllowEmptyStrings = false, ErrorMessage = "O campo 'Senha' é obrigatório.")]
        public string Senha
        {
            get { return GetProperty(() => Senha); }
            set { SetProperty(() => Senha, value, AtualizarSenha); }
        }
        /// <summary>
        /// Required rejects null. VerificarSenha then compares the value with the last Senha set on
        /// any instance.
        /// </summary>
        [Required(ErrorMessage = "Confirme a senha.")]
        [CustomValidation(typeof(UsuarioViewModel), "VerificarSenha", ErrorMessage = "A senha não é igual a confirmação.")]
        public string SenhaConfirmada
        {
            get { return GetProperty(() => SenhaConfirmada); }
            set { SetProperty(() => SenhaConfirmada, value); }
        }
        public PessoaDto Pessoa
        {
            get { return GetProperty(() => Pessoa); }
            // The callback copies the person's name into PessoaNome. If that name is empty,
            // RemoverPessoaQuandoNomeApagado immediately replaces the person just set with
            // PessoaDtoNull.
            set { SetProperty(() => Pessoa, value, () => { PessoaNome = Pessoa.Nome; }); }
        }
        public string PessoaNome
        {
            get { return GetProperty(() => PessoaNome); }
            set { SetProperty(() => PessoaNome, value, RemoverPessoaQuandoNomeApagado); }
        }
        public bool UsuarioNaoPrecisaAbrirTurno
        {
            get { return GetProperty(() => UsuarioNaoPrecisaAbrirTurno); }
            set { SetProperty(() => UsuarioNaoPrecisaAbrirTurno, value); }
        }
        /// <summary>
        /// Static, so every UsuarioViewModel shares the last value written by AtualizarNome.
        /// </summary>
        static string _nome;
        /// <summary>
        /// A blank value always passes. Otherwise a case-sensitive match fails: with _nome "maria",
        /// "maria" fails and "Maria" passes. The empty message defers to the attribute's
        /// ErrorMessage.
        /// </summary>
        public static ValidationResult VerificarAcessoAlternativo(object value, ValidationContext context)
        {
            if (!string.IsNullOrWhiteSpace(value?.ToString()))
            {
                if (value.ToString() == _nome)
                {
                    return new ValidationResult(string.Empty);
                }
            }
            return ValidationResult.Success;
        }
        static string _senha;
        /// <summary>
        /// Null passes here and is left to Required. With _senha "abc", "abd" fails and "abc"
        /// passes.
        /// </summary>
        public static ValidationResult VerificarSenha(object value, ValidationContext context)
        {
            if (value != null && value.ToString() != _senha)
            {
                return new ValidationResult(string.Empty);
            }
            return ValidationResult.Success;
        }

        public bool UsaDigiWeb
        {
            get { return GetProperty(() => UsaDigiWeb); }
            set
            {
                // The callback, and so the event, runs only when the value actually changes.
                SetProperty(() => UsaDigiWeb, value, () =>
                {
                    OnAlterouUsaDigiWebEvent(UsaDigiWeb);
                });
            }
        }

        /// <summary>
        /// Plain auto-properties with no change notification, so the bindings are not refreshed
        /// when the commands change them.
        /// </summary>
        public string ImpressaoDigitalTemplate { get; set; }

        public long ImpressaoDigitalId { get; set; }

        /// <summary>
        /// Name and alternate access are editable only while Dto.IsTransient() is true.
        /// </summary>
        public bool PodeAlterarNomeAcessoAlternativo => Dto.IsTransient();
        
        public override void ProjectedAsViewModel()
        {
            // The background check also writes MostrarCheckboxDigiWeb, as does a later line here,
            // so the final value depends on which write happens last.
            VerificarConfiguracaoDashboard();
            Ativo = Dto.Ativo;
            Nome = Dto.Nome;
            UsuarioNaoPrecisaAbrirTurno = Dto.UsuarioNaoPrecisaAbrirTurno;
            AcessoAlternativo = Dto.AcessoAlternativo;
            // Senha is assigned before SenhaConfirmada so _senha already holds the password when
            // the confirmation is validated. Both come from Dto.Senha, so they start equal.
            Senha = Dto.Senha;
            SenhaConfirmada = Dto.Senha;
            Pessoa = Dto.Pessoa;
            // Shown only in pharmacy systems and only when UsuarioAdministrador is exactly the
            // null object.
            MostrarCheckboxFarmaciaPopular = DadosSistema.IsFarmacia && Dto.UsuarioAdministrador.IsExactlyObject<UsuarioAdministradorDtoNull>();
            MostrarCheckboxDigiWeb = Dto.UsuarioAdministrador.IsExactlyObject<UsuarioAdministradorDtoNull>();
            UsaFarmaciaPopular = Dto.UsuarioFarmaciaPopular.IsExactlyObject<UsuarioFarmaciaPopularDto>();
            // Fingerprint fields load only when a template exists. Otherwise they keep their
            // previous values, which are 0 and null on a fresh instance.
            if (!string.IsNullOrWhiteSpace(Dto.ImpressaoDigitalTemplate))
            {
                ImpressaoDigitalTemplate = Dto.ImpressaoDigitalTemplate;
                ImpressaoDigitalId = Dto.ImpressaoDigitalId;
                ImagemImpressaoDigital = HelperImage.Decompress(Dto.ImpressaoDigitalBytes).ToBitmapSource();
            }
            // Hides the reader message panel, which is visible only during enrollment.
            MensagemVisivel = false;
            UsaDigiWeb = Dto.DigiWeb.IsNot<UsuarioDigiWebDtoNull>();
            LimiteDesconto = Dto.LimiteDesconto;
        }

        /// <summary>
        /// A dto that is not a UsuarioDto is left untouched, and the base update is skipped too.
        /// </summary>
        public override void AtualizarDto<T>(ref T dto)
        {
            var usuarioDto = dto as UsuarioDto;
            if (usuarioDto == null)
            {
                return;
            }
            usuarioDto.Ativo = Ativo;
            usuarioDto.Nome = Nome;
            usuarioDto.UsuarioNaoPrecisaAbrirTurno = UsuarioNaoPrecisaAbrirTurno;
            usuarioDto.AcessoAlternativo = AcessoAlternativo;
            usuarioDto.Senha = Senha;
            usuarioDto.Pessoa = Pessoa;
            // When UsaFarmaciaPopular is true, the dto's existing UsuarioFarmaciaPopular is kept
            // as is.
            if (!UsaFarmaciaPopular)
            {
                usuarioDto.UsuarioFarmaciaPopular = new UsuarioFarmaciaPopularDtoNull();
            }
            usuarioDto.ImpressaoDigitalId = ImpressaoDigitalId;
            // A missing template is stored as an empty string rather than null.
            usuarioDto.ImpressaoDigitalTemplate = ImpressaoDigitalTemplate.ToStringEmptyWhenNull();
            usuarioDto.ImpressaoDigitalBytes = ImagemImpressaoDigital.Compress();
            // Turning DigiWeb on writes a new empty UsuarioDigiWebDto, replacing any DigiWeb data
            // the dto held.
            usuarioDto.DigiWeb = UsaDigiWeb ? new UsuarioDigiWebDto() : (UsuarioDigiWebDto)new UsuarioDigiWebDtoNull();
            usuarioDto.LimiteDesconto = LimiteDesconto;
            base.AtualizarDto(ref usuarioDto);
        }

        /// <summary>
        /// Runs on a separate thread so the service call does not block loading. It first hides the
        /// checkbox and asks the service only for users that are neither administrators nor
        /// pharmacy-program users. Any exception is swallowed, which leaves the checkbox hidden.
        /// </summary>
        private void VerificarConfiguracaoDashboard()
        {
            var threadUsuario = new Thread(() =>
            {
                try
                {
                    MostrarCheckboxDigiWeb = false;
                    if (Dto.UsuarioAdministrador.IsExactlyObject<UsuarioAdministradorDtoNull>() && Dto.UsuarioFarmaciaPopular.IsExactlyObject<UsuarioFarmaciaPopularDtoNull>())
                    {
                        MostrarCheckboxDigiWeb = DadosSistema.GetService().Canal<IUsuarioModuleService, bool>(service => service.IsDashboardHabilitado());
                    }
                }
                catch (Exception) { }
            });
            threadUsuario.Start();
        }

        protected virtual void OnAlterouUsaFarmaciaPopularEvent(bool e)
        {
            AlterouUsaFarmaciaPopularEvent?.Invoke(this, e);
        }
        public string Mensagem
        {
            get { return GetProperty(() => Mensagem); }
            set { SetProperty(() => Mensagem, value); }
        }

        public bool MensagemVisivel
        {
            get { return GetProperty(() => MensagemVisivel); }
            set { SetProperty(() => MensagemVisivel, value); }
        }

        public BitmapSource ImagemImpressaoDigital
        {
            get { return GetProperty(() => ImagemImpressaoDigital); }
            set { SetProperty(() => ImagemImpressaoDigital, value); }
        }

        /// <summary>
        /// Enrollment needs an administrator role and no fingerprint yet, which ImpressaoDigitalId
        /// == 0 signals.
        /// </summary>
        private bool PodeCadastrarImpressaoDigital()
            => DadosSistema.PodeExecutarFuncao(typeof(Administrador), typeof(AdministradorIndustria)) && ImpressaoDigitalId == 0;

        private Task CadastrarImpressaoDigital()
        {
            // A missing delegate or a zero id ends the command at once with a completed task and
            // no loader or message.
            var idImpressaoDigital = _obterSequenciaImpressaoDigital?.Invoke() ?? 0;
            if (idImpressaoDigital == 0)
            {
                return Task.CompletedTask;
            }
            // Runs on the thread pool. The reader messages are subscribed before Cadastrar so
            // prompts reach Mensagem while the call blocks.
            return Task.Run(() =>
            {
                LoaderProcessoService.MostrarLoader("Cadastrando impressão digital...");
                MensagemVisivel = true;
                _obterImpressaoDigitalService.Invoke().MensagemEvent += LeitorBiometricoOnMensagemEvent;
                return _obterImpressaoDigitalService.Invoke().Cadastrar(idImpressaoDigital);
            }).ContinueWith((task) =>
            {
                // Runs whether or not enrollment failed, so the loader and the message handler are
                // always cleaned up.
                LoaderProcessoService.EsconderLoader();
                _obterImpressaoDigitalService.Invoke().MensagemEvent -= LeitorBiometricoOnMensagemEvent;
                MensagemVisivel = false;
                // On failure the exception is shown, the fingerprint fields stay unchanged and the
                // command stays available.
                if (task.IsFaulted)
                {
                    task.Exception.ShowLastException();
                    return;
                }
                var impressaoDigital = task.Result;
                ImpressaoDigitalTemplate = impressaoDigital.Template;
                ImpressaoDigitalId = impressaoDigital.Id;
                // The BitmapSource is created on the main thread because WPF image objects belong
                // to the thread that creates them.
                ThreadPrincipal.Executar(() =>
                {
                    ImagemImpressaoDigital = impressaoDigital.ImpressaoDigital.Bytes.ToBitmapSource();
                });
            });
        }

        /// <summary>
        /// Reader messages can arrive on any thread, so the bound Mensagem is updated through
        /// ThreadPrincipal.
        /// </summary>
        private void LeitorBiometricoOnMensagemEvent(object sender, string mensagem)
        {
            ThreadPrincipal.Executar(() => { Mensagem = mensagem; });
        }

        /// <summary>
        /// Removal is offered only while a fingerprint id is set.
        /// </summary>
        private bool PodeRemoverImpressaoDigital()
            => DadosSistema.PodeExecutarFuncao(typeof(Administrador), typeof(AdministradorIndustria)) && ImpressaoDigitalId > 0;

        private Task RemoverImpressaoDigital()
        {
            return Task.Run(() =>
            {
                LoaderProcessoService.MostrarLoader("Processando...");
                // Removes by the current id. The local fields are not touched until the call
                // succeeds.
                _obterImpressaoDigitalService.Invoke().Remover(ImpressaoDigitalId);
            }).ContinueWith((task) =>
            {
                LoaderProcessoService.EsconderLoader();
                if (task.IsFaulted)
                {
                    task.Exception.ShowLastException();
                    return;
                }
                // Resetting the id to 0 makes PodeCadastrarImpressaoDigital true again and
                // PodeRemoverImpressaoDigital false.
                ImpressaoDigitalTemplate = null;
                ImpressaoDigitalId = 0;
                ThreadPrincipal.Executar(() =>
                {
                    ImagemImpressaoDigital = null;
                });
            });
        }

        public ICommand RemoverImpressaoDigitalCommand { get; set; }

        public ICommand CadastrarImpressaoDigitalCommand { get; set; }

        public ICommand RemoverPessoaCommand { get; set; }

        /// <summary>
        /// The form is built from the Dto, which already holds the name and password edits through
        /// the setter callbacks.
        /// </summary>
        public IFormulario CriarFormulario()
            => new UsuarioFormulario(Dto);

        #region IViewModelTitulo
        public string ToTituloFicha()
            => "Usuário";
        #endregion IViewModelTitulo

        public string ToTituloLista()
            => "Usuários";

        protected virtual void OnAlterouUsaDigiWebEvent(bool e)
        {
            AlterouUsaDigiWebEvent?.Invoke(this, e);
        }

        private void AtualizarNome()
        {
            // Writes through so Dto.Nome follows edits before AtualizarDto runs. _nome feeds the
            // alternate-access validation.
            Dto.Nome = Nome;
            _nome = Nome;
        }

        private void AtualizarAcessoAlternativo()
        {
            Dto.AcessoAlternativo = AcessoAlternativo;
        }

        private void AtualizarSenha()
        {
            // Also updates the shared _senha that VerificarSenha compares against.
            Dto.Senha = Senha;
            _senha = Senha;
        }
    }
}
