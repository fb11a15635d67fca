/*
 * Describes one stage of a production order: its phase reference, start and end times, stock
 * items, collaborators, description and expected duration. EstoqueOrdemProducaoDto pairs an order
 * reference and a produced item with a list of stock items. EtapaOrdemProducaoDtoNull is a
 * subclass whose overrides always return empty text, empty sequences or DateTime.MinValue, so code
 * can hold it where a stage is expected instead of null. The KnownType attribute lets
 * DataContractSerializer accept that subclass where the base type is declared.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;

namespace MelriRa.Application.Main.Dto.Industrias.OrdensProducao {
    [KnownType(typeof(EtapaOrdemProducaoDtoNull))]
    public class EtapaOrdemProducaoDto {
        private string _faseProducaoReferencia = string.Empty;
        /// <summary>
        /// Typed as the base sequence but initialised from an empty sequence of the Null item type,
        /// which IEnumerable covariance allows; being empty, it yields no elements either way.
        /// </summary>
        private IEnumerable<ItemEstoqueOrdemProducaoDto> _itens = Enumerable.Empty<ItemEstoqueOrdemProducaoDtoNull>();
        private IEnumerable<ColaboradorEtapaOrdemProducaoDto> _colaboradores = Enumerable.Empty<ColaboradorEtapaOrdemProducaoDto>();
        private string _descricao = string.Empty;
        private string _duracaoPrevista = string.Empty;

        public virtual string FaseProducaoReferencia {
            get => _faseProducaoReferencia;
            set => _faseProducaoReferencia = value;
        }
        public virtual DateTime DataHoraInicio { get; set; } = DateTime.MinValue;
        public virtual DateTime DataHoraFim { get; set; } = DateTime.MinValue;

        public virtual IEnumerable<ItemEstoqueOrdemProducaoDto> Itens {
            get => _itens;
            set => _itens = value;
        }
        public virtual IEnumerable<ColaboradorEtapaOrdemProducaoDto> Colaboradores {
            get => _colaboradores;
            set => _colaboradores = value;
        }

        public virtual string Descricao {
            get => _descricao;
            set => _descricao = value;
        }
        public virtual string DuracaoPrevista {
            get => _duracaoPrevista;
            set => _duracaoPrevista = value;
        }
        /// <summary>
        /// Not virtual, so the Null subclass keeps a settable value here.
        /// </summary>
        public bool Concluida { get; set; }
        /// <summary>
        /// True when any item reports a linked production order; with no items it is false. It
        /// reads the virtual Itens, so on the Null subclass it is always false.
        /// </summary>
        public bool PossuiOrdemProducaoVinculada => Itens.Any(x => x.PossuiOrdemProducaoVinculada);
    }

    public class EstoqueOrdemProducaoDto {
        private string _ordemProducaoReferencia = string.Empty;
        /// <summary>
        /// Starts as a new item, so ProdutoProduzido is not null by default.
        /// </summary>
        private ItemEstoqueOrdemProducaoDto _produtoProduzido = new ItemEstoqueOrdemProducaoDto();
        private IEnumerable<ItemEstoqueOrdemProducaoDto> _itens = Enumerable.Empty<ItemEstoqueOrdemProducaoDto>();

        public string OrdemProducaoReferencia {
            get => _ordemProducaoReferencia;
            set => _ordemProducaoReferencia = value;
        }
        public ItemEstoqueOrdemProducaoDto ProdutoProduzido {
            get => _produtoProduzido;
            set => _produtoProduzido = value;
        }
        public IEnumerable<ItemEstoqueOrdemProducaoDto> Itens {
            get => _itens;
            set => _itens = value;
        }
    }

    public class EtapaOrdemProducaoDtoNull : EtapaOrdemProducaoDto {
        /// <summary>
        /// These overrides declare only getters; the inherited setters still write the base backing
        /// fields, but these getters ignore them, so assignments have no visible effect.
        /// </summary>
        public override string FaseProducaoReferencia => string.Empty;
        public override DateTime DataHoraInicio => DateTime.MinValue;
        public override DateTime DataHoraFim => DateTime.MinValue;

        public override IEnumerable<ItemEstoqueOrdemProducaoDto> Itens => Enumerable.Empty<ItemEstoqueOrdemProducaoDto>();
        public override IEnumerable<ColaboradorEtapaOrdemProducaoDto> Colaboradores => Enumerable.Empty<ColaboradorEtapaOrdemProducaoDto>();
        public override string Descricao => string.Empty;
        public override string DuracaoPrevista => string.Empty;
    }
}
