/*
 * Picks the situation view model for an item from the movement type, the emitter's tax regime and
 * the item's interstate flag. Both setters must be called before Criar, since Criar reads both
 * fields without null checks. Sale and shipment types get a CSOSN view model under the three
 * Simples Nacional regimes and a CST ICMS one under any other, each in an interstate or a local
 * form. Purchase-side types always get the combined entry view model.
 */
using System;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Model.RegimesTributario;

namespace Otus.Modulo.Movimentacoes.Base.ViewModels.Itens.Tributacoes.TributacoesEstadual
{
    public class SituacaoTributariaFactory
    {
        private ItemDto _itemDto;
        private MovimentacaoDto _movimentacaoDto;

        public SituacaoTributariaFactory SetarItemDto(ItemDto itemDto)
        {
            _itemDto = itemDto;
            return this;
        }

        public SituacaoTributariaFactory SetarMovimentacaoDto(MovimentacaoDto movimentacaoDto)
        {
            _movimentacaoDto = movimentacaoDto;
            return this;
        }

        public SituacaoTributariaViewModel Criar()
        {
            SituacaoTributariaViewModel situacaoTributariaViewModel;

            // Any movement type not listed here throws NotSupportedException, so a new
            // TipoMovimentacao value needs a case added before Criar can serve it.
            switch (_movimentacaoDto.Tipo)
            {
                case TipoMovimentacao.VendaConsumidor:
                case TipoMovimentacao.VendaContribuinte:
                case TipoMovimentacao.Devolucao:
                case TipoMovimentacao.VendaModelo55:
                case TipoMovimentacao.Remessa:

                    // Read only in this branch, so for these types _itemDto.Percentual must be
                    // present.
                    var interestadual = _itemDto.Percentual.Interestadual;

                    // Compares the regime code with the codes of freshly created SimplesNacional,
                    // SimplesNacionalMei and SimplesNacionalMe instances; a match selects CSOSN.
                    // For example, an emitter under SimplesNacionalMe selling to another state
                    // gets CSOSNSaidaInterestadualViewModel.
                    if (
                        _movimentacaoDto.Empresa.Juridica.Emitente.RegimeTributario.Codigo.In(
                            new SimplesNacional().Codigo,
                            new SimplesNacionalMei().Codigo,
                            new SimplesNacionalMe().Codigo))
                    {
                        situacaoTributariaViewModel = !interestadual ?
                            (SituacaoTributariaViewModel)new CSOSNSaidaViewModel(_itemDto) :
                            new CSOSNSaidaInterestadualViewModel(_itemDto);
                    }
                    else
                    {
                        situacaoTributariaViewModel = !interestadual ?
                            (SituacaoTributariaViewModel)new CSTICMSSaidaViewModel(_itemDto) :
                            new CSTICMSSaidaInterestadualViewModel(_itemDto);
                    }
                    break;
                case TipoMovimentacao.Compra:
                case TipoMovimentacao.DevolucaoFornecedor:
                case TipoMovimentacao.Mercadoria:
                    // Entry movements take neither the regime nor the interstate flag into
                    // account.
                    situacaoTributariaViewModel = new CSTICMSCSOSNEntradaViewModel(_itemDto);
                    break;
                default:
                    throw new NotSupportedException();
            }

            return situacaoTributariaViewModel;
        }
    }
}
