/*
 * Application service for payment methods that plugs entity/DTO conversions into the generic CRUD
 * base and adds a mobile listing and a search. Adicionar and Atualizar first run the base
 * operation, then turn the returned DTO back into an entity and call that entity's Adicionar.
 * ObterMobile returns every record inside an ApiData wrapper, and Pesquisar reorders each page
 * returned by the read repository.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using MelriRa.Application.Core.Contracts.FinanceirosModulo;
using MelriRa.Application.Core.Projections;
using MelriRa.Application.Core.Projections.FinanceirosProjection;
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Financeiros.Formas;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.FormasPagamento;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Data.Core.Interfaces;

namespace MelriRa.Application.Main.FinanceirosModulo.Services
{
    public class FormaPagamentoAppService : CrudAppService<FormaPagamento, FormaPagamentoDto>, IFormaPagamentoAppService
    {

        public FormaPagamentoAppService(IRepositoryRead<FormaPagamento> formaPagamentoRepositoryRead, IRepositoryWrite<FormaPagamento> formaPagamentoRepositoryWrite)
            : base(formaPagamentoRepositoryRead, formaPagamentoRepositoryWrite)
        {

        }

        /// <summary>
        /// The base class calls this to turn an incoming DTO into the domain entity.
        /// </summary>
        protected override FormaPagamento Morfar(FormaPagamentoDto dto)
        {
            return dto.Morfar();
        }

        protected override FormaPagamentoDto Projetar(FormaPagamento objeto)
        {
            return objeto.ProjectedAsDto();
        }

        protected override IEnumerable<FormaPagamentoDto> Projetar(IEnumerable<FormaPagamento> lista)
        {
            return lista.ProjectedAsCollectionDto();
        }

        /// <summary>
        /// The base persists the DTO. Its returned DTO is then converted back to an entity, that
        /// entity's Adicionar is called, and its result is discarded.
        /// </summary>
        public override async Task<FormaPagamentoDto> Adicionar(FormaPagamentoDto dto)
        {

            var objeto = await base.Adicionar(dto);

            objeto.Morfar().Adicionar();

            return objeto;
        }

        /// <summary>
        /// Follows the same steps as Adicionar: the updated DTO is converted and the entity's
        /// Adicionar is called.
        /// </summary>
        public override async Task<FormaPagamentoDto> Atualizar(FormaPagamentoDto dto)
        {
            var objeto = await base.Atualizar(dto);
                        
            objeto.Morfar().Adicionar();

            return objeto;
        }

        /// <summary>
        /// Errors never propagate from here. On failure only the exception message is stored and
        /// Data stays unset.
        /// </summary>
        public async Task<ApiData<IEnumerable<FormaPagamentoDto>>> ObterMobile()
        {
            var result = new ApiData<IEnumerable<FormaPagamentoDto>>();

            try
            {
                var specification = EntitySpecification<FormaPagamento>.All();
        
                var data = await _repositoryRead.FindAsync(specification);
                result.Data = data.ProjectedAsCollectionDto();

            }
            catch (Exception exception)
            {
                result.Exception = exception.Message;
            }

            return result;
        }

        /// <summary>
        /// The repository ordering is set only when informacao is null or empty. For any other
        /// value a null predicate is passed.
        /// </summary>
        protected override async Task<PaginaEntityDto> Pesquisar(ISpecification<FormaPagamento> specification, string informacao, short pagina, short tamanho)
        {
            System.Linq.Expressions.Expression<Func<FormaPagamento, object>> orderByPredicate = null;

            if (string.IsNullOrEmpty(informacao))
            {
                orderByPredicate = formaPagamento => formaPagamento.Descricao;
            }

            var page = await _repositoryRead
                .Find(specification, informacao, pagina, tamanho, SortType.Ascending, orderByPredicate);

            // This ordering applies only to the current page. Whitespace-only text skips the
            // repository ordering above but still sorts by Descricao here. Otherwise rows matching
            // the text, ignoring case, come first, because true sorts after false in descending
            // order: searching "pix" over "Boleto" and "PIX" puts "PIX" first.
            var objects = string.IsNullOrWhiteSpace(informacao)
                ? page.Lista.OrderBy(a => a.Descricao)
                : page.Lista.OrderByDescending(a => a.Descricao.ToLower().Contains(informacao.ToLower()));

            return page.ProjectedAsDto(Projetar(objects));
        }


    }
}
