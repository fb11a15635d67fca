/*
 * Edits the trailers of a manifest DTO: each trailer pairs an owner, one of that owner's vehicles
 * and an optional port scheduling code. ProjectedAsViewModel must run first, since it builds the
 * vehicle, owner-type and trailer lists from the DTO that every command and method here reads. The
 * owner is chosen through a person search whose callback, CallBackPessoa, replaces the owner and
 * reloads the vehicles offered. Adicionar turns the current form into a ReboqueDto and resets the
 * form, while AdicionarReboquesDoConjunto adds a batch of vehicles at once. AtualizarDto writes
 * the trailer list back into the DTO.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using DevExpress.Mvvm;
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Application.Main.Dto.ManifestosEletronicoDocumentoFiscal;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Commands;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using Otus.Infraestrutura.Commands;
using Otus.Infraestrutura.ViewModels;

namespace Otus.Modulo.ManifestosEletronicoDocumentoFiscal.ViewModels
{
    public class ReboqueViewModel : ViewModelDtoBase<ManifestoEletronicoDocumentoFiscalDto>
    {
        public ReboqueViewModel(ManifestoEletronicoDocumentoFiscalDto dto) : base(dto)
        {
            // Adding is enabled only while PodeAdicionar holds. Removing is enabled only for a
            // ReboqueDto parameter, so the cast in Remover does not yield null when the command
            // honours CanExecute.
            AdicionarCommand = new DelegateCommand(Adicionar, PodeAdicionar);
            RemoverCommand = new DelegateCommand<object>(Remover, PodeRemover);
        }

        private bool PodeRemover(object arg)
        {
            return arg is ReboqueDto;
        }

        private void Remover(object obj)
        {
            Reboques.Remover(obj as ReboqueDto);
        }

        private bool PodeAdicionar()
        {
            // All three conditions must hold: a real owner rather than the null object, a selected
            // vehicle, and fewer than 3 trailers. With 3 trailers already listed, the add command
            // stays disabled.
            return ProprietarioVeiculo.IsNot<ProprietarioVeiculoDtoNull>()
                && Veiculos.PossuiItemSelecionado
                && Reboques.Numero < 3;
        }

        private void Adicionar()
        {
            // The selected owner type is written onto the owner object before that same object is
            // stored in the new trailer, so the trailer keeps the type.
            ProprietarioVeiculo.Tipo = TiposProprietario.ItemSelecionado.Key;

            Reboques.Adicionar(new ReboqueDto
            {
                ProprietarioVeiculo = ProprietarioVeiculo,
                CodigoAgendamentoPorto = CodigoAgendamento.ToStringEmptyWhenNull(),
                Veiculo = Veiculos.ItemSelecionado
            });

            // Resets the form so the next trailer needs a new owner and vehicle. Assigning the
            // null-object owner also sets NomeProprietario to empty through the property callback.
            CodigoAgendamento = string.Empty;
            ProprietarioVeiculo = new ProprietarioVeiculoDtoNull();

            Veiculos.Limpar();
        }

        public void AdicionarReboquesDoConjunto(IEnumerable<VeiculoDto> veiculos, ProprietarioVeiculoDto proprietario)
        {
            // Returns without changes if the trailer list has not been built yet, which is the
            // case before ProjectedAsViewModel runs.
            if (Reboques.IsNull())
            {
                return;
            }

            // A null vehicle sequence is treated as empty.
            foreach (var veiculo in veiculos.ToListEmptyWhenNull())
            {
                // Stops adding at 3 trailers. For example, with 2 already listed and three new
                // plates passed, the first is added, the count reaches 3, and the loop breaks.
                if (Reboques.Numero >= 3)
                {
                    break;
                }

                // Vehicles whose plate is already among the trailers are skipped, so passing the
                // same plate twice adds it once.
                if (Reboques.Itens.Any(x => x.Veiculo.Placa == veiculo.Placa).IsFalse())
                {
                    Reboques.Adicionar(new ReboqueDto
                    {
                        ProprietarioVeiculo = proprietario,
                        CodigoAgendamentoPorto = string.Empty,
                        Veiculo = veiculo
                    });
                }
            }

            // The form owner is replaced only when a real owner was passed. A null or null-object
            // owner leaves the current one in place.
            if (proprietario.IsNotNull() && proprietario.IsNot<ProprietarioVeiculoDtoNull>())
            {
                ProprietarioVeiculo = proprietario;
            }

            Reboques.PosicionarNoPrimeiro();
            TemReboques = Reboques.Numero > 0;
        }

        /// <summary>
        /// Builds a new selection parameter on each read. It opens "PessoaListaView", sends the
        /// chosen person to CallBackPessoa, and applies the owner validation.
        /// </summary>
        public ISelecaoCommandParameter PessoaCommandParameter => new SelecaoValidacaoCommandParameter<PessoaDto>("PessoaListaView", CallBackPessoa, ValidacaoProprietario);

        private ValidateParameterPessoa<PessoaDto> ValidacaoProprietario
        {
            get
            {
                // A person qualifies only with at least one vehicle whose Tara is above 0 and with
                // the null-object Estrangeiro. Otherwise the message is shown.
                return new ValidateParameterPessoa<PessoaDto>(
                                    x => x.Veiculos.Any(i => i.Tara > 0) && x.Estrangeiro.Is<EstrangeiroDtoNull>(),
                                    "Selecione uma pessoa com veículo com tara!",
                                    TipoPessoaCadastro.ProprietarioVeiculo,
                                    HorizontalAlignment.Center
                );
            }
        }

        public ICommand PesquisarPessoaCommand
        {
            get { return new DelegateCommand<ICommand>(PesquisarPessoa); }
        }

        /// <summary>
        /// Searches by the typed owner name. It passes navegarCommand so the search can open the
        /// list view, with the same callback and validation as the selection parameter.
        /// </summary>
        private async void PesquisarPessoa(ICommand navegarCommand)
        {
            await PesquisaPessoa.ExecutarAsync(NomeProprietario,
                                               TipoPessoaCadastro.ProprietarioVeiculo,
                                               CallBackPessoa,
                                               (parametro) => navegarCommand.Execute(parametro),
                                               originarDeTela: true,
                                               parameterValidacao: ValidacaoProprietario
            );
        }

        private void CallBackPessoa(PessoaDto pessoaDto)
        {
            // Expects the person's Ie and EnderecoPrincipal.Municipio.UF to be present, since they
            // are read without checks.
            ProprietarioVeiculo = new ProprietarioVeiculoDto
            {
                Documento = pessoaDto.CpfCnpj,
                Ie = pessoaDto.Ie.Numero,
                Nome = pessoaDto.Nome,
                Rntrc = pessoaDto.Rntrc,
                Uf = pessoaDto.EnderecoPrincipal.Municipio.UF.Sigla
            };

            Veiculos.Limpar();
            // Only vehicles with Tara above 0 are offered, which matches the validation rule.
            Veiculos.Adicionar(pessoaDto.Veiculos.Where(x => x.Tara > 0));
            Veiculos.PosicionarNoPrimeiro();

            TemVeiculos = Veiculos.Numero > 0;
        }

        public ProprietarioVeiculoDto ProprietarioVeiculo
        {
            get { return GetProperty(() => ProprietarioVeiculo); }
            // Setting the owner recomputes the displayed name. The name setter then runs
            // RemoverProprietarioQuandoNomeApagado, which only acts on an empty name with a real
            // owner. So setting the null object, whose derived name is empty, does not loop.
            set { SetProperty(() => ProprietarioVeiculo, value, () => NomeProprietario = ObterNomeProprietario()); }
        }

        private string ObterNomeProprietario()
        {
            return ProprietarioVeiculo != null && !ProprietarioVeiculo.Is<ProprietarioVeiculoDtoNull>() ? ProprietarioVeiculo.Nome : string.Empty;
        }

        public string NomeProprietario
        {
            get { return GetProperty(() => NomeProprietario); }
            set { SetProperty(() => NomeProprietario, value, RemoverProprietarioQuandoNomeApagado); }
        }

        private void RemoverProprietarioQuandoNomeApagado()
        {
            // Erasing the name in the field drops the owner. For example, clearing "Maria" sets
            // the null-object owner, whose derived name is empty, and the guard then stops further
            // changes.
            if (NomeProprietario.IsNullOrEmpty() && ProprietarioVeiculo != null && ProprietarioVeiculo.IsNot<ProprietarioVeiculoDtoNull>())
            {
                ProprietarioVeiculo = new ProprietarioVeiculoDtoNull();
            }
        }

        public bool TemVeiculos
        {
            get { return GetProperty(() => TemVeiculos); }
            set { SetProperty(() => TemVeiculos, value); }
        }

        public Lista<VeiculoDto> Veiculos { get; set; }

        public Lista<KeyValuePair<int, string>> TiposProprietario { get; set; }

        public string CodigoAgendamento
        {
            get { return GetProperty(() => CodigoAgendamento); }
            set { SetProperty(() => CodigoAgendamento, value); }
        }

        public Lista<ReboqueDto> Reboques { get; set; }
        public bool TemReboques
        {
            get { return GetProperty(() => TemReboques); }
            set { SetProperty(() => TemReboques, value); }
        }

        public override void ProjectedAsViewModel()
        {
            Veiculos = new Lista<VeiculoDto>();

            // The vehicle already on the DTO is the only one offered until an owner is picked.
            if (Dto.Veiculo.IsNot<VeiculoDtoNull>())
            {
                Veiculos.Adicionar(Dto.Veiculo);
            }

            TemVeiculos = Veiculos.Numero > 0;

            TiposProprietario = new Lista<KeyValuePair<int, string>>();
            TiposProprietario.Adicionar(new KeyValuePair<int, string>(0, "TAC - Agregado"));
            TiposProprietario.Adicionar(new KeyValuePair<int, string>(1, "TAC - Independente"));
            TiposProprietario.Adicionar(new KeyValuePair<int, string>(2, "Outros"));
            // Selects the owner type whose key equals the type saved on the DTO's owner.
            TiposProprietario.Posicionar(x => x.Key.Equals(Dto.ProprietarioVeiculo.Tipo));

            Reboques = new Lista<ReboqueDto>();
            Reboques.Adicionar(Dto.Reboques);
            // Keeps TemReboques in step with later changes to the list. The handler is removed
            // again in Dispose.
            Reboques.AlterouEvent += ReboquesOnAlterouEvent;
            Reboques.PosicionarNoPrimeiro();
            TemReboques = Dto.Reboques.Any();
        }

        public override void AtualizarDto<T>(ref T dto)
        {
            var mdfeDto = dto as ManifestoEletronicoDocumentoFiscalDto;

            if (mdfeDto.IsNull())
            {
                return;
            }

            // The DTO receives a new List built from the current trailer items.
            mdfeDto.Reboques = new List<ReboqueDto>(Reboques.Itens);

            base.AtualizarDto(ref mdfeDto);
        }

        private void ReboquesOnAlterouEvent(object sender, IEnumerable<ReboqueDto> reboqueDtos)
        {
            TemReboques = reboqueDtos.Any();
        }

        public ICommand AdicionarCommand { get; set; }
        public ICommand RemoverCommand { get; set; }

        /// <summary>
        /// Validity comes from the base Valid.
        /// </summary>
        public override bool Valido => base.Valid;

        public override void Dispose()
        {
            Veiculos?.Dispose();
            TiposProprietario.Dispose();
            // The handler is detached before the list is disposed.
            Reboques.AlterouEvent -= ReboquesOnAlterouEvent;
            Reboques.Dispose();

            base.Dispose();
        }
    }
}
