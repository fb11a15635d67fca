/*
 * A view model that edits the vehicle part of a manifest DTO: the vehicle owner, the chosen
 * vehicle and a list of drivers. ProjectedAsViewModel builds the lists from Dto and hooks their
 * events, and AtualizarDto writes the selected vehicle, a copy of the drivers and the owner back.
 * When an owner is chosen through the person search, CallBackPessoa replaces the vehicle list with
 * that owner's vehicles that have tara. It then checks whether the selected vehicle is the main
 * vehicle of a set with trailers and, if the user confirms, raises IncluirConjuntoEvent with those
 * trailers. The _carregandoVeiculos flag stops selection changes made during that rebuild from
 * starting the set check.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using DevExpress.Mvvm;
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Application.Main.Dto.ManifestosEletronicoDocumentoFiscal;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Attributes;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Commands;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using Otus.Infraestrutura.Commands;
using Otus.Infraestrutura.ViewModels;

namespace Otus.Modulo.ManifestosEletronicoDocumentoFiscal.ViewModels
{
    public class VeiculoViewModel : ViewModelDtoBase<ManifestoEletronicoDocumentoFiscalDto>
    {
        /// <summary>
        /// True only while CallBackPessoa clears and refills Veiculos, so the selection events from
        /// that rebuild do not prompt the user; the check runs once afterwards instead.
        /// </summary>
        private       bool                           _carregandoVeiculos;
        /// <summary>
        /// Sets of the owner last chosen by search; stays empty until CallBackPessoa runs.
        /// </summary>
        private       IEnumerable<ConjuntoDto>       _conjuntos      = Enumerable.Empty<ConjuntoDto>();
        /// <summary>
        /// All vehicles of that owner, including those with tara 0; ObterReboques uses them to
        /// replace a trailer with the owner's record of the same plate.
        /// </summary>
        private       IEnumerable<VeiculoDto>        _veiculosDaPessoa = Enumerable.Empty<VeiculoDto>();
        public event  EventHandler<IEnumerable<VeiculoDto>> IncluirConjuntoEvent;

        public VeiculoViewModel(ManifestoEletronicoDocumentoFiscalDto dto)
            : base(dto)
        {
            // Adding is enabled only when both typed fields are filled; removing only when the
            // parameter is a CondutorDto.
            AdicionarCommand = new DelegateCommand(AdicionarCondutor, PodeAdicionarCondutor);
            RemoverCommand = new DelegateCommand<object>(RemoverCondutor, PodeRemoverCondutor);
        }

        private void VeiculosOnAlterouItemSelecionadoEvent(object sender, VeiculoDto veiculoDto)
        {
            if (_carregandoVeiculos)
            {
                return;
            }

            VerificarConjuntoDoVeiculo(veiculoDto);
        }

        /// <summary>
        /// The check does nothing for null or null-object vehicles, or when no set matches. With
        /// one match it asks yes/no; with several it shows a combo box of the matches listed by
        /// "Resumo". Example: if a vehicle's plate heads two sets with trailers, the combo box
        /// appears; a set whose trailers are all null objects is not counted.
        /// </summary>
        private void VerificarConjuntoDoVeiculo(VeiculoDto veiculoDto)
        {
            if (HelperObject.IsNull(veiculoDto) || HelperObject.Is<VeiculoDtoNull>(veiculoDto))
            {
                return;
            }

            // Sets are matched by main vehicle plate, and only sets that have at least one trailer
            // after ObterReboques filtering are kept.
            List<ConjuntoDto> conjuntosPesquisa = _conjuntos.Where(x => x.VeiculoPrincipal.Placa == veiculoDto.Placa && ObterReboques(x).Any())
                                                            .ToList();

            if (!conjuntosPesquisa.Any())
            {
                return;
            }

            // ConfirmarConjunto yields null unless the answer is Yes; a null from either branch
            // ends the check below without raising the event.
            ConjuntoDto conjunto = conjuntosPesquisa.Count == 1
                ? ConfirmarConjunto(conjuntosPesquisa.First())
                : DialogoFactory
                    .MostrarDialogoComboBox
                    <ConjuntoDto>("Este veículo é o principal de mais de um conjunto. Selecione qual deseja incluir no documento:",
                                  "Conjuntos do veículo",
                                  conjuntosPesquisa,
                                  "Resumo", true);

            if (HelperObject.IsNull(conjunto))
            {
                return;
            }

            IncluirConjuntoEvent?.Invoke(this, ObterReboques(conjunto));
        }

        /// <summary>
        /// A null trailer list becomes empty and null-object entries are dropped. Each remaining
        /// trailer is replaced by the first vehicle in _veiculosDaPessoa with the same plate, or
        /// kept as is when there is none.
        /// </summary>
        private List<VeiculoDto> ObterReboques(ConjuntoDto conjunto)
        {
            return HelperIEnumerable.ToListEmptyWhenNull(conjunto.VeiculosSecundarios)
                                    .Where(x => HelperObject.IsNot<VeiculoDtoNull>(x))
                                    .Select(x => _veiculosDaPessoa.FirstOrDefault(v => v.Placa == x.Placa) ?? x)
                                    .ToList();
        }

        /// <summary>
        /// The set is returned only when the answer is Yes; any other answer gives null. The
        /// message shows the set's Descricao and PlacasReboques.
        /// </summary>
        private static ConjuntoDto ConfirmarConjunto(ConjuntoDto conjunto)
        {
            if (DialogoFactory.MostrarDialogoSimNao("Veículo principal de um conjunto, deseja incluir o conjunto no documento?" +
                                                    Environment.NewLine +
                                                    Environment.NewLine +
                                                    $"Conjunto: {conjunto.Descricao}" +
                                                    Environment.NewLine +
                                                    $"Reboques: {conjunto.PlacasReboques}") != MessageBoxResult.Yes)
            {
                return null;
            }

            return conjunto;
        }

        private bool PodeRemoverCondutor(object arg)
        {
            // A null or non-driver argument disables removal.
            return arg is CondutorDto;
        }

        private void RemoverCondutor(object obj)
        {
            Condutores.Remover(obj as CondutorDto);
        }

        /// <summary>
        /// Clearing the typed fields after adding makes PodeAdicionarCondutor false again. After
        /// 100 ms FocoNomeCondutor is toggled rather than set, so its value changes on every add.
        /// </summary>
        private void AdicionarCondutor()
        {
            Condutores.Adicionar(new CondutorDto
            {
                Documento = CpfCondutor,
                Nome      = NomeCondutor
            });
            CpfCondutor = string.Empty;
            NomeCondutor = string.Empty;
            DormirAsync(100, a => { FocoNomeCondutor = !FocoNomeCondutor; });
        }

        /// <summary>
        /// Only changes to this flag carry meaning; its value alternates with each added driver.
        /// </summary>
        public bool FocoNomeCondutor
        {
            get { return GetProperty(() => FocoNomeCondutor); }
            set { SetProperty(() => FocoNomeCondutor, value); }
        }

        private bool PodeAdicionarCondutor()
        {
            return !string.IsNullOrWhiteSpace(NomeCondutor) && !string.IsNullOrWhiteSpace(CpfCondutor);
        }

        public ISelecaoCommandParameter PessoaCommandParameter
        {
            get
            {
                // A new parameter is built on each read; the selection goes to CallBackPessoa
                // after ValidacaoProprietario accepts it.
                return new SelecaoValidacaoCommandParameter<PessoaDto>("PessoaListaView", CallBackPessoa, ValidacaoProprietario);
            }
        }

        private ValidateParameterPessoa<PessoaDto> ValidacaoProprietario
        {
            get
            {
                // A person is accepted only if at least one vehicle has Tara > 0 and Estrangeiro
                // is the null object; otherwise the message is shown.
                return new ValidateParameterPessoa<PessoaDto>(x => (x.Veiculos.Any(i => i.Tara > 0) && HelperObject.Is<EstrangeiroDtoNull>(x.Estrangeiro)), "Selecione uma pessoa que possui veículo com tara!", TipoPessoaCadastro.Pessoa, HorizontalAlignment.Center);
            }
        }

        public ICommand PesquisarPessoaCommand
        {
            get
            {
                return new DelegateCommand<ICommand>(PesquisarPessoa);
            }
        }

        /// <summary>
        /// Searches with the current owner text; the result goes to CallBackPessoa, and the
        /// navigation action forwards its parameter to navegarCommand.
        /// </summary>
        private async void PesquisarPessoa(ICommand navegarCommand)
        {
            await PesquisaPessoa.ExecutarAsync(NomeProprietario, TipoPessoaCadastro.Pessoa, CallBackPessoa, parametro =>
            {
                navegarCommand.Execute(parametro);
            }, true, ValidacaoProprietario);
        }

        public ISelecaoCommandParameter CondutorCommandParameter
        {
            get
            {
                return new SelecaoValidacaoCommandParameter<PessoaDto>("PessoaListaView", SelecionouCondutor, ValidacaoCondutor);
            }
        }

        private ValidateParameterPessoa<PessoaDto> ValidacaoCondutor
        {
            get
            {
                // Accepts only people whose Cpf is not blank.
                return new ValidateParameterPessoa<PessoaDto>(x => (!string.IsNullOrWhiteSpace(x.Cpf)), "Selecione uma pessoa com CPF!", TipoPessoaCadastro.Pessoa, HorizontalAlignment.Center);
            }
        }

        /// <summary>
        /// The CPF field receives the formatted CpfCnpjFormatado, while validation looked at Cpf.
        /// </summary>
        private void SelecionouCondutor(PessoaDto pessoaDto)
        {
            NomeCondutor = pessoaDto.Nome;
            CpfCondutor = pessoaDto.CpfCnpjFormatado;
        }

        public ICommand PesquisarCondutorCommand
        {
            get
            {
                return new DelegateCommand<ICommand>(PesquisarCondutor);
            }
        }

        /// <summary>
        /// Same flow as PesquisarPessoa, but it uses the driver text, the SelecionouCondutor
        /// callback and ValidacaoCondutor.
        /// </summary>
        private async void PesquisarCondutor(ICommand navegarCommand)
        {
            await PesquisaPessoa.ExecutarAsync(NomeCondutor, TipoPessoaCadastro.Pessoa, SelecionouCondutor, parametro =>
            {
                navegarCommand.Execute(parametro);
            }, true, ValidacaoCondutor);
        }

        /// <summary>
        /// Reads Ie.Numero and EnderecoPrincipal.Municipio.UF.Sigla directly, so the chosen person
        /// is expected to have them. Setting the owner first also updates NomeProprietario through
        /// the setter callback.
        /// </summary>
        private void CallBackPessoa(PessoaDto pessoaDto)
        {
            ProprietarioVeiculo = new ProprietarioVeiculoDto
            {
                Documento = pessoaDto.CpfCnpj,
                Ie        = pessoaDto.Ie.Numero,
                Nome      = pessoaDto.Nome,
                Rntrc     = pessoaDto.Rntrc,
                Uf        = pessoaDto.EnderecoPrincipal.Municipio.UF.Sigla
            };
            // Stores all sets and vehicles of the owner for later lookups, even though only
            // vehicles with tara are listed.
            _conjuntos = pessoaDto.Conjuntos.ToListEmptyWhenNull();
            _veiculosDaPessoa = pessoaDto.Veiculos.ToListEmptyWhenNull();
            // The flag suppresses the set check for every selection change fired by Limpar,
            // Adicionar and PosicionarNoPrimeiro.
            _carregandoVeiculos = true;
            Veiculos.Limpar();
            Veiculos.Adicionar(pessoaDto.Veiculos.Where(x => x.Tara > 0));
            Veiculos.PosicionarNoPrimeiro();
            _carregandoVeiculos = false;
            // Recomputed by hand because no list event updates it.
            TemVeiculos = Veiculos.Numero > 0;

            RaisePropertyChanged(() => NomeProprietario);

            // Because the rebuild was silenced, the set check runs once here, 250 ms later, on
            // whatever vehicle is selected at that time.
            DormirAsync(250, a =>
            {
                VerificarConjuntoDoVeiculo(Veiculos.ItemSelecionado);
            });
        }

        public ProprietarioVeiculoDto ProprietarioVeiculo
        {
            get { return GetProperty(() => ProprietarioVeiculo); }
            // Every assignment recomputes NomeProprietario, which in turn runs
            // RemoverProprietarioQuandoNomeApagado. Example: a real owner whose Nome is empty
            // gives an empty name, so the owner is replaced by the null object. That replacement
            // gives an empty name again but stops there, because the owner is now the null object.
            set
            {
                SetProperty(() => ProprietarioVeiculo, value,
                            () => { NomeProprietario = ObterNomeProprietario(); });
            }
        }

        /// <summary>
        /// Gives an empty string for a null or null-object owner.
        /// </summary>
        private string ObterNomeProprietario()
        {
            if (ProprietarioVeiculo != null && HelperObject.Is<ProprietarioVeiculoDtoNull>(ProprietarioVeiculo) == false)
            {
                return ProprietarioVeiculo.Nome;
            }
            return string.Empty;
        }

        [Required(AllowEmptyStrings  = false, ErrorMessage = "O campo 'Proprietário' é obrigatório.")]
        public string NomeProprietario
        {
            get { return GetProperty(() => NomeProprietario); }
            // Clearing the text drops the chosen owner, so ProprietarioSelecionado becomes empty
            // and its Required rule fails.
            set { SetProperty(() => NomeProprietario, value, RemoverProprietarioQuandoNomeApagado); }
        }

        private void RemoverProprietarioQuandoNomeApagado()
        {
            if (HelperString.IsNullOrEmpty(NomeProprietario) && (ProprietarioVeiculo != null && HelperObject.IsNot<ProprietarioVeiculoDtoNull>(ProprietarioVeiculo)))
            {
                ProprietarioVeiculo = new ProprietarioVeiculoDtoNull();
            }
        }

        [Required(AllowEmptyStrings  = false, ErrorMessage = "Selecione o campo 'Proprietario' pela pesquisa: o texto digitado nao corresponde a um cadastro.")]
        public string ProprietarioSelecionado
        {
            // Returns the name only when a real owner is set. Text typed without choosing from the
            // search therefore still fails validation.
            get
            {
                if (HelperObject.IsNull(ProprietarioVeiculo) == false && HelperObject.Is<ProprietarioVeiculoDtoNull>(ProprietarioVeiculo) == false)
                {
                    return NomeProprietario;
                }
                return string.Empty;
            }
        }

        public bool TemVeiculos
        {
            get { return GetProperty(() => TemVeiculos); }
            set { SetProperty(() => TemVeiculos, value); }
        }

        /// <summary>
        /// Created in ProjectedAsViewModel; it is null before that runs.
        /// </summary>
        public Lista<VeiculoDto> Veiculos { get; set; }

        /// <summary>
        /// Owner type choices keyed 0 to 2; the key matching the DTO owner's Tipo is selected on
        /// load.
        /// </summary>
        public Lista<KeyValuePair<int, string>> TiposProprietario { get; set; }
        
        [Valid]
        public Lista<CondutorDto> Condutores { get; set; }

        public string NomeCondutor
        {
            get { return GetProperty(() => NomeCondutor); }
            set { SetProperty(() => NomeCondutor, value); }
        }

        public string CpfCondutor
        {
            get { return GetProperty(() => CpfCondutor); }
            set { SetProperty(() => CpfCondutor, value); }
        }

        public bool TemCondutores
        {
            get { return GetProperty(() => TemCondutores); }
            set { SetProperty(() => TemCondutores, value); }
        }

        /// <summary>
        /// The DTO vehicle is added before the selection handler is hooked, so loading does not
        /// prompt for sets.
        /// </summary>
        public override void ProjectedAsViewModel()
        {
            ProprietarioVeiculo = Dto.ProprietarioVeiculo;
            Veiculos = new Lista<VeiculoDto>();
            if (HelperObject.IsNot<VeiculoDtoNull>(Dto.Veiculo))
            {
                Veiculos.Adicionar(Dto.Veiculo);
            }
            Veiculos.AlterouItemSelecionadoEvent += VeiculosOnAlterouItemSelecionadoEvent;
            TemVeiculos                       =  Veiculos.Numero > 0;

            TiposProprietario = new Lista<KeyValuePair<int, string>>();
            TiposProprietario.Adicionar(new KeyValuePair<int, string>(0, "TAC - Agregado"));
            TiposProprietario.Adicionar(new KeyValuePair<int, string>(1, "TAC - Independente"));
            TiposProprietario.Adicionar(new KeyValuePair<int, string>(2, "Outros"));
            // Matches against Dto.ProprietarioVeiculo.Tipo, the same object just assigned to
            // ProprietarioVeiculo.
            TiposProprietario.Posicionar(x => x.Key.Equals(Dto.ProprietarioVeiculo.Tipo));

            Condutores = new Lista<CondutorDto>();
            Condutores.Adicionar(Dto.Condutores);
            // Hooked after the initial add, so TemCondutores is set by hand just below.
            Condutores.AlterouEvent += CondutoresOnAlterouEvent;
            Condutores.PosicionarNoPrimeiro();
            TemCondutores = Condutores.Numero > 0;
        }

        /// <summary>
        /// Writes the selected vehicle, a new list copy of the drivers so later edits don't alter
        /// the DTO, and the current owner, then lets the base finish with the same object.
        /// </summary>
        public override void AtualizarDto<T>(ref T dto)
        {
            var data = dto as ManifestoEletronicoDocumentoFiscalDto;

            data.Veiculo = Veiculos.ItemSelecionado;
            data.Condutores = new List<CondutorDto>(Condutores.Itens);
            data.ProprietarioVeiculo = ProprietarioVeiculo;

            base.AtualizarDto(ref data);
        }

        /// <summary>
        /// Keeps TemCondutores in step with every change to the driver list.
        /// </summary>
        private void CondutoresOnAlterouEvent(object sender, IEnumerable<CondutorDto> condutorDtos)
        {
            TemCondutores = condutorDtos.Any();
        }

        public ICommand AdicionarCommand { get; set; }

        public ICommand RemoverCommand { get; set; }

        /// <summary>
        /// Unhooks the selection handler before disposing the lists.
        /// </summary>
        public override void Dispose()
        {
            if (HelperObject.IsNotNull(Veiculos))
            {
                Veiculos.AlterouItemSelecionadoEvent -= VeiculosOnAlterouItemSelecionadoEvent;
            }
            Veiculos?.Dispose();
            TiposProprietario.Dispose();
            Condutores.Dispose();
            base.Dispose();
        }
    }
}
