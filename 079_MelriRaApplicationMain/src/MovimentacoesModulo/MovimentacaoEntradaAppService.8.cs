/*
 * Builds and refreshes the edit DTO for an entry movement. NovoRegistro takes the incoming DTO, or
 * a stored movement when the DTO has an Id, and fills it with option lists and defaults for the
 * edit form. Those come from the read repositories and the user's configuration, and it throws
 * when a required default plan of accounts, cost center or numbering sequence is not configured.
 * RecarregarRegistro reloads an existing movement and copies its history, installments, freight,
 * volume and observation onto a MovimentacaoDto, gathering the fiscal documents it references.
 * Both methods return the input untouched when it is a MovimentacaoDtoNull.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using MelriRa.Application.Main.Dto.Cadastros.TributacoesEstadual;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.SequenciaisMovimentacoes;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.LocaisEstoque;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.OperacoesFiscal;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Juridicas;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.Contas;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.FormasPagamento;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PlanosConta;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Entradas;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.ModelosDocumentoFiscal;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.NaturezasOperacao;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Saidas;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Application.Core.Contracts.MovimentacoesModulo;
using MelriRa.Application.Core.Projections.AuxiliaresProjection;
using MelriRa.Application.Core.Projections.CadastrosProjection;
using MelriRa.Application.Core.Projections.CadastrosProjection.LocaisEstoque;
using MelriRa.Application.Core.Projections.CadastrosProjection.Pessoas;
using MelriRa.Application.Core.Projections.FinanceirosProjection;
using MelriRa.Application.Core.Projections.FinanceirosProjection.Contas;
using MelriRa.Application.Core.Projections.FinanceirosProjection.PagamentosRecebimentos;
using MelriRa.Application.Core.Projections.MovimentacoesProjection;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.UnidadesMedida;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Validation;
using MoreLinq;
using MongoDB.Bson;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.OrientacoesDanfe;
using MelriRa.Infrastructure.Crosscutting.Model;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Fisicas;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.CentrosCusto;
using MelriRa.Application.Core.Contracts.CadastrosModulo;

namespace MelriRa.Application.Main.MovimentacoesModulo
{
    public partial class MovimentacaoEntradaAppService: IMovimentacaoEntradaAppService, IMovimentacaoAppService, IReferenciaEmpresaAppService<MovimentacaoBaseDto>, IReferenciaAtualizarEmpresaAppService<MovimentacaoBaseDto>
	{
		public async Task<MovimentacaoBaseDto> NovoRegistro(MovimentacaoBaseDto movimentacaoBaseDto, IUsuarioIdentity usuarioIdentity)
        {
            // A null-object DTO is handed back as is, so no repository is queried for it.
            if (HelperObject.Is<MovimentacaoDtoNull>(movimentacaoBaseDto)) return movimentacaoBaseDto;

            // A base DTO that is not already a MovimentacaoDto is copied field by field into a new
            // MovimentacaoDto; base fields not listed here start at their defaults.
            var movimentacaoDto = (movimentacaoBaseDto as MovimentacaoDto) ?? new MovimentacaoDto()
            {
                Id = movimentacaoBaseDto.Id,
                DataInclusao = movimentacaoBaseDto.DataInclusao,
                Versao = movimentacaoBaseDto.Versao,
                Ativo = movimentacaoBaseDto.Ativo,
                Numero = movimentacaoBaseDto.Numero,
                DataHoraEmissao = movimentacaoBaseDto.DataHoraEmissao,
                Historicos = movimentacaoBaseDto.Historicos,
                Pessoa = movimentacaoBaseDto.Pessoa,
                Total = movimentacaoBaseDto.Total,
                Situacao = movimentacaoBaseDto.Situacao,
                OpcoesSituacao = movimentacaoBaseDto.OpcoesSituacao,
                Tipo = movimentacaoBaseDto.Tipo,
                ChaveAcesso = movimentacaoBaseDto.ChaveAcesso,
                DataHoraEntradaSaida = movimentacaoBaseDto.DataHoraEntradaSaida,
                Md5 = movimentacaoBaseDto.Md5,
                CalculadoPeloSistema = movimentacaoBaseDto.CalculadoPeloSistema,
                FinalidadeEmissaoNfe = movimentacaoBaseDto.FinalidadeEmissaoNfe,
            };

            Movimentacao movimentacao = null;
            // Only a DTO that is not transient is looked up; ObjectId.Parse throws when its Id is
            // not a valid ObjectId string.
            if (!movimentacaoDto.IsTransient())
            {
                movimentacao = _movimentacaoRepositoryRead.GetOneBy(x => x.Id, ObjectId.Parse(movimentacaoBaseDto.Id));
                // When the movement is found, the DTO is replaced by a projection of the stored
                // entity, so values typed into the incoming DTO are dropped. When it is not found,
                // movimentacao stays null and the converted input is kept, which sends the
                // sequence choice below down the new-record branch.
                if (movimentacao.IsNotNull()) movimentacaoDto = MovimentacaoProjection.ProjectedAsDto(movimentacao);
            }



            movimentacaoDto.UnidadesMedida = UnidadeMedidaProjection.ProjectedAsCollectionDto(_unidadeMedidaRepositoryRead.Find(EntityBaseSpecification<UnidadeMedida>.All()));

            var configuracao = _configuracaoRepositoryRead.Get(usuarioIdentity);

            var contas = _contaRepositoryBaseRead.Find(EntitySpecification<Conta>.Ativo());

            // A missing configuration, financial section or reference all collapse to an empty
            // string and end in the exception below. So from here on configuracao is known to be
            // non-null, which the later configuracao.Entrada accesses depend on.
            var planoContaId = configuracao?.Financeiro?.PlanoContaEntradaPadrao?.Referencia ?? string.Empty;
            if (string.IsNullOrWhiteSpace(planoContaId)) throw new Exception("Defina um plano de conta padrão");
            var planoContaPadrao = _planoContaRepositoryRead.GetByCodigoUnico(planoContaId).Obter(planoContaId);

            var centroCustoId = configuracao?.Financeiro?.CentroCustoEntradaPadrao?.Referencia ?? string.Empty;
            if (string.IsNullOrWhiteSpace(centroCustoId)) throw new Exception("Defina um centro de custo padrão");
            var centroCustoPadrao = _centroCustoRepositoryRead.GetByCodigoUnico(centroCustoId).Obter(centroCustoId);

            if (movimentacaoDto.Tipo == TipoMovimentacao.PedidoCompra)
            {
                // For a purchase order the configured sequence must be valid, otherwise the method
                // throws before loading any options.
                var sequenciaPedidoPadrao = configuracao.Entrada.SequenciaMovimentacaoPedidoCompra;
                if (!sequenciaPedidoPadrao.IsValid) throw new Exception("Sequência de numeração para Pedido de compra não encontrada");
            }

            if (movimentacaoDto.Tipo == TipoMovimentacao.Entrada)
            {
                var sequenciaNFePadrao = configuracao.Entrada.SequenciaMovimentacaoNFe;
                if (!sequenciaNFePadrao.IsValid) throw new Exception("Sequência de numeração para nota fiscal eletrônica não encontrada");

                // All NFe sequences become the selectable options, and Serie is taken from the
                // first of them, not from the sequence selected below.
                var sequenciasNfe = _sequenciaMovimentacaoRepositoryRead.Find(SequenciaMovimentacaoSpecification.PorSequenciaNfe());
            
                movimentacaoDto.OpcoesSequenciaMovimentacao = SequenciaMovimentacaoProjection.ProjectedAsCollectionDto(sequenciasNfe);
                movimentacaoDto.Serie = sequenciasNfe.FirstOrDefault()?.To<SequenciaNFe>()?.Serie;

                // A record with no stored movement gets the configured default sequence. A stored
                // movement that is a DocumentoFiscalEletronico keeps its own sequence reference.
                // If no option matches, FirstOrDefault passes null to the projection.
                if (movimentacao.IsNull())
                {
                    movimentacaoDto.SequenciaMovimentacao = SequenciaMovimentacaoProjection.ProjectedAsDto(sequenciasNfe.FirstOrDefault(x => x.Id.Equals(sequenciaNFePadrao.ReferenciaObjectId)));
                }
                else
                {
                    movimentacao.ToDo<DocumentoFiscalEletronico>(x =>
                    {
                        movimentacaoDto.SequenciaMovimentacao =
                            SequenciaMovimentacaoProjection.ProjectedAsDto(
                                sequenciasNfe.FirstOrDefault(s => s.Id.Equals(x.SequenciaMovimentacaoReferencia)));
                    });
                }

                // For each active company registration, both the accountant's CNPJ (through the
                // Fisica view) and the company's own CpfCnpj are collected; null values are
                // skipped and duplicates removed.
                var listaCertificados = _pessoaRepositoryRead.Find(PessoaSpecifications.AtivoPorTipoCadastro(true, TipoPessoaCadastro.Empresa)).ToListEmptyWhenNull();
                var cpfCnpjCertificadoLogado = new List<string>();
                // With no companies the authorization list is left as it was on the DTO rather
                // than set to empty.
                if (listaCertificados.Any())
                {
                    cpfCnpjCertificadoLogado.AddRange(listaCertificados.Select(a => a.To<Fisica>().Contabilista?.CnpjContabilidade).Where(a => a.IsNotNull()));
                    cpfCnpjCertificadoLogado.AddRange(listaCertificados.Select(a => a.CpfCnpj).Where(a => a.IsNotNull()));
                    movimentacaoDto.ListaCpfCnpjAutorizacaoObterXmlNfe = new List<string>(cpfCnpjCertificadoLogado).Distinct();
                }
            }

            // The logged-in user's company is loaded by IdEmpresa; the cast yields null if that
            // person is not a Juridica.
            var juridica = _pessoaRepositoryRead.GetById(ObjectId.Parse(usuarioIdentity.IdEmpresa)) as Juridica;

            var formasPagamento = _formaPagamentoRepositoryRead.Find(EntitySpecification<FormaPagamento>.Ativo());

            // Only active CFOPs below 5000 are offered, the 1xxx–3xxx entry range of the CFOP
            // table: 1102 passes, 5102 does not.
            var operacoesFiscais = OperacaoFiscalProjection.ProjectedAsCollectionDto(
                _operacaoFiscalRepositoryRead.GetByFields(cfop => cfop.Ativo && cfop.Cfop.Codigo < 5000) );

            // The default DANFE orientation from the configuration is applied only to a transient
            // DTO; a stored movement keeps the value projected from it.
            if (movimentacaoDto.IsTransient()) movimentacaoDto.OrientacaoDanfe = CodigoDescricaoProjection.ProjectedAsDto(OrientacoesDanfe.Dados.FirstOrDefault(o => o.Codigo.Equals(configuracao.Entrada.OrientacaoDanfe.Valor)));

            // All natures are read, and the DTO's current natureza is passed alongside them to the
            // projection that builds the active options.
            movimentacaoDto.OpcoesNaturezaOperacao = NaturezaOperacaoProjection.ProjectedAsCollectionDtoAtivas( _naturezaOperacaoRepositoryRead.GetAll(), movimentacaoDto.NaturezaOperacao);

            movimentacaoDto.Contas = ContaProjection.ProjectedAsCollectionDto(contas);

            // Every model that is not a CTRC model is offered, and among CTRC models only the one
            // whose Modelo equals "07" is kept.
            movimentacaoDto.OpcoesModelo = ModeloDocumentoFiscalProjection.ProjectedAsCollectionDto(ModelosDocumentoFiscal.Dados.Where(x => !x.Is<IModeloCtrc>() || x.Modelo.Equals("07")));

            movimentacaoDto.PlanoContaPadrao = PlanoContaProjection.ProjectedAsDto(planoContaPadrao);
            movimentacaoDto.FormasPagamento = FormaPagamentoProjection.ProjectedAsCollectionDto(formasPagamento);
            movimentacaoDto.CentroCustoPadrao = CentroCustoProjection.ProjectedAsDto(centroCustoPadrao);
            movimentacaoDto.FormasPagamento = FormaPagamentoProjection.ProjectedAsCollectionDto(formasPagamento);
            movimentacaoDto.OperacoesFiscais = operacoesFiscais;
            movimentacaoDto.Empresa = PessoaProjection.ProjectedAsDto(juridica);

            // All loading above has already run synchronously; StartNew only wraps the finished
            // DTO in a task.
            var doc = await Task.Factory.StartNew(() => movimentacaoDto);

            return doc;
        }

        /// <summary>
        /// Reloads from the stored movement only the parts that change after saving, without
        /// rebuilding option lists as NovoRegistro does.
        /// </summary>
        public MovimentacaoBaseDto RecarregarRegistro(MovimentacaoBaseDto movimentacaoBaseDto, IUsuarioIdentity usuarioIdentity)
        {
            if (HelperObject.Is<MovimentacaoDtoNull>(movimentacaoBaseDto)) return movimentacaoBaseDto;
            var movimentacao =
                _movimentacaoRepositoryRead.GetOneBy(x => x.Id, ObjectId.Parse(movimentacaoBaseDto.Id));

            // An unknown Id, or an input that is not a MovimentacaoDto, leaves the DTO unchanged.
            if (movimentacao.IsNull()) return movimentacaoBaseDto;

            var movimentacaoDto = movimentacaoBaseDto as MovimentacaoDto;
            if (movimentacaoDto.IsNull()) return movimentacaoBaseDto;

            movimentacaoDto.Historicos = movimentacao.Historicos.ProjectedAsCollectionDto();
            // Installments are cleared first, so a movement that is not an
            // IMovimentacaoPagamentoRecebimento ends with null instead of stale parcels.
            movimentacaoBaseDto.PagamentosRecebimentos = null;

            movimentacao.ToDo<IMovimentacaoPagamentoRecebimento>(pr =>
            {
                movimentacaoDto.PagamentosRecebimentos = PagamentoRecebimentoProjection.ProjectedAsCollectionDto(pr.PagamentoRecebimento.Parcelas);
            });

            // Code and description are copied into the DTO's existing ModalidadeFrete object,
            // which must already be non-null; nothing happens when the stored movement has no
            // freight modality.
            movimentacao.ToDo<DocumentoAuxiliar>(x =>
            {
                if (x.ModalidadeFrete.IsNull()) return;
                movimentacaoDto.ModalidadeFrete.Codigo = x.ModalidadeFrete.Codigo;
                movimentacaoDto.ModalidadeFrete.Descricao = x.ModalidadeFrete.Descricao;

            });

            movimentacao.ToDo<IMovimentacaoVolume>(x =>
            {
                movimentacaoDto.QuantidadeVolume = x.QuantidadeVolume;
                movimentacaoDto.LocalEstoqueVolume = LocalEstoqueProjection.ProjectedAsEntragaSaidaDto(x.LocalEstoqueVolume);
                movimentacaoDto.DataMovimentoVolume = x.DataMovimentacaoVolume;
            });

            // The stored observation is appended to whatever text the DTO already holds, so each
            // reload appends it again.
            movimentacao.ToDo<IMovimentacaoObservacao>(movimentacaoObservacao =>
            {
                movimentacaoDto.Observacao += movimentacaoObservacao.Observacao;
            });

            var documentosFiscaisReferenciados = new List<DocumentoFiscalReferenciadoDto>();

            // An electronic fiscal document is referenced by its chave de acesso as stored.
            movimentacao.ToDo<DocumentoFiscalEletronico>(documentoFiscalEletronico =>
            {
                documentosFiscaisReferenciados.Add(new DocumentoFiscalReferenciadoDto()
                {
                    ChaveAcesso = documentoFiscalEletronico.ChaveAcesso
                });
            });

            // For an electronic coupon the stored key is passed through
            // HelperString.ExtrairChaveDfe before it is recorded.
            movimentacao.ToDo<CupomFiscalEletronico>(cupomFiscalEletronico =>
            {
                documentosFiscaisReferenciados.Add(new DocumentoFiscalReferenciadoDto()
                {
                    ChaveAcesso = HelperString.ExtrairChaveDfe(cupomFiscalEletronico.ChaveAcesso)
                });
            });

            // A non-electronic coupon has no access key, so it is identified by COO, ECF sequence
            // number, manufacture number (empty when null) and emission date.
            movimentacao.ToDo<CupomFiscal>(cupomFiscal =>
            {
                documentosFiscaisReferenciados.Add(new DocumentoFiscalReferenciadoDto()
                {
                    NumeroCoo = cupomFiscal.Coo,
                    NumeroEcf = cupomFiscal.NumeroSequencialEcf,
                    NumeroFabricacao = HelperString.ToStringEmptyWhenNull(cupomFiscal.NumeroFabricacao),
                    DataEmissao = cupomFiscal.DataHoraEmissao

                });
            });

            // The DFE's chave de acesso is compared with the entries gathered above, and a match
            // throws with that key in the message.
            movimentacao.ToDo<DocumentoFiscalEletronico>(dfe =>
            {
                if (documentosFiscaisReferenciados.Any(x => x.ChaveAcesso.Equals(dfe.ChaveAcesso))) throw new Exception($"O documento fiscal com chave de acesso {dfe.ChaveAcesso} já foi referenciado.");
            });

            return movimentacaoDto;
        }
    }
}
