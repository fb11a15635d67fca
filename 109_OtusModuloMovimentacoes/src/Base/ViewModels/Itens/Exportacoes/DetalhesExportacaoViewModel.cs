/*
 * Wraps a DetalheExportacaoDto as a view model that exposes four export fields through the base
 * class's GetProperty/SetProperty store. ProjectedAsViewModel copies the wrapped Dto's values into
 * those properties. ObterDto does not return the wrapped Dto; it builds a new one from the current
 * property values, so any edits made in between are carried into it.
 */
using System.ComponentModel.DataAnnotations;
using System.Linq.Expressions;
using MelriRa.Application.Main.Dto.Movimentacoes;
using Otus.Infraestrutura.ViewModels;

namespace Otus.Modulo.Movimentacoes.Base.ViewModels.Itens.Exportacoes {
    public class DetalhesExportacaoViewModel : ViewModelDtoBase<DetalheExportacaoDto> {
        public DetalhesExportacaoViewModel(DetalheExportacaoDto dto) : base(dto) { }

        public int NumeroDrawback {
            get { return GetProperty(() => NumeroDrawback); }
            set { SetProperty(() => NumeroDrawback, value); }
        }

        public int NumeroRegistroExportacao {
            get { return GetProperty(() => NumeroRegistroExportacao); }
            set { SetProperty(() => NumeroRegistroExportacao, value); }
        }

        public string ChaveAcessoNfeExportacao {
            get { return GetProperty(() => ChaveAcessoNfeExportacao); }
            set { SetProperty(() => ChaveAcessoNfeExportacao, value); }
        }

        public decimal QuantidadeExportacao {
            get { return GetProperty(() => QuantidadeExportacao); }
            set { SetProperty(() => QuantidadeExportacao, value); }
        }

        /// <summary>
        /// Call this before reading the properties so they reflect the wrapped Dto.
        /// </summary>
        public override void ProjectedAsViewModel() {
            NumeroDrawback = Dto.NumeroDrawback;
            NumeroRegistroExportacao = Dto.NumeroRegistroExportacao;
            ChaveAcessoNfeExportacao = Dto.ChaveAcessoNfeExportacao;
            QuantidadeExportacao = Dto.QuantidadeExportacao;
        }

        /// <summary>
        /// With no edits after projection, the returned Dto's four fields equal the wrapped Dto's.
        /// </summary>
        public DetalheExportacaoDto ObterDto() {
            return new DetalheExportacaoDto() {
                ChaveAcessoNfeExportacao = ChaveAcessoNfeExportacao,
                NumeroDrawback = NumeroDrawback,
                QuantidadeExportacao = QuantidadeExportacao,
                NumeroRegistroExportacao = NumeroRegistroExportacao
            };
        }
    }
}
