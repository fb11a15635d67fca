/*
 * Turns the inherited payable/receivable filter into a paged search that can cover one company or
 * all of them. The constructor fills Empresas from DadosSistema according to whether the runtime
 * type's generic arguments include PagamentoDto or RecebimentoDto. ObterObjetoPesquisa then copies
 * the selected date type, dates, person, situation, ordering, company and account into a
 * PesquisaPagamentoRecebimentoDto. ExecutarPesquisa sends that object to PesquisarAvancadoAsync on
 * TService.
 */
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Financeiros.PagamentosRecebimentos;
using MelriRa.Distributed.Wcf.Main.Contracts;
using MelriRa.Infrastructure.Crosscutting.Dto;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Projection.Financeiros;
using MelriRa.Infrastructure.Crosscutting.Projection.Financeiros.Ordenacoes;
using Otus.Infraestrutura.Models;
using System.Linq;
using System.Linq.Expressions;
using Mvvm = MelriRa.Infrastructure.Crosscutting.Mvvm;

namespace Otus.Infraestrutura.ViewModels.Options
{
    public class EntityFiltroAvancadoPagarReceber<TDto, TService> :
        FiltroAvancadoPagarReceber
        , IEntityFiltroAvancadoPagarReceber<TDto, TService>
        where TDto : class
        where TService : IPesquisaAvancadaService
    {
        public EntityFiltroAvancadoPagarReceber(IWService service) : base(service)
        {

            Empresas = new Mvvm.Lista<PessoaEmpresa>();

            // Because && binds tighter than ||, this reads (payment and IsMatriz) or receipt.
            // Payments at the head office and all receipts therefore get the "Todas" entry;
            // payments elsewhere do not.
            if (GetType().GetGenericArguments().Any(x => x == typeof(PagamentoDto)) && DadosSistema.IsMatriz ||
                GetType().GetGenericArguments().Any(x => x == typeof(RecebimentoDto)))
            {
                Empresas.Adicionar(new PessoaEmpresa("Todas", "Todas"));
            }

            // A payment filter outside the head office lists only the logged-in company. Every
            // other case lists all DadosSistema.Empresas. For example, a receipt gives "Todas"
            // followed by every company.
            if (GetType().GetGenericArguments().Any(x => x == typeof(PagamentoDto)) && !DadosSistema.IsMatriz)
            {
                Empresas.Adicionar(new PessoaEmpresa(DadosSistema.EmpresaLogada.Id, DadosSistema.EmpresaLogada.ToText));
            }
            else
            {
                Empresas.Adicionar(DadosSistema.Empresas.Select(x => new PessoaEmpresa(x.Empresa.Id, x.Empresa.ToText)));
            }

            // The first entry becomes the starting selection: "Todas" when it was added, otherwise
            // the first company.
            Empresas.PosicionarNoPrimeiro();
        }

        public Mvvm.Lista<PessoaEmpresa> Empresas
        {
            get { return GetProperty(() => Empresas); }
            set { SetProperty(() => Empresas, value); }
        }
        protected override async System.Threading.Tasks.Task<IPaginaDto> ExecutarPesquisa(short pagina = 1)
        {
            PesquisaDto pesquisa = ObterObjetoPesquisa(pagina, RegistrosPorPagina);

            return await _service.Canal<TService, System.Threading.Tasks.Task<PaginaEntityDto>>(x => x.PesquisarAvancadoAsync(pesquisa));
        }

        /// <summary>
        /// Overrides the base search object. A selected Referencia of "Todas" sets Consolidado to
        /// true and sends an empty EmpresaReferencia; any other selection sends that company's id.
        /// </summary>
        public override PesquisaDto ObterObjetoPesquisa(short pagina = 1, short registrosPorPagina = 30)
        {
            return new PesquisaDto
            {
                Informacao = new PesquisaPagamentoRecebimentoDto
                {
                    TipoData = new CodigoDescricaoDto { Descricao = TiposData.ItemSelecionado.Descricao, Codigo = TiposData.ItemSelecionado.Codigo },
                    DataHoraInicial = DataInicial,
                    DataHoraFinal = DataFinal,
                    PessoaReferencia = Pessoa?.Id ?? string.Empty,
                    Situacao = SituacaoProjection.ProjectedAsDto(OpcoesSituacao.ItemSelecionado),
                    Consolidado = Empresas.ItemSelecionado.Referencia.Equals("Todas"),
                    Ordenacao = OrdenacaoProjection.ProjectedAsDto(Ordenacoes.ItemSelecionado),
                    EmpresaReferencia = Empresas.ItemSelecionado.Referencia.Equals("Todas") ? string.Empty : Empresas.ItemSelecionado.Referencia,
                    ContaReferencia = Conta?.Id ?? string.Empty
                },
                Pagina = pagina,
                Tamanho = registrosPorPagina
            };
        }
    }

    /// <summary>
    /// Pairs a company id (or the "Todas" marker) with its display name for the Empresas list.
    /// </summary>
    public class PessoaEmpresa
    {
        public PessoaEmpresa(string referencia, string nome)
        {
            Referencia = referencia;
            Nome = nome;
        }

        public string Referencia { get; set; }
        public string Nome { get; set; }
    }
}
