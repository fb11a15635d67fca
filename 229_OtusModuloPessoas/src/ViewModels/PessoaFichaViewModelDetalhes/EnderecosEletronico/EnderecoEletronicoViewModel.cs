/*
 * Turns the address fields and email collections of a PessoaDto into one list of
 * EnderecoEletronico entries, each pairing an address DTO with a TipoEnderecoEletronico, and
 * writes that list back into a PessoaDto. The public constructor feeds the private one, which
 * builds and filters the list and hands it to ViewModelDetalheBase as Dto. ProjectedAsViewModel
 * builds the list view and has it create a ficha per entry through Instanciar, which passes the
 * types still free and whether Cotacao is allowed. AtualizarDto is the reverse path, copying the
 * first entry of each single-valued type and every entry of each multi-valued type back onto the
 * PessoaDto.
 */
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Infrastructure.Crosscutting.Helper;
using Otus.Infraestrutura.ViewModels;
using Otus.Modulo.Pessoas.ViewModels.PessoaFichaViewModelDetalhes.EnderecosEletronico.TiposEnderecoEletronico;
using Otus.Modulo.Pessoas.ViewModels.PessoaFichaViewModelDetalhes.TiposCadastro;
using System.Collections.Generic;
using System.Linq;

namespace Otus.Modulo.Pessoas.ViewModels.PessoaFichaViewModelDetalhes.EnderecosEletronico
{
    public class EnderecoEletronicoViewModel : ViewModelDetalheBase<EnderecoEletronico, EnderecoEletronicoListaManutencaoDetalhe, EnderecoEletronicoFichaManutencaoDetalhe>
    {
        private readonly TipoCadastroViewModel _tipoCadastroViewModel;

        /// <summary>
        /// Chains to the private constructor with the PessoaDto from tipoCadastroViewModel; the
        /// field below is set only after that constructor and the base constructor have run.
        /// </summary>
        public EnderecoEletronicoViewModel(TipoCadastroViewModel tipoCadastroViewModel)
            : this(tipoCadastroViewModel.Dto)
        {
            _tipoCadastroViewModel = tipoCadastroViewModel;
        }
        /// <summary>
        /// Single-valued types a ficha may offer; the six multi-valued email types (Nfe, Orcamento,
        /// Dav, DavOs, PedidoCompra, Cotacao) are absent, so TipoEnderecoEletronicosDisponiveis
        /// never returns them.
        /// </summary>
        protected IEnumerable<TipoEnderecoEletronico> TiposEnderecoEletronicos = new List<TipoEnderecoEletronico>()
            {
                new Principal(),
                new Site(),
                new Cobranca(),
                new Comercial(),
                new Facebook(),
                new GooglePlus(),
                new LinkedIn(),
                new Twitter()
            };

        /// <summary>
        /// Starts from the union of the six email collections, each wrapped with its type, then the
        /// collection initializer appends one entry per single-valued field; entries whose DTO is
        /// EnderecoEletronicoDtoNull are dropped from both parts before the list reaches the base.
        /// </summary>
        private EnderecoEletronicoViewModel(PessoaDto pessoaDto)
            : base(new List<EnderecoEletronico>(pessoaDto.EmailsNfe.Select(x => new EnderecoEletronico(x, new Nfe()))
                                           .Union(pessoaDto.EmailsOrcamento.Select(x => new EnderecoEletronico(x, new Orcamento())))
                                           .Union(pessoaDto.EmailsPedidoVenda.Select(x => new EnderecoEletronico(x, new Dav())))
                                           .Union(pessoaDto.EmailsOrdemServico.Select(x => new EnderecoEletronico(x, new DavOs())))
                                           .Union(pessoaDto.EmailsPedidoCompra.Select(x => new EnderecoEletronico(x, new PedidoCompra())))
                                           .Union(pessoaDto.EmailsCotacao.Select(x => new EnderecoEletronico(x, new Cotacao()))))
                {
                    new EnderecoEletronico(pessoaDto.EmailPrincipal, new Principal()),
                    new EnderecoEletronico(pessoaDto.Site, new Site()),
                    new EnderecoEletronico(pessoaDto.EmailCobranca, new Cobranca()),
                    new EnderecoEletronico(pessoaDto.EmailComercial, new Comercial()),

                    new EnderecoEletronico(pessoaDto.Facebook, new Facebook()),
                    new EnderecoEletronico(pessoaDto.GooglePlus, new GooglePlus()),
                    new EnderecoEletronico(pessoaDto.LinkedIn, new LinkedIn()),
                    new EnderecoEletronico(pessoaDto.Twitter, new Twitter())
                }.Where(x => !x.EnderecoEletronicoDto.Is<EnderecoEletronicoDtoNull>())
                          .ToList())
        {
        }

        public override void ProjectedAsViewModel()
        {
            // Replaces any previous list view with one over the current Dto, then notifies
            // bindings of the new instance.
            ListaDetalheViewModel = new EnderecoEletronicoListaManutencaoDetalhe(Dto);
            ListaDetalheViewModel.InstanciarFichas(Instanciar);
            RaisePropertyChanged(() => ListaDetalheViewModel);
        }

        protected override EnderecoEletronicoFichaManutencaoDetalhe Instanciar(EnderecoEletronico dto)
        {
            // The available types are computed at the moment each ficha is created, so a ficha
            // sees as taken the types used by entries already in Dto at that time.
            var vm = new EnderecoEletronicoFichaManutencaoDetalhe(dto, TipoEnderecoEletronicosDisponiveis, PermitirTipoCotacao);
            vm.ProjectedAsViewModel();

            return vm;
        }

        protected IEnumerable<TipoEnderecoEletronico> TipoEnderecoEletronicosDisponiveis
        {
            get
            {
                // Adds the type of every current single-valued entry to a copy of the base list,
                // so a used type appears at least twice. Example: with one Principal and one Nfe
                // entry, Nfe is filtered out, Principal appears twice, and the result is the other
                // seven types.
                var tiposEnderecoEletronicos = new List<TipoEnderecoEletronico>(TiposEnderecoEletronicos);
                tiposEnderecoEletronicos.AddRange(Dto.Where(x => !x.Tipo.Is<Nfe>())
                                                       .Where(x => !x.Tipo.Is<Orcamento>())
                                                       .Where(x => !x.Tipo.Is<Dav>())
                                                       .Where(x => !x.Tipo.Is<DavOs>())
                                                       .Where(x => !x.Tipo.Is<PedidoCompra>())
                                                       .Where(x => !x.Tipo.Is<Cotacao>())
                                                       .Select(x => x.Tipo));

                // Keeping only codes seen once removes every used type; FirstOrDefault just takes
                // the lone item of each remaining group. The query is deferred but runs over the
                // local copy built above.
                return tiposEnderecoEletronicos.GroupBy(x => x.Codigo).Where(x => x.Count() == 1).Select(x => x.FirstOrDefault());
            }
        }

        public override void AtualizarDto<T>(ref T dto)
        {
            var pessoaDto = dto as PessoaDto;
            if (pessoaDto.Is<PessoaDto>())
            {
                pessoaDto.EmailPrincipal = ObterEnderecoEletronico<Principal>();
                pessoaDto.EmailCobranca = ObterEnderecoEletronico<Cobranca>();
                pessoaDto.EmailComercial = ObterEnderecoEletronico<Comercial>();
                // EmailOrcamento receives only the first Orcamento entry, while EmailsOrcamento
                // below receives all of them.
                pessoaDto.EmailOrcamento = ObterEnderecoEletronico<Orcamento>();

                // These are deferred LINQ queries over Dto, so they yield the entries present when
                // the PessoaDto enumerates them, not a copy taken here.
                pessoaDto.EmailsNfe = Dto.Where(x => x.Tipo.Is<Nfe>()).Select(x => x.EnderecoEletronicoDto);
                pessoaDto.EmailsOrcamento = Dto.Where(x => x.Tipo.Is<Orcamento>()).Select(x => x.EnderecoEletronicoDto);
                pessoaDto.EmailsPedidoVenda = Dto.Where(x => x.Tipo.Is<Dav>()).Select(x => x.EnderecoEletronicoDto);
                pessoaDto.EmailsOrdemServico = Dto.Where(x => x.Tipo.Is<DavOs>()).Select(x => x.EnderecoEletronicoDto);
                pessoaDto.EmailsPedidoCompra = Dto.Where(x => x.Tipo.Is<PedidoCompra>()).Select(x => x.EnderecoEletronicoDto);
                pessoaDto.EmailsCotacao = Dto.Where(x => x.Tipo.Is<Cotacao>()).Select(x => x.EnderecoEletronicoDto);

                pessoaDto.Facebook = ObterEnderecoEletronico<Facebook>();
                pessoaDto.GooglePlus = ObterEnderecoEletronico<GooglePlus>();
                pessoaDto.LinkedIn = ObterEnderecoEletronico<LinkedIn>();
                pessoaDto.Twitter = ObterEnderecoEletronico<Twitter>();
                pessoaDto.Site = ObterEnderecoEletronico<Site>();

                base.AtualizarDto(ref pessoaDto);
            }
        }

        private bool PermitirTipoCotacao
        {
            get
            {
                // False when no TipoCadastroViewModel is held; otherwise follows Fornecedor's
                // selection, read anew each time a ficha is instantiated.
                return (_tipoCadastroViewModel != null && _tipoCadastroViewModel.Fornecedor.Selecionado);
            }
        }

        private EnderecoEletronicoDto ObterEnderecoEletronico<T>() where T : TipoEnderecoEletronico
        {
            // Only the first entry of type T is used, so extra entries of a single-valued type are
            // not written back; with none, a new EnderecoEletronicoDtoNull is returned instead of
            // null.
            var result = Dto.FirstOrDefault(x => x.Tipo.Is<T>());

            return result?.EnderecoEletronicoDto ?? new EnderecoEletronicoDtoNull();
        }

        public override bool Valido
        {
            get
            {          
                // Validity is only the base's IsLista flag; the entries themselves are not checked
                // here.
                return IsLista;
            }
        }
    }
}
