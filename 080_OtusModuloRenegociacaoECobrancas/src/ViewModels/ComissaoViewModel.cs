/*
 * Holds grouped commission rows for display, exposed through Itens, whose getter and setter go
 * through the base class's property helpers.
 */
using System.Collections.Generic;
using MelriRa.Application.Main.Dto.Financeiros.Comissoes;
using MelriRa.Application.Main.Dto.Financeiros.PagamentosRecebimentos;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using Otus.Infraestrutura.ViewModels;
using Otus.Infraestrutura.Views;

namespace Otus.Modulo.RenegociacaoECobrancas.ViewModels
{
    public class ComissaoViewModel : ViewModelDtoBase<RecebimentoDto>
    {
        private readonly IWService _service;

        /// <summary>
        /// With this constructor, Itens stays unset and no service is stored.
        /// </summary>
        public ComissaoViewModel()
        {
        }

        /// <summary>
        /// Enumerates the given rows once into a new list, so the caller's later changes to the
        /// collection do not reach Itens; a null sequence makes AddRange throw.
        /// </summary>
        public ComissaoViewModel(IWService service, IEnumerable<ComissaoAgrupadaDto> comissaoAgrupada)
        {
            _service = service;
            Itens = new List<ComissaoAgrupadaDto>();
            Itens.AddRange(comissaoAgrupada);
        }

        public List<ComissaoAgrupadaDto> Itens
        {
            get { return GetProperty(() => Itens); }
            set { SetProperty(() => Itens, value); }
        }

        public override void ProjectedAsViewModel()
        {
        }
    }
}
