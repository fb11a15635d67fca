using System.Collections.Generic;
using System.Linq;
using NullGuard;
using MelriRa.Application.Main.Dto.Industrias.EstoquesFisico;
using MelriRa.Application.Main.Dto.Industrias.FichasTecnicas;

namespace MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos
{
    /// <summary>
    /// DTO de outras informações de um produto/serviço da empresa
    /// </summary>
    public class ProdutoServicoEmpresaOutrasInformacoesDto
    {
        #region Propriedades
        public IEnumerable<HistoricoAcumuladoPessoaDto> HistoricoAcumuladoPessoas { get; set; }

        /// <summary>
        /// Retorna ou seta a lista de históricos de preço de venda à vista
        /// </summary>
        public IEnumerable<PrecoHistoricoDto> HistoricoPrecoVenda { get; set; }

        /// <summary>
        /// Retorna ou seta a lista de históricos de preço de custo
        /// </summary>
        public IEnumerable<PrecoHistoricoDto> HistoricoPrecoCusto { get; set; }

        /// <summary>
        /// Retorna ou seta a rotatividade do produto
        /// </summary>
        public RotatividadeDto Rotatividade { get; set; }

        /// <summary>
        /// Retorna ou seta as informações por estoque de empresa
        /// </summary>
        public IEnumerable<EstoqueEmpresaDto> EstoquesEmpresa { get; set; }

        /// <summary>
        /// Retorna ou seta as informações dos estoques físicos empresa dos produtos.
        /// </summary>
        public IEnumerable<EstoqueFisicoQuantidadeDto> EstoquesFisicosProduto { get; set; }

        /// <summary>
        /// Retorna ou seta a lista de matérias primas
        /// </summary>
        public IEnumerable<MateriaPrimaOutrasInformacoesDto> MateriasPrimas { get; set; }

        /// <summary>
        /// Retorna ou seta o resumo das movimentações reservas do produto
        /// </summary>
        public IEnumerable<MovimentacaoResumoReservaDto> ResumoMovimentacoesReservas { get; set; }
        #endregion
        #region Construtores
        /// <summary>
        /// Each collection starts empty and Rotatividade starts as a null object, so a consumer can
        /// enumerate or read every member without a null check even when the server fills in only
        /// some parts.
        /// </summary>
        public ProdutoServicoEmpresaOutrasInformacoesDto()
        {
            // With NullGuard in use, properties without AllowNull reject null, so these defaults
            // are what keep a freshly built instance valid.
            HistoricoAcumuladoPessoas = Enumerable.Empty<HistoricoAcumuladoPessoaDto>();
            // Both price histories share one empty sequence. This is harmless because an empty
            // enumerable has nothing to change. A later assignment to either property replaces
            // only that property.
            HistoricoPrecoVenda = HistoricoPrecoCusto = Enumerable.Empty<PrecoHistoricoDto>();
            // This is a null-object default: every quantity and total reads as zero until a real
            // RotatividadeDto is assigned.
            Rotatividade = new RotatividadeDtoNull();
            EstoquesEmpresa = Enumerable.Empty<EstoqueEmpresaDto>();
            EstoquesFisicosProduto = Enumerable.Empty<EstoqueFisicoQuantidadeDto>();
            MateriasPrimas = Enumerable.Empty<MateriaPrimaOutrasInformacoesDto>();
            ResumoMovimentacoesReservas = Enumerable.Empty<MovimentacaoResumoReservaDto>();
        }
        #endregion
    }
}
