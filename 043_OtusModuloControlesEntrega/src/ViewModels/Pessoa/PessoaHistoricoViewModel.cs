/*
 * Builds a person's list of addresses for display, chooses the address that was saved before, and
 * writes the addresses and the chosen one back to a person DTO. ProjectedAsViewModel gets the
 * person record through ObterCadastro, then adds the main, delivery and billing addresses in that
 * order and selects one through PosicionarNoEnderecoGravado. Each selection change sets
 * EnderecoViewModel through EnderecosOnPropertyChanged. AtualizarDto copies the address lists from
 * the shared _cadastro and takes the selected address from EnderecoViewModel, so it does nothing
 * until ProjectedAsViewModel has set _cadastro.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using DevExpress.Mvvm;
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Attributes;
using Otus.Infraestrutura.Models;
using Otus.Infraestrutura.ViewModels;

namespace Otus.Modulo.ControlesEntrega.ViewModels.Pessoa
{
    public class PessoaHistoricoViewModel : ViewModelDtoBase<PessoaDto>
    {
        /// <summary>
        /// Person record that supplies the address lists: either Dto itself or a copy loaded from
        /// the service. It is set in ProjectedAsViewModel and read by AtualizarDto.
        /// </summary>
        private PessoaDto _cadastro;

        public PessoaHistoricoViewModel(PessoaDto pessoaDto) : base(pessoaDto)
        {
        }

        [Valid]
        public EnderecoViewModel EnderecoViewModel
        {
            get { return GetProperty(() => EnderecoViewModel); }
            set { SetProperty(() => EnderecoViewModel, value); }
        }

        /// <summary>
        /// The selected item of this list drives EnderecoViewModel.
        /// </summary>
        public Lista<EnderecoViewModel> Enderecos
        {
            get { return GetProperty(() => Enderecos); }
            set { SetProperty(() => Enderecos, value); }
        }

        public ICommand RemoverMunicipioCommand { get; set; }
        public ICommand RemoverPaisCommand { get; set; }
        public ICommand PesquisarCepCommand { get; set; }

        public override void ProjectedAsViewModel()
        {
            _cadastro = ObterCadastro();
            Enderecos = new Lista<EnderecoViewModel>();
            // Subscribing before the list is filled and positioned lets any ItemSelecionado change
            // raised during positioning reach the handler.
            Enderecos.PropertyChanged += EnderecosOnPropertyChanged;
            if (!_cadastro.EnderecoPrincipal.Is<EnderecoDtoNull>())
            {
                Enderecos.Adicionar(
                    FluentFactory<EnderecoViewModelFactory>.Init().SetarPrincipal(true).Criar(_cadastro.EnderecoPrincipal));
            }
            // A null delivery list counts as empty, and null-object entries are skipped.
            foreach (var endereco in _cadastro.EnderecosEntrega.ToListEmptyWhenNull().Where(x => !x.Is<EnderecoDtoNull>()))
            {
                Enderecos.Adicionar(FluentFactory<EnderecoViewModelFactory>.Init().SetarEntrega(true).Criar(endereco));
            }
            if (!_cadastro.EnderecoCobranca.Is<EnderecoDtoNull>())
            {
                Enderecos.Adicionar(
                    FluentFactory<EnderecoViewModelFactory>.Init().Criar(_cadastro.EnderecoCobrancaPrincipal));
            }
            PosicionarNoEnderecoGravado();
            // MostrarEnderecos depends on the item count, so it is raised only after the list is
            // complete.
            RaisePropertyChanged(() => MostrarEnderecos);
        }

        /// <summary>
        /// The saved selection is read from Dto, not from _cadastro. A null value becomes
        /// EnderecoDtoNull, so callers need only a type check.
        /// </summary>
        private EnderecoDto EnderecoSelecionadoGravado =>
            !Dto.EnderecoSelecionado.IsNull() ? Dto.EnderecoSelecionado : new EnderecoDtoNull();

        /// <summary>
        /// Returns Dto unchanged when it is a null object, already has delivery addresses, or has
        /// no Id. Otherwise it loads the person by Id and falls back to Dto on a null or
        /// null-object result or on any exception.
        /// </summary>
        private PessoaDto ObterCadastro()
        {
            if (Dto.Is<PessoaDtoNull>() || Dto.EnderecosEntrega.ToListEmptyWhenNull().Any())
                return Dto;
            if (string.IsNullOrWhiteSpace(Dto.Id))
                return Dto;
            try
            {
                var pessoaCanal = DadosSistema.GetService().Canal<IPessoaModuleService, PessoaDto>(servico => servico.ObterPessoaPorId(Dto.Id));
                return pessoaCanal.IsNull() || pessoaCanal.Is<PessoaDtoNull>() ? Dto : pessoaCanal;
            }
            catch (Exception)
            {
                return Dto;
            }
        }

        /// <summary>
        /// When the saved address matches no listed item, it is appended as a delivery address and
        /// selected. For example, a main address and one delivery address plus an unmatched saved
        /// address give three items, with the third selected.
        /// </summary>
        private void PosicionarNoEnderecoGravado()
        {
            var gravado = EnderecoSelecionadoGravado;
            if (gravado.Is<EnderecoDtoNull>())
            {
                Enderecos.PosicionarNoPrimeiro();
                return;
            }

            if (Enderecos.Itens.Any(x => MesmoEndereco(x.Dto, gravado)))
            {
                Enderecos.Posicionar(x => MesmoEndereco(x.Dto, gravado));
                return;
            }

            Enderecos.Adicionar(FluentFactory<EnderecoViewModelFactory>.Init().SetarEntrega(true).Criar(gravado));
            Enderecos.PosicionarNoUltimo();
        }

        /// <summary>
        /// The CEP is compared by digits only, so "01310-100" equals "01310100". Municipio, Pais
        /// and the remaining fields are not compared.
        /// </summary>
        private static bool MesmoEndereco(EnderecoDto um, EnderecoDto outro)
        {
            return um.Cep.ApenasNumeros().Equals(outro.Cep.ApenasNumeros()) &&
                   IgualSemCaixa(um.Logradouro, outro.Logradouro) &&
                   IgualSemCaixa(um.Numero, outro.Numero) &&
                   IgualSemCaixa(um.Bairro, outro.Bairro) &&
                   IgualSemCaixa(um.Complemento, outro.Complemento);
        }

        private static bool IgualSemCaixa(string um, string outro)
        {
            // Null is treated as empty and surrounding spaces are ignored, so null, "" and "  "
            // are all equal.
            return string.Equals(um.ToStringEmptyWhenNull().Trim(), outro.ToStringEmptyWhenNull().Trim(), StringComparison.OrdinalIgnoreCase);
        }

        private void EnderecosOnPropertyChanged(object sender, PropertyChangedEventArgs propertyChangedEventArgs)
        {
            // Only a change of ItemSelecionado matters. A null selection leaves EnderecoViewModel
            // null, which makes AtualizarDto return early.
            if (!propertyChangedEventArgs.PropertyName.Equals("ItemSelecionado")) return;
            EnderecoViewModel = Enderecos.ItemSelecionado;
            EnderecoViewModel?.ProjectedAsViewModel();
        }

        public Visibility MostrarEnderecos
        {
            get
            {
                // One address gives Collapsed; two or more give Visible.
                if (Enderecos.IsNotNull() && Enderecos.Numero > 1)
                {
                    return Visibility.Visible;
                }
                return Visibility.Collapsed;
            }
        }

        public override void AtualizarDto<T>(ref T dto)
        {
            // Any dto that is not a PessoaDto gives null here, and the method returns.
            var pessoaDto = dto as PessoaDto;
            if (pessoaDto.IsNull() || EnderecoViewModel.IsNull() || _cadastro.IsNull()) return;
            // The lists come from _cadastro, not from the address view models. Only the selected
            // address carries the user's edits.
            pessoaDto.EnderecoPrincipal = _cadastro.EnderecoPrincipal;
            pessoaDto.EnderecoCobranca = _cadastro.EnderecoCobranca;
            pessoaDto.EnderecosEntrega = _cadastro.EnderecosEntrega.ToListEmptyWhenNull().Where(x => !x.Is<EnderecoDtoNull>()).ToList();
            pessoaDto.EnderecoSelecionado = ObterEnderecoSelecionado();
        }

        private EnderecoDto ObterEnderecoSelecionado()
        {
            // The editor's values are written into a fresh copy rather than into the DTO the view
            // model holds.
            var clone = ClonarEndereco(EnderecoViewModel.Dto);
            EnderecoViewModel.AtualizarDto(ref clone);
            return clone;
        }

        private static EnderecoDto ClonarEndereco(EnderecoDto endereco)
        {
            // A null or null-object address gives an empty EnderecoDto.
            if (endereco.IsNull() || endereco.Is<EnderecoDtoNull>())
                return new EnderecoDto();
            return new EnderecoDto
            {
                Cep = endereco.Cep,
                Logradouro = endereco.Logradouro,
                Complemento = endereco.Complemento,
                Numero = endereco.Numero,
                Bairro = endereco.Bairro,
                Municipio = endereco.Municipio,
                Pais = endereco.Pais,
                CodigoPostal = endereco.CodigoPostal,
                IsExterior = endereco.IsExterior,
                CnpjRecebedor = endereco.CnpjRecebedor,
                IeRecebedor = endereco.IeRecebedor,
                Descricao = endereco.Descricao
            };
        }
    }
}
