/*
 * Records a patient's death for a hospitalization in the right panel. Preencher copies the
 * hospitalization's veterinarians, any existing death data and a date into bindable fields. F7
 * runs Gravar, enabled only when PodeGravar allows it: after a yes/no confirmation it builds a new
 * ObitoDto from those fields, saves the hospitalization through IInternacaoModuleService, pushes
 * the result to the left panel and closes. Declining closes without saving, and FecharMethod
 * closes after handing the unsaved Internacao to the left panel.
 */
using System;
using System.Linq.Expressions;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using DevExpress.Mvvm;
using MelriRa.Application.Main.Dto.Auxiliares.Internacoes;
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Distributed.Wcf.Main.Contracts.AuxiliaresModulo;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Commands;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using Otus.Infraestrutura.Models;

namespace Otus.Modulo.Internacoes.ViewModels.Paineis
{
    public class PainelDireitoObito : UpdateViewBindableBase, IPainel
    {
        private readonly IWService _service;
        private readonly Seletor<IPainel> _seletorDireito;
        private readonly Seletor<IPainel> _seletorEsquerdo;

        public PainelDireitoObito(IWService service, Seletor<IPainel> seletorDireito,
            Seletor<IPainel> seletorEsquerdo)
        {
            _service = service;
            _seletorDireito = seletorDireito;
            _seletorEsquerdo = seletorEsquerdo;
            Titulo = "Registro de óbito";
            F7Command = new AsyncCommand(Gravar, PodeGravar);
            FecharCommand = new DelegateCommand(FecharMethod);
        }

        private async Task Gravar()
        {
            try
            {
                // Any answer other than Yes closes the panel with nothing sent and Internacao left
                // unchanged.
                if (DialogoFactory.MostrarDialogoSimNao("Confirma o registro de óbito?") !=
                    MessageBoxResult.Yes)
                {
                    _seletorDireito.Voltar();
                    return;
                }

              

                // The veterinarian and its reference Id both come from the list's selected item,
                // so a veterinarian is expected to be selected before saving.
                Internacao.Obito = new ObitoDto()
                {
                    DataHora = DataHora,
                    Causa = Causa,
                    Relatorio = Relatorio,
                    Veterinario = Veterinarios.ItemSelecionado,
                    VeterinarioReferencia = Veterinarios.ItemSelecionado.Id,
                    Usuario = DadosSistema.NomeUsuario.ToStringOrEmpty()
                };

                // The left panel is fetched before the await and then refreshed with the
                // hospitalization the service returns, not the local copy, before the right panel
                // closes.
                var painel = _seletorEsquerdo.Get<PainelEsquerdoInternacao>();

                var result = await _service.Canal<IInternacaoModuleService, Task<InternacaoDto>>(
                    service => service.AtualizarAsync(Internacao));
                painel.AtualizarInternacao(result); 

                _seletorDireito.Voltar();
            }
            catch (Exception e)
            {
                e.ShowLastException();
            }
        }

        private bool PodeGravar()
        {
            // Only Causa and Relatorio gate the command; date and veterinarian are not checked.
            // For example, Causa "parada" with an empty Relatorio gives false.
            return !string.IsNullOrEmpty(Causa) && !string.IsNullOrEmpty(Relatorio);
        }

        public void FecharMethod()
        {
            _seletorEsquerdo.Get<PainelEsquerdoInternacao>().AtualizarInternacao(Internacao);
            _seletorDireito.Voltar();
        }

        public void Preencher(InternacaoDto internacaoDto)
        {
            Internacao = internacaoDto;
            // A fresh list on each fill, so veterinarians added by an earlier selection do not
            // carry over; the item whose Id equals VeterinarioReferencia becomes the positioned
            // one.
            Veterinarios = new Lista<PessoaDto>();
            Veterinarios.Adicionar(internacaoDto.Veterinarios);
            Veterinarios.Posicionar(x => x.Id.Equals(internacaoDto.VeterinarioReferencia));
            // DateTime.MinValue marks a death not yet recorded, so the form starts at the current
            // time; otherwise the stored time is kept. Obito must be non-null here.
            DataHora = internacaoDto.Obito.DataHora == DateTime.MinValue
                ? DateTime.Now
                : internacaoDto.Obito.DataHora;
            Causa = internacaoDto.Obito.Causa;
            Relatorio = internacaoDto.Obito.Relatorio;
        }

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
        /// A new parameter is built on each read. When a person is picked in the list view, it is
        /// added to Veterinarios, and FocoNaCausa is toggled 100 ms later so its value changes and
        /// notifies every time.
        /// </summary>
        public SelecaoCommandParameter<PessoaDto> VeterinarioCommandParameter
        {
            get
            {
                return
                    new SelecaoCommandParameter<PessoaDto>("PessoaListaView",
                        pessoaDto =>
                        {
                            Veterinarios.Adicionar(pessoaDto);
                            DormirAsync(100, x => { FocoNaCausa = !FocoNaCausa; });
                        },true);
            }
        }

        public string Causa
        {
            get { return GetProperty(() => Causa); }
            set
            {
                SetProperty(() => Causa, value);
              
               
            }
        }

        public string Relatorio
        {
            get { return GetProperty(() => Relatorio); }
            set
            {
                SetProperty(() => Relatorio, value);
                
               
            }
        }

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

        /// <summary>
        /// Load and UnLoad do nothing for this panel.
        /// </summary>
        public void Load()
        {
        }

        public void UnLoad()
        {
        }

        public bool PodeVoltar()
        {
            return true;
        }

        public ICommand F7Command { get; set; }
        public ICommand FecharCommand { get; set; }
    }
}
