/*
 * Records history on sales-exit movements, marks DAVs as printed on an ECF, and builds
 * stock-adjustment notes from product lists. For history, a movement is loaded by id. Its
 * situation code is compared with the one in the request. Movements whose situation changes and
 * that are electronic, manual or service notes are handed to their own app services. Other
 * movements are updated here. Marking a DAV as printed saves the PAF-ECF D register first and then
 * flags the movement. Stock adjustment splits the products into groups, builds and stores one note
 * per group, and returns the new ids.
 */
using CodigoDescricaoProjection = MelriRa.Application.Core.Projections.AuxiliaresProjection.CodigoDescricaoProjection;
using HistoricoDto = MelriRa.Application.Main.Dto.Movimentacoes.HistoricoDto;
using ItemDto = MelriRa.Application.Main.Dto.Movimentacoes.ItemDto;
using MovimentacaoDto = MelriRa.Application.Main.Dto.Movimentacoes.MovimentacaoDto;
using NaturezaOperacaoProjection = MelriRa.Application.Core.Projections.CadastrosProjection.NaturezaOperacaoProjection;
using OperacaoFiscalProjection = MelriRa.Application.Core.Projections.CadastrosProjection.OperacaoFiscalProjection;
using ProdutoServicoEmpresaProjection = MelriRa.Application.Core.Projections.CadastrosProjection.ProdutosServicos.ProdutoServicoEmpresaProjection;
using RegistroD = MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.RegistrosPafEcf.RegistroD;
using DocumentoAuxiliarProjection = MelriRa.Application.Core.Projections.MovimentacoesProjection.DocumentoAuxiliarProjection;
using HistoricoProjection = MelriRa.Application.Core.Projections.MovimentacoesProjection.HistoricoProjection;
using MovimentacaoProjection = MelriRa.Application.Core.Projections.MovimentacoesProjection.MovimentacaoProjection;
using NotaFiscalEletronicaSaidaProjection = MelriRa.Application.Core.Projections.MovimentacoesProjection.Saidas.NotaFiscalEletronicaSaidaProjection;
using NotaFiscalManualProjection = MelriRa.Application.Core.Projections.MovimentacoesProjection.Saidas.NotaFiscalManualProjection;
using StatusDocumentoAuxiliarOrdemServicoProjection = MelriRa.Application.Core.Projections.MovimentacoesProjection.Saidas.StatusDocumentoAuxiliarOrdemServicoProjection;
using MongoDB.Bson;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
using MelriRa.Application.Core.Contracts.CadastrosModulo;
using MelriRa.Application.Core.Contracts.MovimentacoesModulo;
using MelriRa.Application.Core.Projections.CadastrosProjection;
using MelriRa.Application.Core.Projections.CadastrosProjection.ProdutosServicos;
using MelriRa.Application.Core.Projections.MovimentacoesProjection;
using MelriRa.Application.Core.Projections.MovimentacoesProjection.Saidas;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.SequenciaisMovimentacoes;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.OperacoesFiscal;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Produtos;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.RegistrosPafEcf;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Saidas;
using MelriRa.Infrastructure.Crosscutting.Empresa.Extensions;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Model;
using MelriRa.Infrastructure.Crosscutting.Model.FinalidadesEmissaoNFe;
using MelriRa.Infrastructure.Crosscutting.Model.IndicadoresOperacaoConsumidorFinal;
using MelriRa.Infrastructure.Crosscutting.Model.NaturezasOperacao;
using MelriRa.Infrastructure.Crosscutting.Model.TiposDocumentoFiscal;
using MelriRa.Infrastructure.Crosscutting.Validation;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using MelriRa.Domain.Core;
using MelriRa.Domain.Core.Model.TiposOrdenacao;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Itens;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Itens.ItemConstituicao;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Itens.ItemEntrega;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Itens.ItemReferenciaOrcamento;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Servicos;
using MelriRa.Domain.Main.Aggregates.DfeAgg.NotasFiscaisEletronicas.Saidas;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Saidas.AssociacoesOrcamentos;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Saidas.AssociacoesOrcamentos.Especializacoes;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Saidas.ContasReceber;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.TitulosContas;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Transferencias;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Vendas;
using MelriRa.Infrastructure.Crosscutting.Model.AssociacoesOrcamentos;
using MelriRa.Infrastructure.Crosscutting.Model.Indicadores;
using MelriRa.Infrastructure.Crosscutting.Model.Transportadoras;
using MelriRa.Infrastructure.Crosscutting.RegistrosPafEcf.Classes;
using ItensAssociacaoOrcamento = MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Saidas.AssociacoesOrcamentos.Especializacoes.ItensAssociacaoOrcamento;
using System.Dynamic;

namespace MelriRa.Application.Main.MovimentacoesModulo
{
    public partial class MovimentacaoSaidaAppService : IMovimentacaoSaidaAppService
    {
        /// <summary>
        /// Requires a non-null historicoDto. ObjectId.Parse throws on a malformed
        /// MovimentacaoReferencia. When the request's situation code differs from the stored one,
        /// the history goes through the situation-changing path: one of three delegated services,
        /// or the generic AdicionarHistorico with a full DTO as the result. When the codes match,
        /// AdicionarHistoricoSemAlterarSituacao is used and a base DTO is returned.
        /// </summary>
        public async Task<MovimentacaoBaseDto> AdicionarHistoricoEStatusAsync(HistoricoDto historicoDto, StatusDocumentoAuxiliarOrdemServicoDto status, IUsuarioIdentity usuarioIdentity)
        {
            AssertionConcern.AssertArgumentNotNull(historicoDto, "historicoDto");

            var movimentacao = _movimentacaoRepositoryRead
                .GetOneBy(x => x.Id, ObjectId.Parse(historicoDto.MovimentacaoReferencia));

            // Only order-service auxiliary documents take the status. It is set on the loaded
            // entity before any history branch runs. For every other type the status argument is
            // ignored.
            if (movimentacao.Is<DocumentoAuxiliarVendaOrdemServico>())
                movimentacao.To<DocumentoAuxiliarVendaOrdemServico>()
                    .SetarStatusDocumentoAuxiliarOrdemServico(StatusDocumentoAuxiliarOrdemServicoProjection.Morfar(status, usuarioIdentity.NomeUsuario));

            // Situation is compared by code only, so two situations with equal codes count as no
            // change.
            if (historicoDto.SituacaoMovimentacao.Codigo != movimentacao.Situacao.Codigo)
            {
                // NF-e and NFC-e are both routed to the electronic note service. Its result is
                // returned as is, and nothing further is saved by this method on this path.
                if (movimentacao.Is<NotaFiscalEletronicaSaida>() || movimentacao.Is<NotaFiscalConsumidorEletronica>())
                    return await _notaFiscalEletronicaSaidaAppService.AdicionarHistorico(historicoDto, usuarioIdentity);

                if (movimentacao.Is<NotaFiscalManual>())
                    return await _notaManualAppService.AdicionarHistorico(historicoDto, usuarioIdentity);

                if (movimentacao.Is<NotaFiscalServico>())
                    return await _notaFiscalServicoAppService.AdicionarHistorico(historicoDto, usuarioIdentity);

                // This is the generic path for any other movement type whose situation changes.
                // The history is added to the entity, and the entity is written back before
                // projecting.
                movimentacao.AdicionarHistorico(HistoricoProjection.Morfar(historicoDto, usuarioIdentity.NomeUsuario));
                _movimentacaoRepositoryWrite.Update(movimentacao);

                // The projection runs as a separate task via Task.Factory.StartNew. On this path
                // the result is the full movement DTO rather than the base DTO returned below.
                return await Task.Factory.StartNew(() =>
                    MovimentacaoProjection.ProjectedAsDto(movimentacao));
            }

            // When the situation is unchanged, the history is appended through the variant that
            // keeps the current situation.
            movimentacao.AdicionarHistoricoSemAlterarSituacao(HistoricoProjection.Morfar(historicoDto, usuarioIdentity.NomeUsuario));
            _movimentacaoRepositoryWrite.Update(movimentacao);

            return await Task.Factory.StartNew(() =>
                MovimentacaoProjection.ProjectedAsBaseDto(movimentacao));
        }

        /// <summary>
        /// Delegates directly to the service-note app service and returns its task without awaiting
        /// it.
        /// </summary>
        public Task InutilizarNotaFiscalServico(
            MovimentacaoBaseDto movimentacao, IUsuarioIdentity usuarioIdentity)
        {
            return _notaFiscalServicoAppService.InutilizarNotaFiscalServico(movimentacao, usuarioIdentity);
        }

        /// <summary>
        /// Looks up the movement's D2 register for the company. If none is found, it returns
        /// without touching the movement. Otherwise it saves the updated register and then flags
        /// the movement as printed on the ECF, in that order.
        /// </summary>
        public void AtualizarDavImpressoEcf(string numeroFabricacao, string mfAdicional, string marcaEcf, string modeloEcf, int coo, string movimentacaoReferencia, string idEmpresa, string nomeUsuario)
        {
            // The specifications are composed from the inside out: register type RegistroD2, then
            // the company id, then the movement id. The `as RegistroD` cast yields null when the
            // result is not a RegistroD, and the null check below covers that case.
            var registroD = _registroPafEcfRepositoryRead.ObterRegistroPafEcf<RegistroPafEcf>(
                RegistroPafEcfSpecifications.PorMovimentacaoRegistroD(
                    RegistroPafEcfSpecifications.PorEmpresa(
                        RegistroPafEcfSpecifications.PorTipoRegistro<RegistroD2>(), ObjectId.Parse(idEmpresa)), ObjectId.Parse(movimentacaoReferencia))) as RegistroD;

            if (registroD.IsNull())
                return;

            // The update returns a register object, and that returned object is the one persisted.
            var novoRegistroD = registroD.AtualizarRegistroD2DavImpressoEcf(numeroFabricacao, mfAdicional, marcaEcf, modeloEcf, coo);

            _registroPafEcfRepositoryWrite.Atualizar(novoRegistroD);

            SetarDavImpressoEcf(movimentacaoReferencia, nomeUsuario);
        }

        /// <summary>
        /// Loads the movement by id and converts it to DocumentoAuxiliarPrevisao. If the converted
        /// value is null, it returns without saving. Otherwise it sets the printed flag with the
        /// user's name and updates the movement.
        /// </summary>
        private void SetarDavImpressoEcf(string movimentacaoReferencia, string nomeUsuario)
        {
            var movimentacao =
                _movimentacaoRepositoryRead.GetById(ObjectId.Parse(movimentacaoReferencia)).To<DocumentoAuxiliarPrevisao>();

            if (movimentacao.IsNull())
                return;

            movimentacao.SetarImpressoEcf(nomeUsuario);

            _movimentacaoRepositoryWrite.Update(movimentacao);
        }

        /// <summary>
        /// Builds stock-adjustment notes for (product reference, stock) pairs. The company's own
        /// person record is used as both the counterpart and the company of each note. Every item
        /// gets the same fiscal operation, loaded once from cfopReferencia. The return value lists
        /// the ids of the created notes, in the order their groups were processed.
        /// </summary>
        public async Task<IEnumerable<string>> ObterMovimentacoesConferenciaEstoque(IEnumerable<Tuple<string, EstoqueDto>> produtos, string cfopReferencia,
            TipoPrecoTransferencia tipoPrecoTransferencia, string departamentoVendaReferencia, IUsuarioIdentity usuarioIdentity, TipoMovimentacao tipoMovimentacao)
        {
            var emitente = _pessoaAppService.ObterPessoaPorId(usuarioIdentity.IdEmpresa);
            var operacaoFiscal = OperacaoFiscalProjection.ProjectedAsDto(
                _operacaoFiscalRepositoryRead.GetById(ObjectId.Parse(cfopReferencia)));

            var configuracao = _configuracaoRepositoryRead.Get(usuarioIdentity);

            // The per-note item limit comes from configuration and falls back to 990 when unset.
            // SplitList uses it to group the products, and each group becomes one note.
            var listaProdutosGrupoNota = new List<Tuple<string, EstoqueDto>>(produtos).SplitList(configuracao.Geral.QuantidadeItensNotaAjusteMercadoria?.Valor ?? 990);
            IList<Movimentacao> movimentacoes = new List<Movimentacao>();

            foreach (var listaProdutos in listaProdutosGrupoNota)
            {
                // Each group starts from a DTO filled by AtualizarDto, with the system-calculated
                // flag set. The cast to MovimentacaoDto assumes AtualizarDto returns that type.
                var movimentacao = await AtualizarDto(usuarioIdentity, new MovimentacaoDto
                {
                    Pessoa = emitente,
                    Empresa = emitente,
                    Tipo = tipoMovimentacao,
                    CalculadoPeloSistema = true
                }) as MovimentacaoDto;

                // Only manual notes take a number here, drawn from the company's manual-note
                // sequence. Other types are left without a number at this step.
                if (tipoMovimentacao == TipoMovimentacao.NotaFiscalManual)
                    movimentacao.Numero = _sequenciaMovimentacaoRepositoryWrite.Proximo<SequenciaNotaManual>(ObjectId.Parse(usuarioIdentity.IdEmpresa));

                // Item numbering restarts for every note. For example, a group of three products
                // gets items 1, 2 and 3, and the next group starts again at 1.
                int numeroItem = 0;
                // These are the fixed-table entries with codes 1 and 23. If a table has no such
                // code, FirstOrDefault passes null to the projection.
                movimentacao.FinalidadeEmissaoNfe = CodigoDescricaoProjection.ProjectedAsDto(FinalidadesEmissaoNFe.Dados.FirstOrDefault(x => x.Codigo == 1));
                movimentacao.NaturezaOperacao = NaturezaOperacaoProjection.ProjectedAsDto(NaturezasOperacao.Dados.FirstOrDefault(x => x.Codigo == 23));

                // All products of the group are loaded in one call. Each pair is then matched in
                // memory by its parsed reference.
                var produtosServico = _produtoServicoEmpresaRepositoryRead.AggregateInSync(
                    listaProdutos.Select(x => x.Item1.TryParseReferencia()));

                foreach (var produto in listaProdutos)
                {
                    var produtoEmpresa = produtosServico.FirstOrDefault(x => x.Id.Equals(produto.Item1.TryParseReferencia()));

                    // The price stays 0 for any transfer-price type not handled by the switch.
                    decimal preco = 0;
                    switch (tipoPrecoTransferencia)
                    {
                        case TipoPrecoTransferencia.Custo: preco = produtoEmpresa.ValorCusto; break;
                        case TipoPrecoTransferencia.CustoMedio:
                            // Average cost and last purchase price exist only on ProdutoEmpresa.
                            // The value falls back to 0 when the conversion yields null or the
                            // value itself is null.
                            preco = produtoEmpresa.To<ProdutoEmpresa>()?.ValorCustoMedio ?? 0; break;
                        case TipoPrecoTransferencia.UltimaCompra: preco = produtoEmpresa.To<ProdutoEmpresa>()?.PrecoUltimaCompra ?? 0; break;
                        case TipoPrecoTransferencia.Venda: preco = produtoEmpresa.Preco.PrecoVendaVigente; break;
                    }

                    numeroItem++;

                    // The operation indicator depends on the emitter's classification. Codes 6, 7
                    // and 8 select the final-consumer indicator, and any other code selects the
                    // normal one.
                    var item = PreencherItemDto(new ItemDto
                    {
                        CalculadoPeloSistema = true,
                        ProdutoServicoEmpresaReferencia = produto.Item1,
                        Estoque = produto.Item2,
                        PrecoUnitarioInformado = preco,
                        EmpresaMovimentacao = movimentacao.Empresa,
                        PessoaMovimentacao = movimentacao.Pessoa,
                        IndicadorPresencaCompradorMovimentacao = movimentacao.IndicadorPresencaComprador,
                        IndicadorOperacaoMovimentacao = (emitente.Classificacao.Codigo == 6 ||
                                                         emitente.Classificacao.Codigo == 8 ||
                                                         emitente.Classificacao.Codigo == 7)
                            ? CodigoDescricaoProjection.ProjectedAsDto(IndicadoresOperacaoConsumidorFinal.ObterConsumidorFinal())
                            : CodigoDescricaoProjection.ProjectedAsDto(IndicadoresOperacaoConsumidorFinal.ObterNormal()),
                        TipoMovimentacao = movimentacao.Tipo,
                        NaturezaOperacaoMovimentacao = movimentacao.NaturezaOperacao,
                        DepartamentoReferencia = departamentoVendaReferencia
                    }, produtoEmpresa, configuracao);

                    // Assigned after PreencherItemDto, so these values are the ones the item
                    // keeps.
                    item.OperacaoFiscal = operacaoFiscal;
                    item.Numero = numeroItem;

                    movimentacao.Itens.Add(item);
                }

                // Only NotaFiscalEletronicaSaida is built as an electronic note. Every other type,
                // manual notes included, goes through the manual-note projection with the note's
                // own nature of operation.
                var movimentacaoEntidade = tipoMovimentacao == TipoMovimentacao.NotaFiscalEletronicaSaida ?
                    NotaFiscalEletronicaSaidaProjection.MorfarNotaFiscalEletronicaSaida(movimentacao, usuarioIdentity.NomeUsuario, configuracao, false) :
                    NotaFiscalManualProjection.MorfarNotaFiscalManual(movimentacao, usuarioIdentity.NomeUsuario, configuracao, movimentacao.NaturezaOperacao);

                // Each note is added to the repository as soon as its group is built, before the
                // next group is processed.
                _movimentacaoRepositoryWrite.Add(movimentacaoEntidade);
                movimentacoes.Add(movimentacaoEntidade);
            }

            return movimentacoes.Select(x => x.Id.ToStringEmptyWhenDefault());
        }

        /// <summary>
        /// Maps a movement type to its plural display label. Electronic fiscal coupons share the
        /// NF-e label. Any type not listed throws ArgumentOutOfRangeException.
        /// </summary>
        private string ObterTipoMovimentacaoPlural(TipoMovimentacao origem)
        {
            switch (origem)
            {
                case TipoMovimentacao.Orcamento: return "DAVs";
                case TipoMovimentacao.OrcamentoOs: return "DAVs OS";
                case TipoMovimentacao.PedidoCompra: return "Pedidos de compra";
                case TipoMovimentacao.NotaFiscalCompra: return "Notas fiscais de compra";
                case TipoMovimentacao.CupomFiscalEletronico:
                case TipoMovimentacao.NotaFiscalEletronicaSaida: return "Notas fiscais eletrônicas";
                case TipoMovimentacao.CupomFiscal: return "Cupons fiscais";
                case TipoMovimentacao.PreVenda: return "Pré-vendas";
                case TipoMovimentacao.NotaFiscalServico: return "Notas fiscais de serviço";
                case TipoMovimentacao.NotaFiscalManual: return "Notas manuais";
                case TipoMovimentacao.NotaFiscalConsumidorEletronica: return "Notas fiscais de consumidor eletrônicas";
                case TipoMovimentacao.CupomFiscalEletronicoParaNota: return "Cupons fiscais eletrônicos";
                case TipoMovimentacao.Delivery: return "Deliveries";
                case TipoMovimentacao.Cotacao: return "Orçamentos";
                case TipoMovimentacao.RegistroVenda: return "Registros de venda";
                default: throw new ArgumentOutOfRangeException("origem", origem, null);
            }
        }
    }
}
