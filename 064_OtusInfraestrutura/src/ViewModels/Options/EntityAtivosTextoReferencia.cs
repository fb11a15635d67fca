/*
 * Runs the "Ativos" advanced search that pairs the inherited text with a reference parameter.
 * SetarParametroPersonalizado stores that parameter. Each ExecutarPesquisa call puts the text, the
 * reference and Ativo = true into a TextoReferenciaDto for TService.PesquisarAvancadoAsync.
 */
using MelriRa.Application.Main.Dto;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using System.Threading.Tasks;

namespace Otus.Infraestrutura.ViewModels.Options
{
    using MelriRa.Distributed.Wcf.Main.Contracts;
    using MelriRa.Infrastructure.Crosscutting.Interfaces;
    using System;
    using System.Threading.Tasks;

    public class EntityAtivosTextoReferencia<TDto, TService> : EntityOpcao, IEntityAtivos<TDto, TService>
        where TDto : class
        where TService : IPesquisaAvancadaService
    {
        /// <summary>
        /// This stays null until SetarParametroPersonalizado receives a ParametroReferencia; while
        /// it is null, the search sends string.Empty as the reference.
        /// </summary>
        private ParametroReferencia _parametroPersonalizado;

        public EntityAtivosTextoReferencia(IWService service)
            : base(service)
        {
        }

        protected override async Task<IPaginaDto> ExecutarPesquisa(short pagina = 1)
        {
            var pesquisaPersonalizada = new PesquisaDto()
            {
                Informacao = new TextoReferenciaDto()
                {
                    Ativo = true,
                    Texto = Informacao,
                    Referencia = _parametroPersonalizado?.Referencia ?? string.Empty
                },
                Tamanho = RegistrosPorPagina,
                Pagina = pagina
            };

            return await _service.Canal<TService, Task<PaginaEntityDto>>(async x => await x.PesquisarAvancadoAsync(pesquisaPersonalizada));
        }

        /// <summary>
        /// The as cast turns any argument that is not a ParametroReferencia, null included, into
        /// null, which replaces an earlier value instead of throwing.
        /// </summary>
        public override void SetarParametroPersonalizado(IParametroPersonalizado parametroPersonalizado) =>
            _parametroPersonalizado = parametroPersonalizado as ParametroReferencia;

        public override string Descricao => "Ativos";
    }
}
