/*
 * Manages a person's address list built from the PessoaDto of a cadastro type view model. The list
 * covers principal, cobrança, every entrega and orçamento; addresses that are EnderecoDtoNull are
 * dropped. It offers only unused address types to new or edited fichas, allowing Entrega any
 * number of times. It can lock the principal address for MEI emitters. On save it splits the list
 * back into the PessoaDto's single and entrega fields. Validity depends on the cadastro type, so
 * any property change there re-raises Valido.
 */
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Infrastructure.Crosscutting.Helper;
using Otus.Infraestrutura.Models;
using Otus.Infraestrutura.ViewModels;
using Otus.Modulo.Pessoas.ViewModels.PessoaFichaViewModelDetalhes.Enderecos.TiposEndereco;
using Otus.Modulo.Pessoas.ViewModels.PessoaFichaViewModelDetalhes.TiposCadastro;
using Otus.Modulo.Pessoas.ViewModels.PessoaFichaViewModelDetalhes.TiposCadastro.TiposJuridica;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Linq.Expressions;

namespace Otus.Modulo.Pessoas.ViewModels.PessoaFichaViewModelDetalhes.Enderecos
{
    public class EnderecoViewModel : ViewModelDetalheBase<Endereco, EnderecoListaManutencaoDetalhe, EnderecoFichaManutencaoDetalhe>
    {
        protected TipoCadastroViewModel TipoCadastroViewModel;
        protected IEnumerable<TipoEndereco> TiposEndereco = new List<TipoEndereco>()
        {
            new Principal(),
            new Cobranca(),
            new Entrega(),
            new Orcamento(),
        };

        public EnderecoViewModel(TipoCadastroViewModel tipoCadastroViewModel)
            : base(MontarEnderecos(tipoCadastroViewModel.Dto))
        {
            TipoCadastroViewModel = tipoCadastroViewModel;
            TipoCadastroViewModel.PropertyChanged += TipoCadastroViewModelOnPropertyChanged;
        }

        /// <summary>
        /// List order is principal, cobrança, each entrega, orçamento. A null EnderecosEntrega adds
        /// nothing, and null-object addresses are removed at the end.
        /// </summary>
        private static List<Endereco> MontarEnderecos(PessoaDto pessoaDto)
        {
            var enderecos = new List<Endereco>
            {
                new Endereco(pessoaDto.EnderecoPrincipal, new Principal()),
                new Endereco(pessoaDto.EnderecoCobranca, new Cobranca())
            };

            enderecos.AddRange(pessoaDto.EnderecosEntrega.ToListEmptyWhenNull().Select(x => new Endereco(x, new Entrega())));
            enderecos.Add(new Endereco(pessoaDto.EnderecoOrcamento, new Orcamento()));

            return enderecos.Where(x => !x.EnderecoDto.Is<EnderecoDtoNull>()).ToList();
        }

        private void TipoCadastroViewModelOnPropertyChanged(object sender, PropertyChangedEventArgs propertyChangedEventArgs)
        {
            // ExigeEnderecoPrincipal is read from the cadastro type, so any change there may flip
            // Valido.
            RaisePropertyChanged(() => Valido);
        }

        public override void ProjectedAsViewModel()
        {
            ListaDetalheViewModel = new EnderecoListaManutencaoDetalhe(Dto);
            // Each ficha is projected as soon as it is created in Instanciar, so the list holds
            // ready editors.
            ListaDetalheViewModel.InstanciarFichas(Instanciar);
            RaisePropertyChanged(() => ListaDetalheViewModel);
        }

        protected override EnderecoFichaManutencaoDetalhe Instanciar(Endereco dto)
        {
            // Available types are computed at creation time. The combo appends the ficha's own
            // type when it was filtered out as already used.
            var enderecoFicha = new EnderecoFichaManutencaoDetalhe(dto, TiposEnderecoDisponiveis);
            enderecoFicha.ProjectedAsViewModel();
            return enderecoFicha;
        }

        protected IEnumerable<TipoEndereco> TiposEnderecoDisponiveis
        {
            get
            {
                // Entrega stays offered even when used; other types are offered only while no
                // address has their Codigo. Example: Principal (7) and Entrega (3) in use leave
                // Cobrança, Entrega and Orçamento.
                var utilizados = Dto.Select(x => x.TipoEndereco.Codigo).ToList();
                return TiposEndereco.Where(x => x.Is<Entrega>() || !utilizados.Contains(x.Codigo)).ToList();
            }
        }

        protected override bool PodeAdicionar()
        {
            // With the default type list, Entrega is always offered, so this stays true.
            return TiposEnderecoDisponiveis.Any();
        }

        protected override bool PodeAtualizar(object item)
        {
            if (!DadosSistema.IsMEI)
            {
                return base.PodeAtualizar(item);
            }

            var tipoJuridicaViewModel = TipoCadastroViewModel as TipoJuridicaViewModel;
            // For MEI only: a Principal address cannot be edited when the cadastro type is
            // juridical with Emitente selected. Other types, other cadastro types or an unselected
            // Emitente fall back to the base rule.
            return base.PodeAtualizar(item) &&
                   (!((EnderecoFichaManutencaoDetalhe)item).Dto.TipoEndereco.Is<Principal>() ||
                    tipoJuridicaViewModel.IsNull() || !tipoJuridicaViewModel.Emitente.Selecionado);
        }

        protected override bool PodeRemover(object item)
        {
            if (!DadosSistema.IsMEI)
            {
                return base.PodeRemover(item);
            }

            var tipoJuridicaViewModel = TipoCadastroViewModel as TipoJuridicaViewModel;
            // Same MEI lock as PodeAtualizar, applied to removing the principal address.
            return base.PodeRemover(item) && 
                (!((EnderecoFichaManutencaoDetalhe)item).Dto.TipoEndereco.Is<Principal>() ||
                    tipoJuridicaViewModel.IsNull() || !tipoJuridicaViewModel.Emitente.Selecionado);
        }

        public override void AtualizarDto<T>(ref T dto)
        {
            var pessoaDto = (object)dto as PessoaDto;
            if (pessoaDto == null) return;

            // Missing single types are written as EnderecoDtoNull. EnderecoEntrega receives the
            // first entrega, and EnderecosEntrega receives all of them, possibly an empty list.
            pessoaDto.EnderecoPrincipal = ObterEndereco<Principal>();
            pessoaDto.EnderecoCobranca = ObterEndereco<Cobranca>();
            pessoaDto.EnderecoOrcamento = ObterEndereco<Orcamento>();
            pessoaDto.EnderecosEntrega = ObterEnderecos<Entrega>();
            pessoaDto.EnderecoEntrega = ObterEndereco<Entrega>();
            base.AtualizarDto(ref pessoaDto);
        }

        private EnderecoDto ObterEndereco<T>()
            where T : TipoEndereco
        {
            return Dto.FirstOrDefault(x => x.TipoEndereco.Is<T>())?.EnderecoDto ?? new EnderecoDtoNull();
        }

        private IEnumerable<EnderecoDto> ObterEnderecos<T>()
            where T : TipoEndereco
        {
            return Dto.Where(x => x.TipoEndereco.Is<T>()).Select(x => x.EnderecoDto).ToList();
        }

        private bool ExigeEnderecoPrincipal
        {
            get { return TipoCadastroViewModel != null && TipoCadastroViewModel.ExigeEnderecoPrincipal; }
        }

        private bool PossuiEnderecoPrincipal
        {
            get { return Dto.Any(x => x.TipoEndereco.Is<Principal>()); }
        }

        public override bool Valido
        {
            // When a principal address is required, the list must hold one and be in list mode
            // rather than editing a ficha.
            get { return !ExigeEnderecoPrincipal || (PossuiEnderecoPrincipal && IsLista); }
        }

        public override string[] Pendencies
        {
            get
            {
                var pendencies = new List<string>();
                // Pendencies mirrors Valido and gives one message: a missing principal address
                // takes precedence over editing in progress.
                if (!ExigeEnderecoPrincipal)
                {
                    return pendencies.ToArray();
                }

                if (!PossuiEnderecoPrincipal)
                {
                    pendencies.Add("O 'Endereço principal' é obrigatório.");
                }
                else if (!IsLista)
                {
                    pendencies.Add("Endereço em edição.");
                }

                return pendencies.ToArray();
            }
        }

        public override void Dispose()
        {
            // Unsubscribing keeps the cadastro view model from holding this instance after
            // disposal.
            TipoCadastroViewModel.PropertyChanged -= TipoCadastroViewModelOnPropertyChanged;
            base.Dispose();
        }
    }
}
