/*
 * Runs the "Ativos" advanced search that pairs the inherited text with a numeric parameter.
 * SetarParametroPersonalizado stores that parameter. Each ExecutarPesquisa call puts the text, the
 * number and Ativo = true into a TextoNumericoDto for TService.PesquisarAvancadoAsync.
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

    public class EntityAtivosTextoNumerico<TDto, TService> : EntityOpcao, IEntityAtivos<TDto, TService>
        where TDto : class
        where TService : IPesquisaAvancadaService
    {
        /// <summary>
        /// This stays null until SetarParametroPersonalizado receives a ParametroNumerico; while it
        /// is null, the search sends decimal.Zero as the number.
        /// </summary>
        private ParametroNumerico _parametroPersonalizado;

        public EntityAtivosTextoNumerico(IWService service)
            : base(service)
        {
        }

        protected override async Task<IPaginaDto> ExecutarPesquisa(short pagina = 1)
        {
            var pesquisaPersonalizada = new PesquisaDto()
            {
                Informacao = new TextoNumericoDto()
                {
                    Ativo = true,
                    Texto = Informacao,
                    Numerico = _parametroPersonalizado?.Valor ?? decimal.Zero
                },
                Tamanho = RegistrosPorPagina,
                Pagina = pagina
            };

            return await _service.Canal<TService, Task<PaginaEntityDto>>(async x => await x.PesquisarAvancadoAsync(pesquisaPersonalizada));
        }

        /// <summary>
        /// The as cast turns any argument that is not a ParametroNumerico, null included, into
        /// null, which clears an earlier value instead of throwing.
        /// </summary>
        public override void SetarParametroPersonalizado(IParametroPersonalizado parametroPersonalizado) =>
            _parametroPersonalizado = parametroPersonalizado as ParametroNumerico;

        public override string Descricao => "Ativos";
    }
}
