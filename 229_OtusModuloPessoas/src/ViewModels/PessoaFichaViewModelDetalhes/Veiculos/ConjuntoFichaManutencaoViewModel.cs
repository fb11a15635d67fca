/*
 * Edits one vehicle set (ConjuntoDto). ProjectedAsViewModel must run after VeiculosDisponiveis is
 * set, because it builds the traction and trailer pick lists from that pool and the secondary list
 * from the DTO. The add and remove commands change Secundarios, then refresh TemSecundarios and
 * the Detalhes summary. AtualizarDto copies the description, the selected traction vehicle and the
 * secondaries back into a ConjuntoDto, and Dispose releases the three lists that projection
 * created.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Windows.Input;
using DevExpress.Mvvm;
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using Otus.Infraestrutura.ViewModels;

namespace Otus.Modulo.Pessoas.ViewModels.PessoaFichaViewModelDetalhes.Veiculos
{
    public class ConjuntoFichaManutencaoViewModel : FichaManutencaoDetalheBase<ConjuntoDto>
    {
        public ConjuntoFichaManutencaoViewModel(ConjuntoDto dto) : base(dto)
        {
            AdicionarSecundarioCommand = new DelegateCommand(AdicionarSecundario, PodeAdicionarSecundario);
            RemoverSecundarioCommand = new DelegateCommand<object>(RemoverSecundario, PodeRemoverSecundario);
        }

        [Required(AllowEmptyStrings = false, ErrorMessage = "O campo 'Descrição' é obrigatório.")]
        public string Descricao { get { return GetProperty(() => Descricao); } set { SetProperty(() => Descricao, value); } }
        public Lista<VeiculoDto> VeiculosTracao { get; set; }
        public Lista<VeiculoDto> VeiculosReboque { get; set; }
        public Lista<VeiculoDto> Secundarios { get; set; }
        public IEnumerable<VeiculoDto> VeiculosDisponiveis { get; set; } = Enumerable.Empty<VeiculoDto>();
        public bool TemSecundarios { get { return GetProperty(() => TemSecundarios); } set { SetProperty(() => TemSecundarios, value); } }
        /// <summary>
        /// True only when the traction list exists and has a selection; Detalhes and AtualizarDto
        /// check it before reading ItemSelecionado.
        /// </summary>
        public bool PrincipalSelecionado => VeiculosTracao != null && VeiculosTracao.PossuiItemSelecionado;


        public string Detalhes
        {
            get
            {
                var principal = PrincipalSelecionado
                     ? VeiculosTracao.ItemSelecionado.Placa
                     : string.Empty;

                // Example: traction plate X with secondaries A and B gives "Tração: X > Reboques:
                // A | B"; with no selection or no list the matching part is left empty.
                var secundarios = HelperObject.IsNull(Secundarios)
                    ? string.Empty
                    : string.Join(" | ", Secundarios.Itens.Select(x => x.Placa));
                return $"Tração: {principal} > Reboques: {secundarios}";
            }
        }

        private bool PodeAdicionarSecundario()
        {
            // Enabled only when a trailer is selected and no secondary has the same Placa, so a
            // plate cannot be added twice; matching is by plate, not by reference. Before
            // projection VeiculosReboque is null, which short-circuits to false.
            return VeiculosReboque != null && VeiculosReboque.PossuiItemSelecionado && Secundarios.Itens.All(x => x.Placa != VeiculosReboque.ItemSelecionado.Placa);
        }

        private void AdicionarSecundario()
        {
            Secundarios.Adicionar(VeiculosReboque.ItemSelecionado);
            // Detalhes is computed, so its change is raised by hand after every edit of
            // Secundarios, here and in RemoverSecundario.
            TemSecundarios = Secundarios.Numero > 0;

            RaisePropertyChanged(() => Detalhes);
        }
        private bool PodeRemoverSecundario(object arg)
        {
            // Any VeiculoDto argument enables removal; null or any other object keeps the command
            // disabled.
            return arg is VeiculoDto;
        }

        private void RemoverSecundario(object obj)
        {
            Secundarios.Remover(obj as VeiculoDto);
            TemSecundarios = Secundarios.Numero > 0;

            RaisePropertyChanged(() => Detalhes);
        }

        public override void ProjectedAsViewModel()
        {
            Descricao = Dto.Descricao;
            // A null pool becomes an empty list, and VeiculoDtoNull placeholders are dropped
            // before the pool is split by classification.
            var veiculosDisponiveis =
                HelperIEnumerable.ToListEmptyWhenNull(VeiculosDisponiveis)
                    .Where(x => HelperObject.IsNot<VeiculoDtoNull>(x)).ToList();
            
            VeiculosTracao = new Lista<VeiculoDto>();
            VeiculosTracao.Adicionar(veiculosDisponiveis.Where(x => x.ClassificacaoVeiculo == ClassificacaoVeiculo.Tracao));
            // When the DTO has a real principal vehicle, it is added if its plate is missing from
            // the pool, so it can still be shown, and is then selected by plate.
            if (HelperObject.IsNot<VeiculoDtoNull>(Dto.VeiculoPrincipal))
            {
                if (VeiculosTracao.Itens.All(x => x.Placa != Dto.VeiculoPrincipal.Placa))
                {
                    VeiculosTracao.Adicionar(Dto.VeiculoPrincipal);
                }
                VeiculosTracao.Posicionar(x => x.Placa == Dto.VeiculoPrincipal.Placa);
            }
            

            // Both Reboque and Semirreboque vehicles feed the trailer list, and its first item is
            // preselected.
            VeiculosReboque = new Lista<VeiculoDto>();
            VeiculosReboque.Adicionar(
                veiculosDisponiveis.Where(
                    x =>
                        x.ClassificacaoVeiculo == ClassificacaoVeiculo.Reboque ||
                        x.ClassificacaoVeiculo == ClassificacaoVeiculo.Semirreboque));
            VeiculosReboque.PosicionarNoPrimeiro();

            Secundarios = new Lista<VeiculoDto>();
            // Secondaries come only from the DTO, not from the pool, with VeiculoDtoNull entries
            // filtered out.
            Secundarios.Adicionar(Dto.VeiculosSecundarios.Where(x => HelperObject.IsNot<VeiculoDtoNull>(x)));
            TemSecundarios = Secundarios.Numero > 0;
        }


        public override void AtualizarDto<T>(ref T dto)
        {
            var conjuntoDto = dto as ConjuntoDto;
            // Anything that is not a ConjuntoDto is left untouched.
            if (HelperObject.IsNull(conjuntoDto))
                return;

            conjuntoDto.Descricao = Descricao;
            // Without a traction selection a VeiculoDtoNull is stored rather than null.
            conjuntoDto.VeiculoPrincipal = PrincipalSelecionado ? VeiculosTracao.ItemSelecionado : new VeiculoDtoNull();
            // The DTO receives a new List built from the current items, so later edits to
            // Secundarios do not change its list.
            conjuntoDto.VeiculosSecundarios = Secundarios != null ? new List<VeiculoDto>(Secundarios.Itens) : new List<VeiculoDto>();
            base.AtualizarDto(ref conjuntoDto);
        }


        public ICommand AdicionarSecundarioCommand { get; set; }
        public ICommand RemoverSecundarioCommand { get; set; }

        public override void Dispose()
        {
            // Null-conditional calls because the lists exist only after ProjectedAsViewModel has
            // run.
            VeiculosTracao?.Dispose();
            VeiculosReboque?.Dispose();
            Secundarios?.Dispose();
            base.Dispose();
        }
    }
}
