/*
 * Builds item DTOs from existing items and records history on movements. The item helpers fill the
 * Simples Nacional percentage from the product's state taxation, add coupon-item tax amounts into
 * the DTO totals, work out how much of an item can still be imported from a
 * DocumentoAuxiliarVenda, swap a plain stock DTO for a typed one, and copy inverted tax situation
 * codes. AdicionarHistorico sends invoice movements to their own services when the situation
 * changes. Other movements get the entry directly, are saved through the write repository and are
 * returned as a DTO.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using MelriRa.Application.Core.Contracts.CadastrosModulo;
using MelriRa.Application.Core.Contracts.MovimentacoesModulo;
using MelriRa.Application.Core.Projections.MovimentacoesProjection;
using MelriRa.Application.Main.Dto.Cadastros;
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
using MelriRa.Application.Main.Dto.Cadastros.TributacoesEstadual;
using MelriRa.Application.Main.Dto.Cadastros.TributacoesFederal.PsISCOFINS;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Produtos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Estoques;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Juridicas.Emitentes;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual.Percentuais.Interfaces;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesFederal.IPI;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesFederal.PISCOFINS.Saidas;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Saidas;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Model.Classificacoes;
using MelriRa.Infrastructure.Crosscutting.Model.RegimesTributario;
using MelriRa.Infrastructure.Crosscutting.Projection;
using MelriRa.Infrastructure.Crosscutting.Validation;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MongoDB.Bson;

namespace MelriRa.Application.Main.MovimentacoesModulo
{
    public partial class MovimentacaoSaidaAppService : IMovimentacaoSaidaAppService
    {
        /// <summary>
        /// Sets novoItem.Percentual.PercentualSimplesNacional only when the percentual returned by
        /// the product's state taxation implements IPercentualSimplesNacional; otherwise the DTO
        /// keeps its current value.
        /// </summary>
        private void AtualizarTributacaoEstadual(ItemDto novoItem, ProdutoEmpresa produtoEmpresa, IItem item)
        {
            try
            {
                // The lookup uses the movement person's classification, UF and foreign status
                // together with whether the item was calculated by the system.
                var classificacao = Classificacoes.ObterClassificacaoPorCodigo(novoItem.PessoaMovimentacao.Classificacao.Codigo);
                var uf = novoItem.PessoaMovimentacao.EnderecoPrincipal?.Municipio.UF.Morfar();
                // A person counts as foreign when their Estrangeiro DTO is not the null-object
                // type, or when the main address is marked as abroad.
                var isEstrangeiro = novoItem.PessoaMovimentacao.Estrangeiro.IsNot<EstrangeiroDtoNull>() || novoItem.PessoaMovimentacao.EnderecoPrincipal.IsExterior;
                _tributacaoEstadualRepositoryRead.GetById(produtoEmpresa.TributacaoEstadualReferencia)
                                                 .ObterPercentual(uf, isEstrangeiro, classificacao, item.CalculadoPeloSistema).ToDo<IPercentualSimplesNacional>(sn =>
                novoItem.Percentual.PercentualSimplesNacional = sn.PercentualSimplesNacional);
            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// Only ItemDocumentoFiscalSaidaProdutoCupomFiscal items contribute; each tax is added only
        /// when it is of the taxed type. Sums build up across calls, so a DTO base of 100 plus an
        /// item base of 50 becomes 150.
        /// </summary>
        private void AcumularImpostos(ItemDto itemMovimentacao, IItem item)
        {
            item.ToDo<ItemDocumentoFiscalSaidaProdutoCupomFiscal>(x =>
            {
                x.Percentual.ToDo<IPercentualTributado>(y =>
                {
                    itemMovimentacao.Percentual.ValorBaseCalculo =
                        itemMovimentacao.Percentual.ValorBaseCalculo + y.ValorBaseCalculo;
                    itemMovimentacao.Percentual.Valor = itemMovimentacao.Percentual.Valor + y.Valor;
                });
                x.Percentual.ToDo<IPercentualSubstituicaoTributaria>(y =>
                {
                    itemMovimentacao.Percentual.ValorBaseCalculoSt =
                        itemMovimentacao.Percentual.ValorBaseCalculoSt + y.ValorBaseCalculoSt;
                    itemMovimentacao.Percentual.ValorSt = itemMovimentacao.Percentual.ValorSt + y.ValorSt;
                });
                x.PIS.ToDo<PISCOFINSTributadoSaida>(y =>
                {
                    itemMovimentacao.Pis.ValorBaseCalculo = itemMovimentacao.Pis.ValorBaseCalculo + y.ValorBaseCalculo;
                    itemMovimentacao.Pis.Valor = itemMovimentacao.Pis.Valor + y.Valor;
                });
                x.COFINS.ToDo<PISCOFINSTributadoSaida>(y =>
                {
                    itemMovimentacao.Cofins.ValorBaseCalculo = itemMovimentacao.Cofins.ValorBaseCalculo + y.ValorBaseCalculo;
                    itemMovimentacao.Cofins.Valor = itemMovimentacao.Cofins.Valor + y.Valor;
                });
                x.IPI.ToDo<IPITributado>(y =>
                {
                    itemMovimentacao.Ipi.ValorBaseCalculo = itemMovimentacao.Ipi.ValorBaseCalculo + y.ValorBaseCalculo;
                    itemMovimentacao.Ipi.Valor = itemMovimentacao.Ipi.Valor + y.Valor;
                });
            });
        }

        /// <summary>
        /// Returns null for movements that are not a DocumentoAuxiliarVenda, and also when that
        /// document has no partial-import entry for the item.
        /// </summary>
        private ItemImportacaoParcial ObterItemImportacaoParcial(Movimentacao movimentacao, IItem item)
        {
            var itemImportacaoParcial = (movimentacao as DocumentoAuxiliarVenda)?.ObterItemImportacaoParcial(item);
            // A null entry makes both comparisons false and is returned as null at the end. An
            // entry is also dropped when nothing is left to import, or when the imported amount
            // already equals the item quantity, for example 10 of 10.
            if ((itemImportacaoParcial != null && itemImportacaoParcial.QuantidadeImportar <= decimal.Zero) ||
                 itemImportacaoParcial?.QuantidadeImportada == item.Quantidade)
                return null;

            // The stock of a usable entry is committed before it is returned, so each call has
            // that side effect.
            if (itemImportacaoParcial.IsNotNull())
                itemImportacaoParcial.EfetivarEstoqueImportado();

            return itemImportacaoParcial;
        }

        /// <summary>
        /// Returns true only when the item's stock DTO has been marked for a stock kind that needs
        /// a specific instance. A DocumentoAuxiliarVenda qualifies only while its item still holds
        /// a plain EstoqueDto.
        /// </summary>
        private Boolean VerificarEstoqueItem(Movimentacao movimentacao, ItemDto item, ProdutoEmpresa produtoEmpresa)
        {
            if (movimentacao.Is<Orcamento>() || (movimentacao.Is<DocumentoAuxiliarVenda>() && item.IsNotNull() && item.Estoque.IsExactlyObject<EstoqueDto>()))
            {
                Estoque estoque = produtoEmpresa.Estoque;
                // Normal stock never needs a specific instance. Grade stock is also skipped for an
                // Orcamento.
                if ((movimentacao.Is<Orcamento>() && estoque.Is<EstoqueGrade>()) || estoque.IsNormal)
                {
                    return false;
                }
                // The stock DTO is replaced by the typed DTO and only its Id is kept. If no branch
                // matches, the method still returns true and leaves the DTO unchanged.
                if (estoque.Is<EstoqueSerial>())
                {
                    item.Estoque = new EstoqueSerialDto { Id = item.Estoque.Id };
                }
                else if (estoque.Is<EstoqueGrade>())
                {
                    item.Estoque = new EstoqueGradeDto { Id = item.Estoque.Id };
                }
                else if (estoque.Is<EstoqueLote>())
                {
                    item.Estoque = new EstoqueLoteDto { Id = item.Estoque.Id };
                }
                return true;
            }
            return false;
        }

        private void InverterCstTributacao(ItemDto itemDestino, IItem itemOrigem, Pessoa empresa)
        {
            // IPI and ICMS codes are copied only from product items of an auxiliary document.
            itemOrigem.ToDo<IItemDocumentoAuxiliarProduto>(item =>
            {
                itemDestino.Ipi.CstIPI = item.IPI.CstIPI.ObterCSTInversa().ProjectedAsDto();

                // For an emitter in the normal regime, an inverted CSOSN situation is converted to
                // a CST ICMS. The next block does the reverse for other regimes. When neither
                // condition holds, the destination's situation is left as it was.
                if (empresa.To<Emitente>().RegimeTributario.Is<RegimeNormal>() &&
                    item.Percentual.SituacaoTributaria.ToCSOSN().IsNotNull())
                    itemDestino.Percentual.SituacaoTributaria = item.Percentual.SituacaoTributaria.ObterSituacaoTributariaInversa().ToCSTICMS().ProjectedAsDto();

                if (empresa.To<Emitente>().RegimeTributario.IsNot<RegimeNormal>() &&
                    item.Percentual.SituacaoTributaria.ToCSTICMS().IsNotNull())
                    itemDestino.Percentual.SituacaoTributaria = item.Percentual.SituacaoTributaria.ObterSituacaoTributariaInversa().ToCSOSN().ProjectedAsDto();
            });

            // PIS and COFINS codes are copied from any auxiliary-document item.
            itemOrigem.ToDo<IItemDocumentoAuxiliar>(itemNota =>
            {
                itemDestino.Pis.CstPISCOFINS = itemNota.PIS.CstPISCOFINS.ObterCSTInversa().ProjectedAsDto();
                // When the inverted CST lists revenue natures, the last one in the list is chosen.
                if (itemDestino.Pis.CstPISCOFINS.NaturezasReceita.Any())
                    itemDestino.Pis.NaturezaReceita = itemDestino.Pis.CstPISCOFINS.NaturezasReceita.LastOrDefault();

                itemDestino.Cofins.CstPISCOFINS = itemNota.COFINS.CstPISCOFINS.ObterCSTInversa().ProjectedAsDto();
                if (itemDestino.Cofins.CstPISCOFINS.NaturezasReceita.Any())
                    itemDestino.Cofins.NaturezaReceita = itemDestino.Cofins.CstPISCOFINS.NaturezasReceita.LastOrDefault();
            });
        }

        /// <summary>
        /// The situation is changed only when the DTO's situation code differs from the stored one.
        /// Otherwise the entry is added without changing it.
        /// </summary>
        public async Task<MovimentacaoBaseDto> AdicionarHistorico(HistoricoDto historicoDto,
                                                Infrastructure.Crosscutting.Interfaces.IUsuarioIdentity usuarioIdentity)
        {
            AssertionConcern.AssertArgumentNotNull(historicoDto, nameof(historicoDto));

            // ObjectId.Parse throws when MovimentacaoReferencia is not a valid ObjectId string.
            var movimentacao = _movimentacaoRepositoryRead.GetOneBy(x => x.Id, ObjectId.Parse(historicoDto.MovimentacaoReferencia));

            if (historicoDto.SituacaoMovimentacao.Codigo != movimentacao.Situacao.Codigo)
            {
                // Electronic, consumer, manual and service invoices use their own services, which
                // also do their own saving.
                if (movimentacao.Is<NotaFiscalEletronicaSaida>() || movimentacao.Is<NotaFiscalConsumidorEletronica>())
                    return await _notaFiscalEletronicaSaidaAppService.AdicionarHistorico(historicoDto, usuarioIdentity);

                if (movimentacao.Is<NotaFiscalManual>())
                    return await _notaManualAppService.AdicionarHistorico(historicoDto, usuarioIdentity);

                if (movimentacao.Is<NotaFiscalServico>())
                    return await _notaFiscalServicoAppService.AdicionarHistorico(historicoDto, usuarioIdentity);

                // History is added before Update so that the stored document includes the new
                // entry.
                movimentacao.AdicionarHistorico(historicoDto.Morfar(usuarioIdentity.NomeUsuario));
                _movimentacaoRepositoryWrite.Update(movimentacao);

                // When the situation changed, the full DTO projection is returned. When it did not
                // change, the base projection is returned. Both are produced on the task scheduler
                // through Task.Factory.StartNew.
                return await Task.Factory.StartNew(() => movimentacao.ProjectedAsDto());
            }

            movimentacao.AdicionarHistoricoSemAlterarSituacao(historicoDto.Morfar(usuarioIdentity.NomeUsuario));
            _movimentacaoRepositoryWrite.Update(movimentacao);
            return await Task.Factory.StartNew(() => movimentacao.ProjectedAsBaseDto());
        }
    }
}
