/*
 * Edits the specifications text of an e-commerce product sync DTO. ProjectedAsViewModel loads the
 * text and AtualizarDto writes it back.
 */
using MelriRa.Application.Main.Dto.Auxiliares.SincronizacoesEcommerce;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using Otus.Infraestrutura.ViewModels;

namespace Otus.Modulo.SincronizacoesEcommerce.ViewModels
{
    public class ProdutoEcommerceEspecificacoesViewModel : ViewModelDtoBase<ProdutoSincronizacaoEcommerceDto>
    {
        public ProdutoEcommerceEspecificacoesViewModel(ProdutoSincronizacaoEcommerceDto dto) : base(dto)
        {
        }

        public string Especificacoes
        {
            get { return GetProperty(() => Especificacoes); }
            set { SetProperty(() => Especificacoes, value); }
        }

        public override void ProjectedAsViewModel()
        {
            Especificacoes = Dto.Especificacoes;
        }

        /// <summary>
        /// Targets of another type are skipped. The text passes through ToStringEmptyWhenNull
        /// before the base update runs.
        /// </summary>
        public override void AtualizarDto<T>(ref T dto)
        {
            var _dto = dto as ProdutoSincronizacaoEcommerceDto;

            if (_dto == null)
                return;

            _dto.Especificacoes = Especificacoes.ToStringEmptyWhenNull();
            base.AtualizarDto(ref _dto);
        }
    }
}
