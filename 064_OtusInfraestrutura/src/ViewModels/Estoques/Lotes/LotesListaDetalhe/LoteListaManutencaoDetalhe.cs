/*
 * Builds the lot maintenance list, creating one TFicha per lot by matching the company's lots to
 * the list's own dtos by stock id. The non-generic base only forwards the dtos to
 * ListaDetalheManutencaoBase.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
using Otus.Infraestrutura.ViewModels.Estoques.Lotes.LotesFichaDetalhe;
using Otus.Infraestrutura.ViewModels.Estoques.Lotes.LotesListaDetalhe;

namespace Otus.Infraestrutura.ViewModels.Estoques.Lotes.LotesListaDetalhe {
    public abstract class LoteListaManutencaoDetalhe<TFicha> : LoteListaManutencaoDetalhe where TFicha : LoteFichaManutencaoDetalhe {

        private readonly EstoqueLoteDto _estoqueProdutoEmpresa;

        protected LoteListaManutencaoDetalhe(IEnumerable<LoteDto> dtos, EstoqueLoteDto estoqueProdutoEmpresa) 
            : base(dtos) {
            _estoqueProdutoEmpresa = estoqueProdutoEmpresa;
        }

        /// <summary>
        /// Company lots come first. Each takes the local dto with the same Estoque.Id, or null, and
        /// consumes it. Local dtos left unmatched follow with their own Estoque. For example,
        /// company lots A and B with local dtos B and C give A with null, B with local B's stock,
        /// and C. TFicha needs a public constructor taking (LoteDto, estoque), because Activator
        /// looks it up at runtime.
        /// </summary>
        public override void ProjectedAsViewModel() {
            var novosDtos = new List<LoteDto>(Dtos);
            foreach (var dto in _estoqueProdutoEmpresa.Lotes) {
                var dtoLoteLocal = novosDtos.FirstOrDefault(x => x.Estoque.Id == dto.Estoque.Id);
                novosDtos.Remove(dtoLoteLocal);
                Adicionar(Activator.CreateInstance(typeof(TFicha), dto, dtoLoteLocal?.Estoque) as TFicha);
            }
            foreach (var dto in novosDtos) {
                Adicionar(Activator.CreateInstance(typeof(TFicha), dto, dto.Estoque) as TFicha);
            }
            foreach (var loteFicha in Itens) {
                loteFicha.ProjectedAsViewModel();
            }
        }
    }

    public abstract class LoteListaManutencaoDetalhe : ListaDetalheManutencaoBase<LoteDto, LoteFichaManutencaoDetalhe> {

        protected LoteListaManutencaoDetalhe(IEnumerable<LoteDto> dtos)
            : base(dtos) {

        }

    }

}
