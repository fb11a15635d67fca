/*
 * Supports entry movements in several ways. It fills fuel-tank data on an item DTO, builds a new
 * fiscal item from an existing item and an `ItemDevolucao`, and strips serial or lot stock DTOs
 * down to their Id. It also appends history entries to a stored movement and generates
 * stock-adjustment movements from a product list. History calls hand off to the NF-e entry or
 * purchase app services when the status changes; otherwise the movement is updated directly
 * through the write repository. The adjustment generator works per chunk: it builds a movement
 * DTO, fills and numbers its items, saves the converted entity and collects the Ids.
 */
using MelriRa.Application.Core.Contracts.CadastrosModulo;
using MelriRa.Application.Core.Contracts.MovimentacoesModulo;
using MelriRa.Application.Core.Projections.AuxiliaresProjection;
using MelriRa.Application.Core.Projections.CadastrosProjection;
using MelriRa.Application.Core.Projections.CadastrosProjection.Pessoas;
using MelriRa.Application.Core.Projections.CadastrosProjection.PessoasProjection;
using MelriRa.Application.Core.Projections.CadastrosProjection.PostosCombustiveis;
using MelriRa.Application.Core.Projections.FiscalProjection;
using MelriRa.Application.Core.Projections.MovimentacoesProjection;
using MelriRa.Application.Core.Projections.MovimentacoesProjection.Entradas;
using MelriRa.Application.Core.Projections.RegistroSistemaProjection;
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.OperacoesFiscal;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.PessoasAgg.Pessoas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.PostosCombustiveis;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Estoques;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Precos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Produtos;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Devolucoes;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Entradas;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.PessoasHistorico;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Exception.CustomException;
using MelriRa.Infrastructure.Crosscutting.Helpers.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Model.FinalidadesEmissaoNFe;
using MelriRa.Infrastructure.Crosscutting.Model.NaturezasOperacao;
using MelriRa.Infrastructure.Crosscutting.Validation;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MongoDB.Bson;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace MelriRa.Application.Main.MovimentacoesModulo
{
    public partial class MovimentacaoEntradaAppService : IMovimentacaoEntradaAppService
    {
        /// <summary>
        /// Only fuel products get tanks: it loads the tanks linked to the product reference,
        /// projects them to DTOs and puts the whole item quantity on the first tank.
        /// </summary>
        private void PreencherTanques(ItemDto dto)
        {
            // For any other product type `dto.Tanques` is left as it was.
            if (dto.ProdutoServico.Tipo != TipoProdutoServico.Combustivel) return;

            var tanquesCombustivel = _tanqueRepositoryRead.ObterPorCombustivel(dto.ProdutoServicoEmpresaReferencia.TryParseReferencia());
            dto.Tanques = TanqueProjection.ProjectedAsCollectionTanqueCombustivelDto(tanquesCombustivel).ToListEmptyWhenNull();
            // With no tanks, `FirstOrDefault` gives null and nothing is assigned. With three tanks
            // and a quantity of 500, only the first tank gets 500 and the other two keep their
            // projected quantity.
            var primeiroTanque = dto.Tanques.FirstOrDefault();
            if (primeiroTanque != null)
                primeiroTanque.Quantidade = dto.Quantidade;
        }

        /// <summary>
        /// Builds a new item marked as an entry, computed by the system and not cancelled. Stock
        /// and unit price come from `itemDevolucao`; date, observations, product and NCM/NBS come
        /// from `item`; company and recipient come from the movement; tax fields come from the
        /// product view of `item`.
        /// </summary>
        private IItem CriarItemMovimentacaoDevolucao
        (
          IItem item
        , ItemDevolucao itemDevolucao
        , Configuracao configuracao
        , Movimentacao movimentacao
        )
        {
            // This is a hard cast, so an item that does not implement
            // `IItemDocumentoFiscalProduto` throws `InvalidCastException` here.
            var itemAuxiliarProduto = (IItemDocumentoFiscalProduto)item;

            // Decimal places for quantity and unit price are read through `.Valor` on the
            // configuration, so both settings must be present.
            return FluentFactory<ItemDocumentoFiscalFactory>.Init()
                .SetarMovimentoEntrada(true)
                .SetarCalculadoPeloSistema(true)
                .SetarDataHora(item.DataHora)
                .SetarEstoque(itemDevolucao.Estoque)
                .SetarDecimaisQuantidade(configuracao.Geral.CasasDecimaisQuantidade.Valor)
                .SetarDecimaisPrecoUnitario(configuracao.Geral.CasasDecimaisValorUnitario.Valor)
                .SetarPrecoUnitario(itemDevolucao.PrecoUnitario)
                .SetarObservacao(item.Observacao)
                .SetarProdutoServico(item.ProdutoServico)
                .SetarProdutoServicoEmpresaReferencia(item.ProdutoServicoEmpresaReferencia)
                .SetarNCMNBS(item.NCMNBS)
                .SetarEmpresa((PessoaHistorico)movimentacao.Empresa)
                .SetarDestinatario(movimentacao.Pessoa)
                .SetarCancelado(false)
                .SetarObservacaoDigitada(item.ObservacaoDigitada)
                .SetarOperacaoFiscal(itemAuxiliarProduto.OperacaoFiscal)
                .SetarPercentual(itemAuxiliarProduto.Percentual)
                .SetarPercentualReformaTributaria(itemAuxiliarProduto.PercentualReformaTributaria)
                .SetarIpi(itemAuxiliarProduto.IPI)
                .SetarPis(itemAuxiliarProduto.PIS)
                .SetarCofins(itemAuxiliarProduto.COFINS)
                .SetarCodigoEspecificadorSubstituicaoTributaria(itemAuxiliarProduto.CodigoEspecificadorSubstituicaoTributaria)
                .SetarPesoBruto(itemAuxiliarProduto.PesoBruto)
                .SetarPesoLiquido(itemAuxiliarProduto.PesoLiquido)
                .SetarIndicadorEscalaRelevante(itemAuxiliarProduto.IndicadorEscalaRelevante)
                .SetarCnpjFabricante(itemAuxiliarProduto.CnpjFabricante)
                .SetarCodigoBeneficioFiscalUf(itemAuxiliarProduto.CodigoBeneficioFiscalUf)
                .SetarDescontarValorIcmsDesonerado(itemAuxiliarProduto.DescontarValorIcmsDesonerado)
                .SetarVendedor(itemAuxiliarProduto.To<IItemSaidaProduto>()?.Vendedor)
                .SetarTecnico(itemAuxiliarProduto.To<IItemSaidaServico>()?.Tecnico)
                .SetarFormulaDifal(itemAuxiliarProduto.FormulaDifal)
                .Criar();
        }

        /// <summary>
        /// For products whose stock is serial or lot, this replaces `item.Estoque` with a new DTO
        /// of the matching type that carries only the original Id, dropping every other field the
        /// DTO held.
        /// </summary>
        private void AjustarItemEstoqueEspecialPedidoCompra(ItemDto item, ProdutoServicoEmpresa produtoServicoEmpresa)
        {
            var estoque = produtoServicoEmpresa.To<ProdutoEmpresa>()?.Estoque;

            // Returns unchanged in three cases: when the product has no stock (including when the
            // `ProdutoEmpresa` conversion gives null), when the stock is `EstoqueGrade`, or when
            // it reports `IsNormal`.
            if
            (
             estoque.IsNull()
             ||
             estoque.Is<EstoqueGrade>()
             ||
             estoque.IsNormal
            )
            {
                return;
            }

            if (estoque.Is<EstoqueSerial>())
            {
                // `item.Estoque` must already be set here, because its Id is copied into the new
                // DTO.
                item.Estoque = new EstoqueSerialDto() { Id = item.Estoque.Id };
            }

            if (estoque.Is<EstoqueLote>())
            {
                item.Estoque = new EstoqueLoteDto() { Id = item.Estoque.Id };
            }

            return;
        }

        /// <summary>
        /// Loads the movement by reference and compares the incoming status code with the stored
        /// one. A change of status on an NF-e entry or a purchase note is handled by that type's
        /// own service. Any other status change, or an entry with the same status, is applied and
        /// saved here.
        /// </summary>
        public async Task<MovimentacaoBaseDto> AdicionarHistorico
        (
          HistoricoDto historicoDto
        , IUsuarioIdentity usuarioIdentity
        )
        {
            AssertionConcern.AssertArgumentNotNull(historicoDto, nameof(historicoDto));

            // `ObjectId.Parse` throws on a malformed reference, and the loaded movement is used
            // without a null check.
            var movimentacao = _movimentacaoRepositoryRead.GetOneBy(x => x.Id, ObjectId.Parse(historicoDto.MovimentacaoReferencia));

            if (historicoDto.SituacaoMovimentacao.Codigo != movimentacao.Situacao.Codigo)
            {
                if (movimentacao.Is<NotaFiscalEletronicaEntrada>())
                {
                    return await _notaFiscalEletronicaEntradaAppService.AdicionarHistorico(historicoDto, usuarioIdentity);
                }

                //Faz a verificação se a nota de compra já foi cadastrada
                if (movimentacao.Is<NotaFiscalCompra>())
                {
                    // The duplicate-registration check runs on the projected movement before the
                    // purchase service adds the history.
                    _compraAppService.VerificarNotaJaCadastrada(MovimentacaoProjection.ProjectedAsDto(movimentacao));
                    return await _compraAppService.AdicionarHistorico(historicoDto, usuarioIdentity);
                }

                // This path changes the status and returns the full `MovimentacaoDto` projection.
                movimentacao.AdicionarHistorico(HistoricoProjection.Morfar(historicoDto, usuarioIdentity.NomeUsuario));
                _movimentacaoRepositoryWrite.Update(movimentacao);
                // `StartNew` only wraps the synchronous projection in a task; the update above has
                // already been issued.
                return await Task.Factory.StartNew(() => MovimentacaoProjection.ProjectedAsDto(movimentacao));
            }

            // With the same status code, history is appended without touching the status, and only
            // the base DTO is returned.
            movimentacao.AdicionarHistoricoSemAlterarSituacao(HistoricoProjection.Morfar(historicoDto, usuarioIdentity.NomeUsuario));
            _movimentacaoRepositoryWrite.Update(movimentacao);
            return await Task.Factory.StartNew(() => MovimentacaoProjection.ProjectedAsBaseDto(movimentacao));
        }

        /// <summary>
        /// Creates one adjustment movement per chunk of products, with the user's company as the
        /// counterpart. The caller chooses `NotaFiscalCompra` or the NF-e entry conversion through
        /// `tipoMovimentacao`. It returns the Ids of the saved movements.
        /// </summary>
        public async Task<IEnumerable<string>> ObterMovimentacoesConferenciaEstoque(IEnumerable<Tuple<string, EstoqueDto>> produtos, string cfopReferencia, TipoPrecoTransferencia tipoPrecoTransferencia, string departamentoVendaReferencia, IUsuarioIdentity usuarioIdentity, TipoMovimentacao tipoMovimentacao)
        {
            var operacaoFiscal = OperacaoFiscalProjection.ProjectedAsDto(_operacaoFiscalRepositoryRead.GetById(ObjectId.Parse(cfopReferencia)));
            var emitente = _pessoaAppService.ObterPessoaPorId(usuarioIdentity.IdEmpresa);
            Configuracao configuracao = _configuracaoRepositoryRead.Get(usuarioIdentity);
            // The chunk size comes from configuration, falling back to 990 when that setting is
            // null. Following the loop comment, 2000 products at 990 per note would give notes of
            // 990, 990 and 20 items.
            IEnumerable<List<Tuple<string, EstoqueDto>>> listas = new List<Tuple<string, EstoqueDto>>(produtos).SplitList(configuracao.Geral.QuantidadeItensNotaAjusteMercadoria?.Valor ?? 990);
            IList<MovimentacaoDto> movimentacoes = new List<MovimentacaoDto>();

            //Laço para dividir os itens da nota em N notas, limitado pela configuração
            foreach (var listaProdutos in listas)
            {
                //Monta dados da movimentação de ajuste de mercadoria
                MovimentacaoBaseDto movimentacaoBase = await ObterDto(usuarioIdentity);
                // Each chunk starts from a fresh DTO from `ObterDto`, so no state carries over
                // between notes.
                movimentacaoBase.Pessoa = emitente;
                movimentacaoBase.Tipo = tipoMovimentacao;
                movimentacaoBase.CalculadoPeloSistema = true;
                MovimentacaoDto movimentacao = await AtualizarDto(usuarioIdentity, movimentacaoBase) as MovimentacaoDto;
                // Finality and nature are taken from the static tables by the fixed codes 1 and
                // 23; `FirstOrDefault` yields null if a code is absent.
                movimentacao.FinalidadeEmissaoNfe = CodigoDescricaoProjection.ProjectedAsDto(FinalidadesEmissaoNFe.Dados.FirstOrDefault(x => x.Codigo == 1));
                movimentacao.NaturezaOperacao = NaturezaOperacaoProjection.ProjectedAsDto(NaturezasOperacao.Dados.FirstOrDefault(x => x.Codigo == 23));
                if (tipoMovimentacao == TipoMovimentacao.NotaFiscalCompra)
                {
                    // Only purchase notes get entry and emission times set to local now; other
                    // types keep what `AtualizarDto` produced.
                    movimentacao.DataHoraEntradaSaida = DateTime.Now;
                    movimentacao.DataHoraEmissao = DateTime.Now;
                }

                /***********  INICIO DA MONTAGEM DE ITENS DA NOTA  ***********/

                IEnumerable<ProdutoServicoEmpresa> produtosServicos = _produtoServicoEmpresaRepositoryRead.AggregateInSync(produtos.Select(x => x.Item1.TryParseReferencia()));

                // The counter restarts for each chunk, so items are numbered from 1 within every
                // note.
                var numero = 0;

                foreach (var produto in listaProdutos)
                {
                    //Recupera o produto
                    ProdutoServicoEmpresa produtoServicoEmpresa = produtosServicos.FirstOrDefault(x => x.Id.Equals(produto.Item1.TryParseReferencia()));
                    numero++;
                    // The informed unit price is the product's cost, and the lookup result is
                    // dereferenced directly, so every reference in the chunk must exist among the
                    // loaded products.
                    var item = this.PreencherItemDto(new ItemDto()
                    {
                        ProdutoServicoEmpresaReferencia = produto.Item1,
                        Estoque = produto.Item2,
                        PrecoUnitarioInformado = produtoServicoEmpresa.Preco.Custo.Valor,
                        EmpresaMovimentacao = movimentacao.Empresa,
                        PessoaMovimentacao = movimentacao.Pessoa,
                        IndicadorPresencaCompradorMovimentacao = movimentacao.IndicadorPresencaComprador,
                        IndicadorOperacaoMovimentacao = movimentacao.IndicadorOperacao,
                        TipoMovimentacao = movimentacao.Tipo,
                        NaturezaOperacaoMovimentacao = movimentacao.NaturezaOperacao
                    }, _configuracaoRepositoryRead.Get(usuarioIdentity),
                    produtoServicoEmpresa, usuarioIdentity);
                    // The fiscal operation from `cfopReferencia` overrides whatever
                    // `PreencherItemDto` set, and the same DTO instance is shared by all items.
                    item.OperacaoFiscal = operacaoFiscal;
                    item.Numero = numero;
                    movimentacao.Itens.Add(item);
                }

                // Purchase type converts to `NotaFiscalCompra`; any other type converts to an NF-e
                // entry, which also receives the configuration.
                var entidadeMovimentacao = tipoMovimentacao == TipoMovimentacao.NotaFiscalCompra ? NotaFiscalCompraProjection.MorfarNotaFiscalCompra(movimentacao, usuarioIdentity.NomeUsuario) : NotaFiscalEletronicaEntradaProjection.MorfarNotaFiscalEletronicaEntrada(movimentacao, usuarioIdentity.NomeUsuario, configuracao);
                _movimentacaoRepositoryWrite.Add(entidadeMovimentacao);
                // The saved entity is projected back and refreshed, so the Id collected is the one
                // it has after `Add`.
                MovimentacaoDto entidadeMovimentacaoDto = await AtualizarDto(usuarioIdentity, MovimentacaoProjection.ProjectedAsDto(entidadeMovimentacao)) as MovimentacaoDto;
                movimentacoes.Add(entidadeMovimentacaoDto);
            }
            // Ids are returned in chunk order through a lazy `Select` over the collected list.
            return movimentacoes.Select(x => x.Id);
        }
    }
}
