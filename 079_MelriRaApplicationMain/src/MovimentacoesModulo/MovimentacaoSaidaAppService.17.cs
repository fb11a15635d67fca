/*
 * Builds sales documents from item lists and sums their figures. It produces a strategic sales
 * summary that totals the per-item figures, and DAV or service-order documents from contract or
 * quick-sale items. Both DAV builders follow the same steps: seed a MovimentacaoDto through
 * AtualizarDto, add the items, morph the DTO into a domain document with the configuration, number
 * it from the configured DAV sequence, add it to the write repository, and pass the stored
 * document's DTO back through AtualizarDto. GerarNotasManuaisContratos builds one manual invoice
 * per contract whose services match the supplied items, saves them all in one batch and returns
 * their ids.
 */
using MelriRa.Application.Core.Contracts.CadastrosModulo;
using MelriRa.Application.Core.Contracts.MovimentacoesModulo;
using MelriRa.Application.Core.Extensions.QueryProjections;
using MelriRa.Application.Core.Projections.FinanceirosProjection;
using MelriRa.Application.Core.Projections.MovimentacoesProjection;
using MelriRa.Application.Core.Projections.MovimentacoesProjection.Saidas;
using MelriRa.Application.Core.Projections.Relatorios;
using MelriRa.Application.Core.Values.ParametrosRelatorios;
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Application.Main.Dto.Financeiros.Eventos;
using MelriRa.Application.Main.Dto.Financeiros.GestaoContratos;
using MelriRa.Application.Main.Dto.Financeiros.PagamentosRecebimentos;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Application.Main.Dto.ServicosIntegracao.Evbevik;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.AjustesEstoquesAgg;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.FinalidadesOperacoes;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.OperadoresCaixa;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.PagamentosRecebimentos;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.SequenciaisMovimentacoes;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.TiposCobrar;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.FiliaisReferenciais;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos;
using MelriRa.Domain.Main.Aggregates.CondicoesPagamentos;
using MelriRa.Domain.Main.Aggregates.ControleVendedoresAgg;
using MelriRa.Domain.Main.Aggregates.ControleVendedoresAgg.MetaVendeddores;
using MelriRa.Domain.Main.Aggregates.CotacoesAgg;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.Eventos;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.GestaoContratos;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Saidas;
using MelriRa.Domain.Main.Aggregates.Tributaria.OperacaoFiscal;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Concentrador.Contrato;
using MelriRa.Infrastructure.Crosscutting.Concentrador.EventLog;
using MelriRa.Infrastructure.Crosscutting.Concentrador.EventLog.Event;
using MelriRa.Infrastructure.Crosscutting.DfeCommon.EventosDfe;
using MelriRa.Infrastructure.Crosscutting.DFe.Common.Enum;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Extensions;
using MelriRa.Infrastructure.Crosscutting.Extensions.Report;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Model;
using MelriRa.Infrastructure.Crosscutting.Model.ModalidadesFrete;
using MelriRa.Infrastructure.Crosscutting.Model.NaturezasOperacao;
using MongoDB.Bson;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace MelriRa.Application.Main.MovimentacoesModulo
{
    public partial class MovimentacaoSaidaAppService : IMovimentacaoSaidaAppService
    {
        #region Métodos auxiliares

        /// <summary>
        /// Header fields are copied from movimentacaoDto and each total is the plain sum of one
        /// item field, so an empty list gives zero totals. For example, items with TotalBruto 10
        /// and 15 give TotalBruto 25. Note that TotalPrecoCustoMedio, TotalPrecoCustoUltimaCompra,
        /// TotalDescontos and TotalComissao sum the per-item fields PrecoCustoMedio,
        /// PrecoCustoUltimaCompra, Desconto and Comissao.
        /// </summary>
        private ApoioEstrategicoVendaDto ConstruirResultadoApoioEstrategico(List<ItemApoioEstrategicoVendaDto> itens, MovimentacaoDto movimentacaoDto)
        {
            return new ApoioEstrategicoVendaDto
            {
                Empresa = movimentacaoDto.Empresa,
                Itens = itens,
                MovimentacaoReferencia = movimentacaoDto.Id.ToStringEmptyWhenNull(),
                NumeroMovimentacao = movimentacaoDto.Numero,
                Tipo = movimentacaoDto.TipoText,
                DataEmissao = movimentacaoDto.DataHoraEmissao,
                TotalBruto = itens.Sum(x => x.TotalBruto),
                TotalLiquido = itens.Sum(x => x.TotalLiquido),
                TotalOutrasDespesas = itens.Sum(x => x.OutrasDespesas),
                TotalFrete = itens.Sum(x => x.Frete),
                TotalSeguro = itens.Sum(x => x.Seguro),
                TotalPrecoCustoSelecionado = itens.Sum(x => x.TotalPrecoCustoSelecionado),
                TotalDescontos = itens.Sum(x => x.Desconto),
                TotalPrecoCusto = itens.Sum(x => x.TotalPrecoCusto),
                TotalPrecoCustoMedio = itens.Sum(x => x.PrecoCustoMedio),
                TotalPrecoCustoUltimaCompra = itens.Sum(x => x.PrecoCustoUltimaCompra),
                TotalComissao = itens.Sum(x => x.Comissao),
                TotalImposto = itens.Sum(x => x.Imposto),
                PontoEquilibrio = itens.Sum(x => x.TotalPontoEquilibrio),
                LucroLiquido = itens.Sum(x => x.LucroLiquido)
            };
        }
        #endregion

        /// <summary>
        /// Creates a service-order DAV for a contract's customer, attaches the given items and the
        /// contract's object, and picks payment data by contract type before persisting.
        /// </summary>
        public async Task<MovimentacaoDto> GerarDavOsGestaoContrato(IEnumerable<ItemDto> itens, GestaoContratoDto contratoDto, RecebimentoDto recebimento, IUsuarioIdentity usuarioIdentity)
        {
            // The company comes from the logged user's company id, and the configuration from the
            // user identity; that configuration later supplies the DAV sequence.
            var empresa = _pessoaAppService.ObterPessoaPorId(usuarioIdentity.IdEmpresa);
            var configuracao = _configuracaoRepositoryRead.Get(usuarioIdentity);

            var vendaOs = new MovimentacaoDto
            {
                Pessoa = contratoDto.Pessoa,
                Empresa = empresa,
                Tipo = TipoMovimentacao.OrdemServico,
                CalculadoPeloSistema = true
            };

            // The result is converted with as, and the following lines assume it is a
            // MovimentacaoDto; any other result leaves s null.
            var o = await AtualizarDto(usuarioIdentity, vendaOs);

            var s = o as MovimentacaoDto;

            // The contract's object becomes the movement's only object, so FirstOrDefault below
            // always returns this one entry.
            s.Objetos = new List<MovimentacaoObjetoDto>
            {
                new MovimentacaoObjetoDto{Objeto = contratoDto.Objeto}
            };

            ((List<ItemDto>)s.Itens).AddRange(itens);

            // Every entry in s.Itens is linked to that single object, including any entries
            // AtualizarDto placed there before the AddRange.
            foreach (var item in s.Itens)
            {
                item.MovimentacaoObjeto = s.Objetos.FirstOrDefault();
            }

            // A monthly contract is charged with the receipt passed in. Otherwise only the payment
            // form registered on the customer's Cliente data is set, and no receipt is attached.
            if (contratoDto.ContratoMensal)
            {
                s.PagamentosRecebimentos = new List<RecebimentoDto> { recebimento };
            }
            else
            {
                s.FormaPagamento = contratoDto.Pessoa.Cliente.FormaPagamento;
            }

            var v = DocumentoAuxiliarVendaOrdemServicoProjection.MorfarDocumentoAuxiliarVendaOrdemServico(s, usuarioIdentity.NomeUsuario, configuracao);

            // The configured DAV sequence setting is cast to Selecao, and its Referencia must
            // parse as an ObjectId or ObjectId.Parse throws. The number is set before Add, so the
            // stored document carries it.
            v.SetarNumero(_sequenciaMovimentacaoRepositoryWrite.Proximo(ObjectId.Parse(((Selecao)configuracao.Saida.SequenciaMovimentacaoDav).Referencia)));

            _movimentacaoRepositoryWrite.Add(v);

            // The returned DTO is projected from the persisted document, not from the seed DTO, so
            // it reflects the number and the morphing.
            var r = await AtualizarDto(usuarioIdentity, v.ProjectedAsDto());

            return r as MovimentacaoDto;
        }

        /// <summary>
        /// Creates a quick-sale DAV. Customer, company and payment form all come from the first
        /// item, so an empty item list makes FirstOrDefault return null and the property accesses
        /// throw.
        /// </summary>
        public async Task<MovimentacaoDto> GerarDav(IEnumerable<ItemDto> itens, RecebimentoDto recebimento, IUsuarioIdentity usuarioIdentity)
        {
            var configuracao = _configuracaoRepositoryRead.Get(usuarioIdentity);

            var vendaRapida = new MovimentacaoDto
            {
                Pessoa = itens.FirstOrDefault().PessoaMovimentacao,
                Empresa = itens.FirstOrDefault().EmpresaMovimentacao,
                Tipo = TipoMovimentacao.Venda,
                CalculadoPeloSistema = true
            };

            var r = await AtualizarDto(usuarioIdentity, vendaRapida);

            var s = r as MovimentacaoDto;

            ((List<ItemDto>)s.Itens).AddRange(itens);
            // The payment form is the first item's customer's registered form; this method
            // attaches no receipt, even though one is passed in.
            s.FormaPagamento = itens.FirstOrDefault().PessoaMovimentacao.Cliente.FormaPagamento;

            var v = DocumentoAuxiliarVendaProjection.MorfarDocumentoAuxiliarVenda(s, usuarioIdentity.NomeUsuario, configuracao);

            // Uses the same configured DAV sequence as the service-order path, so both kinds of
            // document share one numbering.
            v.SetarNumero(_sequenciaMovimentacaoRepositoryWrite.Proximo(ObjectId.Parse(((Selecao)configuracao.Saida.SequenciaMovimentacaoDav).Referencia)));

            _movimentacaoRepositoryWrite.Add(v);

            var m = await AtualizarDto(usuarioIdentity, v.ProjectedAsDto());

            return m as MovimentacaoDto;
        }

        /// <summary>
        /// Returns the ids of the manual invoices created; contracts with no matching service
        /// produce no invoice and no id.
        /// </summary>
        public async Task<IEnumerable<string>> GerarNotasManuaisContratos(IEnumerable<string> contratos, IEnumerable<ItemDto> servicos, IUsuarioIdentity usuarioIdentity)
        {
            var notas = new List<NotaFiscalManual>();
            // Only the financial section of the company's configuration is used; its flag decides
            // whether the contract's observation is copied into the invoice.
            var configuracaoFi = _configuracaoRepositoryRead.Get(usuarioIdentity.IdEmpresa).Financeiro;

            foreach (var c in contratos)
            {
                // Each string is parsed into a reference and looked up by id; the code expects
                // every id to resolve to a contract.
                var contrato = _gestaoContratoRepositoryRead.Find(EntitySpecification<GestaoContrato>.PorId(c.TryParseReferencia())).FirstOrDefault();

                // Company and customer are loaded from the contract's own references, not from the
                // user identity.
                var empresa = _pessoaRepositoryRead.GetById(contrato.EmpresaReferencia);

                var pessoa = _pessoaRepositoryRead.GetById(contrato.PessoaReferencia);

                var servicosContrato = ServicoContratoProjection.ProjectedAsCollectionDto(contrato.ServicosContrato).ToListEmptyWhenNull();

                var itens = new List<IItem>();

                // Accumulates the net value of the matched items; it becomes the amount of the
                // receipt built for the invoice.
                var totalNota = 0.0M;
                foreach (var servicoContrato in servicosContrato)
                {
                    // A service matches only when both the product reference and the unit price
                    // equal the contract's value. For example, a contract value of 100.00 matches
                    // an item priced 100.00 but not one priced 99.99. The first match is taken,
                    // and the same item can match services in several contracts.
                    var item = servicos.FirstOrDefault(x => x.ProdutoServicoEmpresaReferencia.Equals(servicoContrato.ProdutoServicoEmpresaReferencia) && x.PrecoUnitario.Equals(servicoContrato.Valor));
                    if (item != null)
                    {
                        var itemTransformado = ItemProjection.Morfar(item);
                        itens.Add(itemTransformado);

                        totalNota += item.TotalLiquido;
                    }
                }

                // The invoice number is taken inside this branch, so contracts without matches use
                // no number from the sequence.
                if (itens.Any())
                {
                    // The number comes from the SequenciaNotaManual sequence keyed by the user's
                    // company id. The nature of operation is the entry with Codigo 1, freight is
                    // SemFrete and subsidised commission is off, and the note text records the
                    // contract number.
                    var nota = FluentFactory<MovimentacaoFactory>.Init()
                      .SetarTipo(TipoMovimentacao.NotaManual)
                      .SetarDataHoraEmissao(DateTime.Now)
                      .SetarNumero(_sequenciaMovimentacaoRepositoryWrite.Proximo<SequenciaNotaManual>(ObjectId.Parse(usuarioIdentity.IdEmpresa)))
                      .SetarPessoa(pessoa.ObterPessoaHistorico())
                      .SetarEmpresa(empresa.ObterPessoaHistorico())
                      .SetarNomeUsuario(usuarioIdentity.NomeUsuario)
                      .SetarGestaoContratoReferencia(c)
                      .SetarObservacao(((Boleano)configuracaoFi.AdicionarObservacaoContratoNfse).Valor ? contrato.Observacao : string.Empty)
                      .AdicionarItens(itens.ToArray())
                      .SetarPagamentoRecebimento(GerarRecebimentoContrato(contrato, pessoa, empresa, totalNota, usuarioIdentity))
                      .SetarNaturezaOperacao(NaturezasOperacao.Dados.FirstOrDefault(x => x.Codigo.Equals(1)))
                      .SetarObservacaoDocumentoImportado($"Contrato importado: N°{contrato.NumeroContrato}")
                      .SetarModalidadeFrete(new SemFrete())
                      .SetarComissaoSubsidiada(false)
                      .Criar() as NotaFiscalManual;

                    notas.Add(nota);
                }
            }

            // All invoices are added in a single call after the loop; the ids are read only after
            // this add.
            _movimentacaoRepositoryWrite.Add(notas);

            // Select is deferred, so the task only wraps the query and each Id is read when the
            // caller enumerates the result.
            var iDs = await Task.Factory.StartNew(() => notas.Select(x => x.Id.ToStringEmptyWhenDefault()));

            return iDs;
        }
    }
}
