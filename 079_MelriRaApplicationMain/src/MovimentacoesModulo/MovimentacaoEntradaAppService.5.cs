/*
 * Builds incoming-movement DTOs from stored data and handles the NF-e entry steps that go with
 * them. ObterMovimentacaoConferenciaEstoque builds a system-calculated movement from product
 * references and stock values, pricing each item at its cost. DuplicarMovimentacao clones a stored
 * movement into an unsaved DTO. Both rely on the injected read repositories and on the user's
 * configuration, and the clone's lookup lists come from PreencherCamposBaseDto. The remaining
 * methods confirm a recipient manifestation and then download the NF-e XML, or locate an entry
 * note's stored XML for printing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using MelriRa.Application.Core.Contracts.CadastrosModulo;
using MelriRa.Application.Core.Contracts.MovimentacoesModulo;
using MelriRa.Application.Core.Projections.AuxiliaresProjection;
using MelriRa.Application.Core.Projections.CadastrosProjection;
using MelriRa.Application.Core.Projections.CadastrosProjection.Pessoas;
using MelriRa.Application.Core.Projections.FinanceirosProjection;
using MelriRa.Application.Core.Projections.FinanceirosProjection.Contas;
using MelriRa.Application.Core.Projections.MovimentacoesProjection;
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
using MelriRa.Application.Main.Dto.Cadastros.TributacoesEstadual;
using MelriRa.Application.Main.Dto.Cadastros.UnidadesMedida;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.ConfiguracoesServidor;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.SequenciaisMovimentacoes;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.NaturezasOperacao;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.OperacoesFiscal;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.UnidadesMedida;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.CentrosCusto;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.Contas;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.FormasPagamento;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PlanosConta;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.ModelosDocumentoFiscal;
using MelriRa.Domain.Main.Services.MovimentacoesSer.Interfaces;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.DFe.ManifestacaoDestinatario;
using MelriRa.Infrastructure.Crosscutting.DFe.Util;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MongoDB.Bson;

namespace MelriRa.Application.Main.MovimentacoesModulo
{
    public partial class MovimentacaoEntradaAppService : IMovimentacaoEntradaAppService
    {
        /// <summary>
        /// Each tuple pairs a product reference string (Item1) with its stock data (Item2).
        /// cfopReferencia must parse as an ObjectId, and the fiscal operation it names is applied
        /// to every item.
        /// </summary>
        public async Task<MovimentacaoDto> ObterMovimentacaoConferenciaEstoque(IEnumerable<Tuple<string, EstoqueDto>> produtos, 
            string cfopReferencia, IUsuarioIdentity usuario, TipoPrecoTransferencia tipoPrecoTransferencia, TipoMovimentacao tipoMovimentacao)
        {
            var operacaoFiscal =
                CadastrosProjection.OperacaoFiscalProjection.ProjectedAsDto(
                    _operacaoFiscalRepositoryRead.GetById(ObjectId.Parse(cfopReferencia)));

            // The user's own company becomes the movement's Pessoa, replacing whatever ObterDto
            // filled in.
            var emitente = _pessoaAppService.ObterPessoaPorId(usuario.IdEmpresa);
            var movimentacaoDto = await ObterDto(usuario);

            movimentacaoDto.Pessoa = emitente;
            movimentacaoDto.Tipo = tipoMovimentacao;
            movimentacaoDto.CalculadoPeloSistema = true;

            // Item fields are copied from the DTO returned by AtualizarDto rather than from
            // movimentacaoDto, so the result must be a MovimentacaoDto for the cast to yield a
            // value.
            var dtoAtualizado = await AtualizarDto(usuario, movimentacaoDto) as MovimentacaoDto;
            // Loads every referenced product in one query. produtos is enumerated here and again
            // by the loop, so both passes must see the same sequence.
            var itensDb = _produtoServicoEmpresaRepositoryRead.AggregateInSync(produtos.Select(x => x.Item1.TryParseReferencia()));

            var numero = 0;

            foreach (var produto in produtos)
            {
                // Matches on the parsed reference. If a reference has no stored product, itemDb is
                // null and reading its cost below throws.
                var itemDb = itensDb.FirstOrDefault(x => x.Id.Equals(produto.Item1.TryParseReferencia()));
                // The counter is incremented before use, so three products become items 1, 2 and
                // 3, in input order.
                numero++;

                // The unit price is the product's cost price. The configuration is read again on
                // every pass of the loop.
                var novoItem = this.PreencherItemDto(new ItemDto
                {
                    ProdutoServicoEmpresaReferencia = produto.Item1,
                    Estoque = produto.Item2,
                    PrecoUnitarioInformado = itemDb.Preco.Custo.Valor,
                    EmpresaMovimentacao = dtoAtualizado.Empresa,
                    PessoaMovimentacao = dtoAtualizado.Pessoa,
                    IndicadorPresencaCompradorMovimentacao = dtoAtualizado.IndicadorPresencaComprador,
                    IndicadorOperacaoMovimentacao = dtoAtualizado.IndicadorOperacao,
                    TipoMovimentacao = dtoAtualizado.Tipo,
                    NaturezaOperacaoMovimentacao = dtoAtualizado.NaturezaOperacao
                }, _configuracaoRepositoryRead.Get(usuario), itemDb, usuario);

                // Set after PreencherItemDto, so this value replaces any fiscal operation that
                // method assigned.
                novoItem.OperacaoFiscal = operacaoFiscal;
                novoItem.Numero = numero;

                ((IList<ItemDto>)dtoAtualizado.Itens).Add(novoItem);
            }

            return dtoAtualizado;
        }

        /// <summary>
        /// Returns a plural, human-readable label for a movement type. Nfe and Ajuste share one
        /// label, and any type not listed throws ArgumentOutOfRangeException.
        /// </summary>
        private string ObterTipoMovimentacaoPlural(TipoMovimentacao origem)
        {
            switch (origem)
            {
                case TipoMovimentacao.Venda:
                    return "DAVs";
                case TipoMovimentacao.Servico:
                    return "DAVs OS";
                case TipoMovimentacao.PedidoCompra:
                    return "Pedidos de compra";
                case TipoMovimentacao.NotaCompra:
                    return "Notas fiscais de compra";
                case TipoMovimentacao.Nfe:
                case TipoMovimentacao.Ajuste:
                    return "Notas fiscais eletrônicas";
                case TipoMovimentacao.Nfce:
                    return "Cupons fiscais";
                case TipoMovimentacao.Orcamento3:
                    return "Pré-vendas";
                case TipoMovimentacao.Nfse:
                    return "Notas fiscais de serviço";
                case TipoMovimentacao.Manual:
                    return "Notas manuais";
                case TipoMovimentacao.Consumidor:
                    return "Notas fiscais de consumidor eletrônicas";
                case TipoMovimentacao.NfceEletronico:
                    return "Cupons fiscais eletrônicos";
                case TipoMovimentacao.Delivery:
                    return "Deliveries";
                case TipoMovimentacao.Orcamento1:
                    return "Orçamentos";
                default:
                    throw new ArgumentOutOfRangeException(nameof(origem), origem, null);
            }
        }

        /// <summary>
        /// Clones the stored movement and returns it as a new, unsaved DTO marked as duplicating.
        /// The DTO's lookup lists and defaults are then refilled from the current configuration.
        /// </summary>
        public async Task<MovimentacaoBaseDto> DuplicarMovimentacao(string idMovimentacao, TipoMovimentacao tipoMovimentacaoDestino, IUsuarioIdentity usuarioIdentity)
        {
            var movimentacaoDaBase = _movimentacaoRepositoryRead.GetOneBy(x => x.Id, ObjectId.Parse(idMovimentacao));

            // The domain clone receives the user's name. Items, however, are rebuilt below from
            // the original movement, not from the clone.
            var clonada = movimentacaoDaBase.Duplicar(usuarioIdentity.NomeUsuario);

            var dtoAtualizado = clonada.ProjectedAsDto();

            var configuracao = _configuracaoRepositoryRead.Get(usuarioIdentity);

            var itensDto = new List<ItemDto>();
            foreach (var item in movimentacaoDaBase.Itens)
            {
                // Typed-in items (ItemDigitado) are projected as they are. Every other item is
                // rebuilt through CriarItemMovimentacao, so its derived values are filled in
                // again. The original item number is kept in both cases.
                var itemDto = item.Is<ItemDigitado>() ? item.ProjectedAsDto() : await CriarItemMovimentacao(item.ProjectedAsDto(), usuarioIdentity);
                itemDto.Numero = item.Numero;

                itensDto.Add(itemDto);
            }

            dtoAtualizado.LimparObservacaoDavOs();
            dtoAtualizado.PreencherDataPrevisao();
            // Clearing the id makes a later save treat the DTO as a new movement instead of
            // overwriting the source.
            dtoAtualizado.LimparId();
            dtoAtualizado.Itens = itensDto;
            dtoAtualizado.Duplicando = true;
            // The clone is passed as the stored movement, so for an NF-e the sequence is taken
            // from the clone's document reference.
            this.PreencherCamposBaseDto(configuracao, dtoAtualizado, clonada);

            // Wraps an already finished value in a task; no further work runs on it.
            var tarefaMovimentacao = await Task.Factory.StartNew(() => dtoAtualizado);

            return tarefaMovimentacao;
        }

        /// <summary>
        /// Fills the DTO's option lists and financial defaults. It throws with a message when the
        /// configuration lacks a default incoming chart of accounts or cost center.
        /// </summary>
        private void PreencherCamposBaseDto(Configuracao configuracao, MovimentacaoDto movimentacaoDto, Movimentacao movimentacaoDaBase)
        {
            movimentacaoDto.UnidadesMedida = HelperIEnumerable.ToListEmptyWhenNull(UnidadeMedidaProjection.ProjectedAsCollectionDto(
                _unidadeMedidaRepositoryRead.Find(EntityBaseSpecification<UnidadeMedida>.All())));

            // Null-conditionals turn a missing configuration, financial section or reference into
            // an empty string, which the next line rejects.
            var planoContaPadraoReferencia = (configuracao?.Financeiro?.PlanoContaEntradaPadrao?.Referencia) ?? string.Empty;
            if (string.IsNullOrWhiteSpace(planoContaPadraoReferencia)) throw new Exception("Defina um plano de conta padrão");

            var planoContaPadrao = _planoContaRepositoryRead.GetByCodigoUnico(planoContaPadraoReferencia).Obter(planoContaPadraoReferencia);
            movimentacaoDto.PlanoContaPadrao = PlanoContaProjection.ProjectedAsDto(planoContaPadrao);

            var centroCustoPadraoReferencia = configuracao?.Financeiro?.CentroCustoEntradaPadrao?.Referencia ?? string.Empty;

            if (string.IsNullOrWhiteSpace(centroCustoPadraoReferencia)) throw new Exception("Defina um centro de custo padrão");

            var centroCustoPadrao = _centroCustoRepositoryRead.GetByCodigoUnico(centroCustoPadraoReferencia).Obter(centroCustoPadraoReferencia);
            movimentacaoDto.CentroCustoPadrao = CentroCustoProjection.ProjectedAsDto(centroCustoPadrao);

            var formasPagamento = _formaPagamentoRepositoryRead.Find(EntitySpecification<FormaPagamento>.Ativo());
            movimentacaoDto.FormasPagamento = FormaPagamentoProjection.ProjectedAsCollectionDto(formasPagamento);

            movimentacaoDto.OpcoesNaturezaOperacao =
                NaturezaOperacaoProjection.ProjectedAsCollectionDtoAtivas(_naturezaOperacaoRepositoryRead.GetAll(),
                    movimentacaoDto.NaturezaOperacao);

            var contas = _contaRepositoryRead.Find(EntitySpecification<Conta>.Ativo());
            movimentacaoDto.Contas = ContaProjection.ProjectedAsCollectionDto(contas);

            // Offers every fiscal document model except CTRC and NFS-e models.
            movimentacaoDto.OpcoesModelo = ModeloDocumentoFiscalProjection.ProjectedAsCollectionDto(
                ModelosDocumentoFiscal.Dados.Where(x => !x.Is<IModeloCtrc>() && !x.Is<IModeloNfse>()));

            // Sequence handling applies only to NF-e movements. For NF-e, configuration.Saida is
            // read without a null guard, so the output section must be configured.
            if (movimentacaoDto.Tipo == TipoMovimentacao.Nfe)
            {
                var sequenciaNFePadrao = configuracao.Saida.SequenciaMovimentacaoNFe;
                if (!sequenciaNFePadrao.IsValid)
                {
                    throw new Exception("Sequência de numeração para nota fiscal eletrônica não encontrada");
                }

                var sequenciasNfe = _sequenciaMovimentacaoRepositoryRead.Find(SequenciaMovimentacaoSpecification.PorSequenciaNfe());
                movimentacaoDto.OpcoesSequenciaMovimentacao = SequenciaMovimentacaoProjection.ProjectedAsCollectionDto(sequenciasNfe);

                // A new movement (no stored one) takes the configured default NF-e sequence. An
                // existing one takes the sequence its electronic fiscal document points to.
                if (movimentacaoDaBase.IsNull())
                {
                    movimentacaoDto.SequenciaMovimentacao = sequenciasNfe.FirstOrDefault(x => x.Id.Equals(sequenciaNFePadrao.ReferenciaObjectId)).ProjectedAsDto();
                }
                else
                {
                    movimentacaoDaBase.ToDo<DocumentoFiscalEletronico>(x => movimentacaoDto.SequenciaMovimentacao = sequenciasNfe.FirstOrDefault(s => s.Id.Equals(x.SequenciaMovimentacaoReferencia)).ProjectedAsDto());
                }

                // The series is taken from the first NF-e sequence found, not from the selected
                // one. It is null when the list is empty or that entry is not a SequenciaNFe.
                movimentacaoDto.Serie = (sequenciasNfe.FirstOrDefault() as SequenciaNFe)?.Serie;
            }

            // Keeps active CFOPs with codes below 5000, which under the CFOP numbering are the
            // entry codes. For example, 1102 is kept and 5102 is dropped.
            var operacoesFiscaisNaoDevolucao = _operacaoFiscalRepositoryRead.GetByFields(cfop => cfop.Ativo && cfop.Cfop.Codigo < 5000)
                .ProjectedAsCollectionDto();

            movimentacaoDto.OperacoesFiscais = operacoesFiscaisNaoDevolucao;

        }

        /// <summary>
        /// Sends the "confirm operation" manifestation for the access key before downloading the
        /// XML, so the download follows the confirmation. It returns the string the download
        /// service gives back.
        /// </summary>
        public string ConfirmarOperacaoDownloadXml(string chaveAcesso, IUsuarioIdentity usuarioIdentity)
        {
            var pessoaLogada = _pessoaRepositoryRead.GetOneBy(x => x.Id, ObjectId.Parse(usuarioIdentity.IdEmpresa));

            // Uses the server configuration, not the user configuration used elsewhere in this
            // class.
            var configuracao = _configuracaoServidorRepositoryRead.Get(usuarioIdentity);
            _manifestacaoDestinatarioService.EnviarManifestacaoDestinatarioConfirmarOperacao(pessoaLogada, chaveAcesso, configuracao);

            return _manifestacaoDestinatarioService.EfetuarDownloadXmlNFe(pessoaLogada, chaveAcesso, configuracao);
        }

        public async Task<ImpressaoDFeDto> ObterDanfeParaImpressao(string id, IUsuarioIdentity usuarioIdentity)
        {
            // The printed company data come from the logged-in user's company, while the folder
            // below is keyed by the movement's company tax id.
            var empresa = _pessoaRepositoryRead.GetById(ObjectId.Parse(usuarioIdentity.IdEmpresa));
            var movimentacao = _movimentacaoRepositoryRead.GetOneBy(x => x.Id, ObjectId.Parse(id));

            var chaveAcesso = movimentacao.ObterChaveAcesso();
            var geradorArquivos = new GeradorArquivos(movimentacao.Empresa.CpfCnpj);
            // Locates the note's XML under the entry-notes folder, using the access key and the
            // emission date.
            var pastaXmlNotasDeEntrada = geradorArquivos.ObterXmlPastaXmlNotasDeEntrada(chaveAcesso, movimentacao.DataHoraEmissao);

            var impressoDto = new ImpressaoDFeDto
            {
                EmpresaDto = PessoaProjection.ProjectedAsDto(empresa),
                DFe = pastaXmlNotasDeEntrada
            };

            // As in DuplicarMovimentacao, this only wraps the finished DTO in a task.
            var result = await Task.Factory.StartNew(() => impressoDto);

            return result;
        }
    }
}
