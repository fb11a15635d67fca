/*
 * Groups report data for one production order: its number, a produced item, start and end times, a
 * list of items and the collaborators with their times. Each item pairs a quantity and its stock
 * text with a second quantity and its own stock text. Every string starts empty, every sequence
 * starts as an empty sequence, and the produced item starts as a new empty item, so a report can
 * read them before anything is assigned. Setters accept any value, including null.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace MelriRa.Application.Main.Dto.Industrias.OrdensProducao {
    /// <summary>
    /// One row of the report, also used for the produced item, with two quantity and stock-text
    /// pairs.
    /// </summary>
    public class DesmontagemItemRelatorioDto {
        private string _produtoDescricao = string.Empty;
        private string _unidadeMedida = string.Empty;
        private string _informacaoEstoque = string.Empty;
        private string _informacaoEstoqueDesmontada = string.Empty;

        public string ProdutoDescricao {
            get => _produtoDescricao;
            set => _produtoDescricao = value;
        }
        public string UnidadeMedida {
            get => _unidadeMedida;
            set => _unidadeMedida = value;
        }
        public decimal Quantidade { get; set; }
        public string InformacaoEstoque {
            get => _informacaoEstoque;
            set => _informacaoEstoque = value;
        }
        public decimal QuantidadeDesmontada { get; set; }
        public string InformacaoEstoqueDesmontada {
            get => _informacaoEstoqueDesmontada;
            set => _informacaoEstoqueDesmontada = value;
        }
    }

    public class DesmontagemRelatorioDto {
        /// <summary>
        /// Starts as a new item rather than null, so reading fields of ProdutoProduzido works
        /// before it is set.
        /// </summary>
        private DesmontagemItemRelatorioDto _produtoProduzido = new DesmontagemItemRelatorioDto();
        private IEnumerable<DesmontagemItemRelatorioDto> _itens = Enumerable.Empty<DesmontagemItemRelatorioDto>();
        private IEnumerable<ColaboradorEtapaOrdemProducaoDto> _colaboradores = Enumerable.Empty<ColaboradorEtapaOrdemProducaoDto>();

        public long NumeroOrdemProducao { get; set; }
        public DesmontagemItemRelatorioDto ProdutoProduzido {
            get => _produtoProduzido;
            set => _produtoProduzido = value;
        }
        /// <summary>
        /// Both times stay at DateTime.MinValue until assigned.
        /// </summary>
        public DateTime DataHoraInicio { get; set; } = DateTime.MinValue;
        public DateTime DataHoraFim { get; set; } = DateTime.MinValue;
        public IEnumerable<DesmontagemItemRelatorioDto> Itens {
            get => _itens;
            set => _itens = value;
        }
        public IEnumerable<ColaboradorEtapaOrdemProducaoDto> Colaboradores {
            get => _colaboradores;
            set => _colaboradores = value;
        }
    }
}
