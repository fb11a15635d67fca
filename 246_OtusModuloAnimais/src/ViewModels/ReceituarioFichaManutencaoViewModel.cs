/*
 * Edits one prescription. ProjectedAsViewModel copies the ReceituarioDto into bindable properties,
 * loads the active veterinarians and starts an empty medicine entry form. AtualizarDto writes
 * those properties back before handing off to the base class. AdicionarCommand moves each medicine
 * from the MedicamentoReceituario entry form into the Medicamentos list, and RemoverCommand takes
 * an item out, optionally loading it back into the form first. The veterinarian list is rebuilt on
 * each load or selection, and its selection-changed event keeps VeterinarioNome in step, while
 * ImprimirCommand builds a report from the passed DTO and the animal held in _animalDto.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using Otus.Infraestrutura.Models;
using Otus.Infraestrutura.ViewModels;
using Otus.Modulo.Animais.Reports;
using DevExpress.Mvvm;
using DevExpress.XtraReports.UI;
using MelriRa.Application.Main.Dto.Cadastros.Animais;
using MelriRa.Application.Main.Dto.Cadastros.Doses;
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Application.Main.Dto.Cadastros.TipoAdministracao;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Commands;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Module;
using MelriRa.Infrastructure.Crosscutting.Right;

namespace Otus.Modulo.Animais.ViewModels
{
    public class ReceituarioFichaManutencaoViewModel : FichaManutencaoDetalheBase<ReceituarioDto>
    {
        /// <summary>
        /// The animal the prescription belongs to, read only by Imprimir; with the one-argument
        /// constructor it stays null until SetarAnimal is called.
        /// </summary>
        private AnimalDto _animalDto;

        /// <summary>
        /// Leaves the animal unset, so Imprimir passes null to the report unless SetarAnimal runs
        /// first.
        /// </summary>
        public ReceituarioFichaManutencaoViewModel(ReceituarioDto baseDto)
            : base(baseDto)
        {
            AdicionarCommand = new DelegateCommand(Adicionar, PodeAdicionar);
            RemoverCommand = new DelegateCommand<object>(Remover, PodeRemover);
            ImprimirCommand = new DelegateCommand<object>(Imprimir, PodeImprimir);
        }

        public ReceituarioFichaManutencaoViewModel(ReceituarioDto baseDto, AnimalDto animalDto)
            : base(baseDto)
        {
            _animalDto = animalDto;
            AdicionarCommand = new DelegateCommand(Adicionar, PodeAdicionar);
            RemoverCommand = new DelegateCommand<object>(Remover, PodeRemover);
            ImprimirCommand = new DelegateCommand<object>(Imprimir, PodeImprimir);
        }

        /// <summary>
        /// Points to Dto after projection and to the DTO last written by AtualizarDto.
        /// </summary>
        public ReceituarioDto DtoAtualizado
        {
            get { return GetProperty(() => DtoAtualizado); }
            set { SetProperty(() => DtoAtualizado, value); }
        }

        public Lista<MedicamentoReceituarioDto> Medicamentos
        {
            get { return GetProperty(() => Medicamentos); }
            set { SetProperty(() => Medicamentos, value); }
        }

        public MedicamentoReceituarioViewModel MedicamentoReceituario
        {
            get { return GetProperty(() => MedicamentoReceituario); }
            set { SetProperty(() => MedicamentoReceituario, value); }
        }

        public Lista<PessoaDto> Veterinarios
        {
            get { return GetProperty(() => Veterinarios); }
            set { SetProperty(() => Veterinarios, value); }
        }

        /// <summary>
        /// The Required attribute rejects null or empty text, which is why ObterVeterinarios and
        /// the selection handler keep this filled from the selected veterinarian.
        /// </summary>
        [Required(AllowEmptyStrings = false, ErrorMessage = "O campo 'Veterinário' é obrigatório.")]
        public string VeterinarioNome
        {
            get { return GetProperty(() => VeterinarioNome); }
            set { SetProperty(() => VeterinarioNome, value); }
        }

        public string Observacao
        {
            get { return GetProperty(() => Observacao); }
            set { SetProperty(() => Observacao, value); }
        }

        public DateTime DataEmissao
        {
            get { return GetProperty(() => DataEmissao); }
            set { SetProperty(() => DataEmissao, value); }
        }

        public bool ControleEspecial
        {
            get { return GetProperty(() => ControleEspecial); }
            set { SetProperty(() => ControleEspecial, value); }
        }

        /// <summary>
        /// A new parameter object is built on every read of this property; its callback receives
        /// the observations chosen in ObservacaoDadoAdicionalListaView.
        /// </summary>
        public SelecaoCommandParameter<IEnumerable<ObservacaoDadoAdicionalDto>> ObservacaoCommandParameter => new SelecaoCommandParameter<IEnumerable<ObservacaoDadoAdicionalDto>>("ObservacaoDadoAdicionalListaView", observacao =>
        {
            // An existing note loses its trailing whitespace and gains one space before the texts
            // are appended. For example, "Dar com água  " plus selections "A" and "B" becomes "Dar
            // com água A B", and a null note becomes just "A B".
            if (!string.IsNullOrEmpty(Observacao))
            {
                Observacao = Observacao.TrimEnd() + " ";
            }
            Observacao += string.Join(" ", observacao.Select(x => x.Conteudo));
        }, true);

        public void SetarAnimal(AnimalDto animalDto)
        {
            _animalDto = animalDto;
        }

        /// <summary>
        /// Evaluated on every read, using the same permission check as PodeImprimir.
        /// </summary>
        public Boolean PermiteManutencaoReceituario
        {
            get { return DadosSistema.VerificarPermissao<Animal, PermitirManutencaoReceituario>(); }
        }

        /// <summary>
        /// Enables adding only when the form's dose and administration type are exactly those DTO
        /// types and the medicine and posology texts are non-empty; the medicine observation is
        /// optional. It reads MedicamentoReceituario, which ProjectedAsViewModel creates.
        /// </summary>
        private bool PodeAdicionar()
        {
            return HelperObject.IsExactlyObject<DoseDto>(MedicamentoReceituario.Dose) && !HelperString.IsNullOrEmpty(MedicamentoReceituario.Medicamento) && HelperObject.IsExactlyObject<TipoAdministracaoDto>(MedicamentoReceituario.TipoAdministracao) && !HelperString.IsNullOrEmpty(MedicamentoReceituario.Posologia);
        }

        private void Adicionar()
        {
            // A null medicine observation is stored as empty text.
            Medicamentos.Adicionar(new MedicamentoReceituarioDto
            {
                Medicamento = MedicamentoReceituario.Medicamento,
                Dose = MedicamentoReceituario.Dose,
                TipoAdministracao = MedicamentoReceituario.TipoAdministracao,
                Posologia = MedicamentoReceituario.Posologia,
                Observacao = MedicamentoReceituario.ObservacaoMedicamento.ToStringEmptyWhenNull()
            });

            // A fresh, cleared form lets the next medicine start blank.
            MedicamentoReceituario = new MedicamentoReceituarioViewModel();
            MedicamentoReceituario.Limpar();
            // Toggling instead of setting true changes the value on every add, so a binding on it
            // sees a change each time.
            FocoNoMedicamento = !FocoNoMedicamento;
        }

        /// <summary>
        /// The as-cast yields null for any argument that is not a MedicamentoReceituarioDto, so
        /// only a real item enables removal.
        /// </summary>
        private bool PodeRemover(object arg)
        {
            var itemReceita = arg as MedicamentoReceituarioDto;
            return HelperObject.IsNotNull(itemReceita) && HelperObject.Is<MedicamentoReceituarioDto>(itemReceita);
        }

        private void Remover(object obj)
        {
            var item = obj as MedicamentoReceituarioDto;
            // Answering Yes loads the item back into the entry form, so removal becomes editing;
            // the item is removed at the end either way.
            if (DialogoFactory.MostrarDialogoSimNao("Deseja carregar as informações dessa receita nos campos para edição?") == MessageBoxResult.Yes)
            {
                MedicamentoReceituario = new MedicamentoReceituarioViewModel
                {
                    Medicamento = item.Medicamento,
                    ObservacaoMedicamento = item.Observacao
                };

                // Dose and administration type are set through the form's positioning methods,
                // unlike the plain text fields.
                MedicamentoReceituario.PosicionarDose(item.Dose);
                MedicamentoReceituario.PosicionarTipoAdministracao(item.TipoAdministracao);
                MedicamentoReceituario.Posologia = item.Posologia;
            }

            Medicamentos.Remover(item);
        }

        private void Imprimir(object obj)
        {
            // Any command parameter that is not a ReceituarioDto reaches the report as null; the
            // finished report opens in a modal preview.
            var report = new ImpressoReceiturario(obj as ReceituarioDto, _animalDto).Processar();
            report.ShowPreviewDialog();
        }

        /// <summary>
        /// Ignores its argument: printing depends only on the receituário maintenance permission
        /// for the Animal module.
        /// </summary>
        private bool PodeImprimir(object arg)
        {
            return DadosSistema.VerificarPermissao<Animal, PermitirManutencaoReceituario>();
        }

        /// <summary>
        /// Opens PessoaListaView with a test requiring pessoaDto.Fisica.Prescritor to be exactly a
        /// PrescritorDto, and the message for other records; the chosen person's Id then reloads
        /// and positions the veterinarian list.
        /// </summary>
        public ISelecaoCommandParameter VeterinarioCommandParameter => new SelecaoValidacaoCommandParameter<PessoaDto>("PessoaListaView", veterinario =>
        {
            ObterVeterinarios(veterinario.Id);
        }, new ValidateParameterPessoa<PessoaDto>(pessoaDto => HelperObject.IsExactlyObject<PrescritorDto>(pessoaDto.Fisica.Prescritor), "Selecione um cadastro do tipo 'Prescritor'!", TipoPessoaCadastro.Veterinario, HorizontalAlignment.Center));

        /// <summary>
        /// Waits synchronously on service.Result for the active people of type Veterinario, then
        /// replaces the whole list.
        /// </summary>
        public void ObterVeterinarios(string veterinarioReferencia)
        {
            var service = DadosSistema.GetService().Canal((IPessoaModuleService ativosService) => ativosService.ObterPessoasAtivasPorTipoCadastro(TipoPessoaCadastro.Veterinario));

            var result = service.Result;

            // Detaching from the old list before replacing it stops its events from reaching this
            // view model.
            if (HelperObject.IsNotNull(Veterinarios))
            {
                Veterinarios.AlterouItemSelecionadoEvent -= VeterinariosOnAlterouItemSelecionadoEvent;
            }

            Veterinarios = new Lista<PessoaDto>();
            // Items are added without selecting one, so when no reference is given VeterinarioNome
            // keeps its previous value.
            Veterinarios.AdicionarSemPosicionar(result);

            // With a reference Id, the matching person is selected and its name copied. When
            // nothing matches, the null-conditional chain hands null to ToStringEmptyWhenNull.
            if (!veterinarioReferencia.IsNullOrEmpty())
            {
                Veterinarios.Posicionar(x => x.Id.Equals(veterinarioReferencia));
                VeterinarioNome = Veterinarios?.ItemSelecionado?.Nome.ToStringEmptyWhenNull();
            }

            // Subscribing only after positioning leaves the initial selection to the line above,
            // not to this handler.
            Veterinarios.AlterouItemSelecionadoEvent += VeterinariosOnAlterouItemSelecionadoEvent;
        }

        /// <summary>
        /// Copies the newly selected veterinarian's name whenever the user picks another one.
        /// </summary>
        private void VeterinariosOnAlterouItemSelecionadoEvent(object sender, PessoaDto pessoaDto1)
        {
            VeterinarioNome = Veterinarios.ItemSelecionado.Nome;
        }

        public Boolean FocoNoMedicamento
        {
            get { return GetProperty(() => FocoNoMedicamento); }
            set { SetProperty(() => FocoNoMedicamento, value); }
        }

        /// <summary>
        /// Order matters here: Veterinarios must exist before AtualizarDto or Dispose use it, and
        /// MedicamentoReceituario must exist before PodeAdicionar reads it.
        /// </summary>
        public override void ProjectedAsViewModel()
        {
            DtoAtualizado = Dto;
            ObterVeterinarios(Dto.VeterinarioReferencia);
            Observacao = Dto.Observacao;
            // An unset date equal to DateTime.MinValue is replaced by the current date and time.
            DataEmissao = Dto.DataEmissao == DateTime.MinValue ? DateTime.Now : Dto.DataEmissao;
            Medicamentos = new Lista<MedicamentoReceituarioDto>();
            // Starts a fresh list holding the DTO's existing medicines.
            Medicamentos.Adicionar(Dto.MedicamentoReceituario);
            MedicamentoReceituario = new MedicamentoReceituarioViewModel();
            MedicamentoReceituario.ProjectedAsViewModel();
            ControleEspecial = Dto.ControleEspecial;
        }

        /// <summary>
        /// Does nothing for a dto that is not a ReceituarioDto. When no veterinarian is selected,
        /// both Veterinario and VeterinarioReferencia become null.
        /// </summary>
        public override void AtualizarDto<T>(ref T dto)
        {
            var receituarioDto = dto as ReceituarioDto;
            if (receituarioDto.IsNull())
                return;

            DtoAtualizado = receituarioDto;
            receituarioDto.Veterinario = Veterinarios?.ItemSelecionado;
            receituarioDto.VeterinarioReferencia = Veterinarios?.ItemSelecionado?.Id;
            receituarioDto.DataEmissao = DataEmissao;
            receituarioDto.Observacao = Observacao;
            receituarioDto.MedicamentoReceituario = Medicamentos.Itens;
            receituarioDto.ControleEspecial = ControleEspecial;

            base.AtualizarDto(ref receituarioDto);
        }

        public ICommand AdicionarCommand { get; set; }
        public ICommand RemoverCommand { get; set; }
        public ICommand ImprimirCommand { get; set; }

        /// <summary>
        /// Detaches the selection handler before disposing the list, so Veterinarios must already
        /// have been created by ObterVeterinarios.
        /// </summary>
        public override void Dispose()
        {
            Veterinarios.AlterouItemSelecionadoEvent -= VeterinariosOnAlterouItemSelecionadoEvent;
            Veterinarios.Dispose();
            base.Dispose();
        }
    }
}
