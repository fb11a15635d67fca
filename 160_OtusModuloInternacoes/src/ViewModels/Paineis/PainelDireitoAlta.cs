/*
 * View model for a right-hand panel that records the Alta of an InternacaoDto. Preencher loads the
 * veterinarians, date and report into bindable properties. F7 asks for confirmation, builds an
 * AltaDto from those properties and saves the admission through the service channel. It then
 * leaves the panel and passes the server's returned copy to the left-hand
 * PainelEsquerdoInternacao, while closing instead passes the local Internacao. Both commands read
 * Internacao, so Preencher is expected to run before either is used.
 */
using System;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using DevExpress.Mvvm;
using Otus.Infraestrutura.Models;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Commands;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Application.Main.Dto.Auxiliares.Internacoes;
using MelriRa.Distributed.Wcf.Main.Contracts.AuxiliaresModulo;

namespace Otus.Modulo.Internacoes.ViewModels.Paineis
{
    public class PainelDireitoAlta : UpdateViewBindableBase, IPainel
    {
        #region Atributos
        /// <summary>
        /// Used only by Gravar, to open a channel to IInternacaoModuleService.
        /// </summary>
        private readonly IWService _service;
        /// <summary>
        /// Holds this panel; calling Voltar on it is how the panel is left, after a save, a refusal
        /// or a close.
        /// </summary>
        private readonly Seletor<IPainel> _seletorDireito;
        /// <summary>
        /// Supplies the PainelEsquerdoInternacao that receives the admission when this panel
        /// finishes.
        /// </summary>
        private readonly Seletor<IPainel> _seletorEsquerdo;

        #endregion
        #region Construtor
        public PainelDireitoAlta(IWService service, Seletor<IPainel> seletorDireito, Seletor<IPainel> seletorEsquerdo)
        {
            _service = service;
            _seletorDireito = seletorDireito;
            _seletorEsquerdo = seletorEsquerdo;
            Titulo = "Registro de alta";
            // PodeGravar is the can-execute check, so F7 stays disabled while Relatorio is null or
            // empty.
            F7Command = new AsyncCommand(Gravar, PodeGravar);
            FecharCommand = new DelegateCommand(FecharMethod);

        }

        #endregion
        #region Metodos
        private async Task Gravar()
        {
            try
            {
                // Any answer but Yes leaves the panel without touching Internacao or refreshing
                // the left panel.
                if (DialogoFactory.MostrarDialogoSimNao("Confirma o registro de alta?") != MessageBoxResult.Yes)
                {
                    _seletorDireito.Voltar();
                    return;
                }
                // Replaces any earlier Alta. With no list or no selection, Veterinario becomes a
                // PessoaDtoNull and VeterinarioReferencia an empty string, so neither is null.
                Internacao.Alta = new AltaDto()
                {
                    DataHora = DataHora,
                    Relatorio = Relatorio,
                    Veterinario = Veterinarios?.ItemSelecionado ?? new PessoaDtoNull(),
                    VeterinarioReferencia = Veterinarios?.ItemSelecionado?.Id ?? string.Empty,
                    Usuario = DadosSistema.NomeUsuario.ToStringOrEmpty()
                };
                // The returned InternacaoDto goes to the left panel, not the local one. If the
                // call throws, the catch shows the error and the panel stays open, but
                // Internacao.Alta already holds the edited values.
                InternacaoDto internacao = await _service.Canal<IInternacaoModuleService, Task<InternacaoDto>>((service) => service.AtualizarAsync(Internacao));
                _seletorDireito.Voltar();
                _seletorEsquerdo.Get<PainelEsquerdoInternacao>().AtualizarInternacao(internacao);
            }
            catch (Exception ex)
            {
                HelperException.ShowLastException(ex, "");
            }
        }

        /// <summary>
        /// Only the report text gates saving; the date and veterinarian are not checked.
        /// </summary>
        private bool PodeGravar()
        {
            return !string.IsNullOrEmpty(Relatorio);
        }
        /// <summary>
        /// Passes the local Internacao; after a failed save this carries the unsaved Alta written
        /// by Gravar.
        /// </summary>
        public void FecharMethod()
        {
            _seletorEsquerdo.Get<PainelEsquerdoInternacao>().AtualizarInternacao(Internacao);
            _seletorDireito.Voltar();
        }

        #endregion
        #region InterfacePainel
        /// <summary>
        /// Ao carregar o painel
        /// </summary>
        public void Preencher(InternacaoDto internacaoDto)
        {
            Internacao = internacaoDto;
            Veterinarios = new Lista<PessoaDto>();
            Veterinarios.Adicionar(internacaoDto.Veterinarios);
            // Preselects the veterinarian whose Id matches the admission's VeterinarioReferencia.
            Veterinarios.Posicionar(x => x.Id.Equals(internacaoDto.VeterinarioReferencia));
            // A DataHora of DateTime.MinValue means no Alta was recorded, so the form starts at
            // the current time; a recorded Alta shows its stored time. internacaoDto.Alta must not
            // be null here.
            DataHora = internacaoDto.Alta.DataHora == DateTime.MinValue ? DateTime.Now : internacaoDto.Alta.DataHora;
            Relatorio = internacaoDto.Alta.Relatorio;
        }
        #endregion

        #region Propriedades

        public InternacaoDto Internacao
        {
            get { return GetProperty(() => Internacao); }
            set { SetProperty(() => Internacao, value); }
        }

        public Lista<PessoaDto> Veterinarios
        {
            get { return GetProperty(() => Veterinarios); }
            set { SetProperty(() => Veterinarios, value); }
        }

        /// <summary>
        /// A new parameter is built on every read. A person picked in PessoaListaView is added to
        /// Veterinarios, and FocoNaCausa is then flipped through DormirAsync with 100. The
        /// validator accepts only people whose Fisica.Prescritor is exactly a PrescritorDto.
        /// </summary>
        public SelecaoValidacaoCommandParameter<PessoaDto> VeterinarioCommandParameter
        {
            get
            {
                return new SelecaoValidacaoCommandParameter<PessoaDto>("PessoaListaView",
                    pessoaDto =>
                    {
                        Veterinarios.Adicionar(pessoaDto);
                        DormirAsync(100, x => FocoNaCausa = !FocoNaCausa);
                    },
                    new ValidateParameterPessoa<PessoaDto>(pessoa => pessoa.Fisica.Prescritor.IsExactlyObject<PrescritorDto>(), "Selecione um cadastro do tipo 'Prescritor'!", TipoPessoaCadastro.Prescritor));
            }
        }
        public string Relatorio
        {
            get { return GetProperty(() => Relatorio); }
            set { SetProperty(() => Relatorio, value); }
        }
        /// <summary>
        /// Only the change matters, not the value; each flip raises a property change that a bound
        /// view can react to.
        /// </summary>
        public bool FocoNaCausa
        {
            get { return GetProperty(() => FocoNaCausa); }
            set { SetProperty(() => FocoNaCausa, value); }
        }

        public string Titulo
        {
            get { return GetProperty(() => Titulo); }
            set { SetProperty(() => Titulo, value); }
        }

        public DateTime DataHora
        {
            get { return GetProperty(() => DataHora); }
            set { SetProperty(() => DataHora, value); }
        }

        #endregion

        #region InterfacePainel
        public void Load() { }

        public void UnLoad() { }

        /// <summary>
        /// Always true, so this panel never blocks going back.
        /// </summary>
        public bool PodeVoltar()
        {
            return true;
        }
        public ICommand F7Command { get; set; }
        public ICommand FecharCommand { get; set; }

        #endregion

    }

}
