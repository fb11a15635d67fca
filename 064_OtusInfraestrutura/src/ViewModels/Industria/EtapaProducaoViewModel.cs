/*
 * Wraps one production-stage DTO for editing. It builds child view models for its raw materials
 * and a list of collaborators, lets the user set the stage time through a dialog, and adds raw
 * materials and people through selection screens. Editing the time and adding or removing a raw
 * material call the owner's callback so the owner can recalculate. ProjectedAsViewModel must run
 * before the lists are used, because it creates them. ObterDto writes the edited lists back into
 * the same DTO, and validation gathers the results of the raw-material children.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using DevExpress.Mvvm;
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
using MelriRa.Application.Main.Dto.Industrias.FichasTecnicas;
using MelriRa.Application.Main.Dto.Industrias.OrdensProducao;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Model.Industrias;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Commands;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.TiposItem;
using Action = System.Action;

namespace Otus.Infraestrutura.ViewModels.Industria
{
    /// <summary>
    /// ViewModel para as etapas da produção.
    /// </summary>
    public class EtapaProducaoViewModel : ViewModelDtoBase<EtapaProducaoDto>
    {
        /// <summary>
        /// Callback from the owner, run after edits to the time or to the raw materials; it is also
        /// handed to each MateriaPrimaViewModel, so child edits reach the same owner.
        /// </summary>
        private readonly Action _propertyChanged;

        public EtapaProducaoViewModel(EtapaProducaoDto etapaOrdemProducaoDto,
                                             Action<EtapaProducaoViewModel> acaoRemoverEtapa,
                                             Action propertyChanged)
            : base(etapaOrdemProducaoDto)
        {
            _propertyChanged = propertyChanged;

            // Removal is left to the owner that holds the stages; this view model only passes
            // itself.
            RemoverEtapaProducaoCommand = new DelegateCommand(() => acaoRemoverEtapa(this));
            EditarEtapaProducaoCommand = new DelegateCommand(EditarEtapaProducao);
            // The can-execute check enables removal only when the parameter is a
            // ColaboradorEtapaOrdemProducaoDto, so a null or other selection leaves the command
            // disabled.
            RemoverColaboradorCommand = new DelegateCommand<object>(RemoverColaborador, PodeRemoverColaborador);
        }

        private void EditarEtapaProducao()
        {
            // The dialog starts from the current Tempo value, and its result is wrapped in
            // CalculoTempo to split it back into hours, minutes and seconds.
            var calculoTempo =
                new CalculoTempo(DialogoFactory.MostrarDialogoHoraMinutoSegundo(
                    string.Format("Informe o tempo de produção para a etapa:\n'{0}'", Dto.Descricao), "Tempo de produção da etapa",
                    "Tempo de produção", Tempo));
            Dto.Hora = calculoTempo.Hora;
            Dto.Minuto = calculoTempo.Minuto;
            Dto.Segundo = calculoTempo.Segundo;
            // TempoProducao is a separate bound property, so it must be refreshed by hand after
            // the DTO fields change.
            PreencherTempoProducao();

            _propertyChanged();
        }

        /// <summary>
        /// Holds text shaped "H:MM:SS"; for example, 1 h 5 min 3 s shows as "1:05:03", and hours
        /// are not padded.
        /// </summary>
        public string TempoProducao { get { return GetProperty(() => TempoProducao); } set { SetProperty(() => TempoProducao, value); } }

        public decimal Tempo
        {
            get
            {
                // Computed from the DTO fields on every read, so it follows edits without its own
                // notification.
                var calculoTempo = new CalculoTempo(Dto.Hora, Dto.Minuto, Dto.Segundo);
                return calculoTempo.TempoDecimal;
            }
        }

        public decimal TotalMateriaPrima
        {
            get
            {
                // Gives 0 until ProjectedAsViewModel has created the list; otherwise it sums each
                // child's Total, so totals of 10.50 and 4.25 give 14.75.
                return !MateriasPrimas.IsNotNull() ? 
                    0 : 
                    MateriasPrimas.Itens.Sum(x => x.Dto.Total);
            }
        }

        public Lista<MateriaPrimaViewModel> MateriasPrimas { get; set; }

        public ISelecaoCommandParameter AdicionarMateriaPrimaCommandParameter
        {
            get
            {
                var selecaoCommandParameter =
                    new SelecaoValidacaoCommandParameter<ProdutoServicoEmpresaDto>("ProdutoServicoListaView",
                        produtoServicoEmpresaDto =>
                        {
                            // The chosen product becomes a new MateriaPrimaDto that copies its
                            // description, id, cost, unit symbol, type and hour-unit flag.
                            MateriasPrimas.Adicionar(CriarMateriaPrimaViewModel(
                                new MateriaPrimaDto
                                {
                                    Descricao = produtoServicoEmpresaDto.ProdutoServico.ToText,
                                    ProdutoReferencia = produtoServicoEmpresaDto.ProdutoServico.Id,
                                    PrecoCusto = produtoServicoEmpresaDto.ValorCusto,
                                    UnidadeMedida = produtoServicoEmpresaDto.ProdutoServico.UnidadeMedida.Sigla,
                                    Tipo = produtoServicoEmpresaDto.ProdutoServico.Tipo,
                                    MostrarQuantidadeEmHora = produtoServicoEmpresaDto.ProdutoServico.UnidadeMedida.IsHora
                                }));

                            _propertyChanged();
                        }, new ValidateParameter<ProdutoServicoEmpresaDto>(x => x.ValorCusto > 0 && TiposItemValidosMateriaPrima.Contains(x.ProdutoServico.TipoItem.Codigo),
                                                                           "Selecione um cadastro com custo maior que zero e tipo do item igual a um dos seguintes: \n" + _tiposItensValidosMateriaPrima,
                                                                           HorizontalAlignment.Left));

                return selecaoCommandParameter;
            }
        }

        public ISelecaoCommandParameter PessoaCommandParameter
        {
            get
            {
                var pessoaCommandParameter =
                    new SelecaoCommandParameter<IEnumerable<PessoaDto>>("PessoaListaView",
                        pessoas =>
                        {
                            // A person whose id already matches a PessoaReferencia in the list is
                            // skipped, so choosing someone twice adds them once; unlike raw
                            // materials, no owner callback runs here.
                            foreach (var pessoaDto in pessoas)
                            {
                                if (!Colaboradores.Existe(x => x.PessoaReferencia.Equals(pessoaDto.Id)))
                                {
                                    Colaboradores.Adicionar(new ColaboradorEtapaOrdemProducaoDto
                                    {
                                        PessoaReferencia = pessoaDto.Id,
                                        PessoaNome = pessoaDto.Nome
                                    });
                                }
                            }
                        }, true);
                // Passes an extra search parameter to the person list view.
                pessoaCommandParameter.AdicionarParametro("InformacaoPesquisa", "ColaboradorIndustria");
                return pessoaCommandParameter;
            }
        }

        public Lista<ColaboradorEtapaOrdemProducaoDto> Colaboradores { get { return GetProperty(() => Colaboradores); } set { SetProperty(() => Colaboradores, value); } }

        private void RemoverColaborador(object colaborador)
        {
            // The as-cast would give null for other types, but the can-execute check has already
            // kept those out.
            Colaboradores.Remover(colaborador as ColaboradorEtapaOrdemProducaoDto);
        }

        private bool PodeRemoverColaborador(object colaborador)
        {
            return colaborador is ColaboradorEtapaOrdemProducaoDto;
        }

        private string _tiposItensValidosMateriaPrima
        {
            get
            {
                // Builds the text for the validation message, one " - description" entry for each
                // allowed item type, joined by a comma and a newline.
                return
                    string.Join("," + Environment.NewLine,
                        TipoItemValueObjectService.ValueObjectRepository.Dados
                            .Where(x => TiposItemValidosMateriaPrima.Contains(x.Codigo))
                            .Select(x => " - " + x.Descricao));
            }
        }

        /// <summary>
        /// Tipos de itens válidos a serem selecionados.
        /// </summary>
        public IReadOnlyCollection<int> TiposItemValidosMateriaPrima
        {
            get
            {
                // A new set is built on each read; it is used only to test membership against
                // TipoItem.Codigo.
                return new HashSet<int>
                {
                    0,
                    1,
                    2,
                    3,
                    4,
                    5,
                    10,
                    9
                };
            }
        }

        #region ICommand

        public ICommand RemoverEtapaProducaoCommand { get; set; }

        public ICommand EditarEtapaProducaoCommand { get; set; }
        public ICommand RemoverColaboradorCommand { get; set; }

        #endregion ICommand

        #region Overrides of ViewModelDtoBase<EtapaProducaoDto>

        public override void ProjectedAsViewModel()
        {
            // Both lists are created here, so they stay null until projection runs; each
            // raw-material DTO is wrapped through CriarMateriaPrimaViewModel.
            MateriasPrimas = new Lista<MateriaPrimaViewModel>();
            MateriasPrimas.Adicionar(Dto.MateriasPrimas.Select(CriarMateriaPrimaViewModel));
            Colaboradores = new Lista<ColaboradorEtapaOrdemProducaoDto>();
            Colaboradores.Adicionar(Dto.Colaboradores);

            PreencherTempoProducao();
        }

        private void PreencherTempoProducao()
        {
            TempoProducao = string.Format("{0}:{1:00}:{2:00}", Dto.Hora, Dto.Minuto, Dto.Segundo);
        }

        private MateriaPrimaViewModel CriarMateriaPrimaViewModel(MateriaPrimaDto dto)
        {
            // Each child gets RemoverMateriaPrima as its removal action and shares the owner's
            // callback; it is projected at once so it is ready when added.
            var materiaPrimaViewModel = new MateriaPrimaViewModel(dto, RemoverMateriaPrima, _propertyChanged);
            materiaPrimaViewModel.ProjectedAsViewModel();
            return materiaPrimaViewModel;
        }

        private void RemoverMateriaPrima(MateriaPrimaViewModel viewModel)
        {
            // The child is disposed before it leaves the list, and then the owner is told so the
            // totals drop.
            viewModel.Dispose();
            MateriasPrimas.Remover(viewModel);
            _propertyChanged();
        }

        public override void Dispose()
        {
            // The raw-material list is disposed before the base cleanup runs.
            MateriasPrimas.Dispose();
            base.Dispose();
        }

        public override bool Valido
        {
            get
            {
                // Valid when the list exists and is either empty or every child is valid.
                return 
                    MateriasPrimas.IsNotNull() &&
                    (MateriasPrimas.Numero == 0 ||
                    MateriasPrimas.Numero > 0 &&
                    MateriasPrimas.Itens.All(x => x.Valido));
            }
        }

        public override string[] Pendencies
        {
            get
            {
                // Each pending item of a child is wrapped with the names of the material and of
                // the stage, for example "X para 'Farinha' da etapa 'Mistura'."
                return Valido ? new string[0] : MateriasPrimas.Itens.SelectMany(x => x.Pendencies.Select(item => string.Format("{0} para '{1}' da etapa '{2}'.", item, x.Dto.Descricao, Dto.Descricao))).ToArray();
            }
        }

        #endregion Overrides of ViewModelDtoBase<EtapaProducaoDto>

        public EtapaProducaoDto ObterDto()
        {
            // Writes back into the same DTO instance; each raw material comes from its child's
            // ObterDto.
            Dto.MateriasPrimas =
                MateriasPrimas.Itens.Select(x => x.ObterDto())
                              .ToListEmptyWhenNull();
            Dto.Colaboradores = Colaboradores.Itens;
            return Dto;
        }

        public void AtualizarCustoMateriasPrimas(IEnumerable<MateriaPrimaCustoDto> materiasPrimasCustos)
        {
            foreach (var materiaPrimaViewModel in MateriasPrimas.Itens)
            {
                // Each child receives the full cost list and picks its own entry from it.
                materiaPrimaViewModel.AtualizarCusto(materiasPrimasCustos);
            }
        }
    }
}
