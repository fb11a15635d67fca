/*
 * Serves the outbound-movement side of the application: it searches fiscal coupons and movements,
 * passes stock checks to another service, turns a hospitalization into a saved DAV document, and
 * maps boleto receivables to report rows. Building the DAV runs in a fixed order. A base DTO is
 * filled in by AtualizarDto, then given the animal, fiscal codes, hospitalization items and one
 * receivable. It is then turned into an entity, numbered from the configured sequence, stored, and
 * projected and refreshed again. The receivable's defaults and the sequence reference both come
 * from the user's configuration.
 */
using MelriRa.Application.Core.Contracts.AuxiliaresModulo;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Application.Core.Contracts.CadastrosModulo;
using MelriRa.Application.Core.Contracts.MovimentacoesModulo;
using MelriRa.Application.Core.Projections.AuxiliaresProjection;
using MelriRa.Application.Core.Projections.CadastrosProjection;
using MelriRa.Application.Core.Projections.CadastrosProjection.Pessoas;
using MelriRa.Application.Core.Projections.FinanceirosProjection;
using MelriRa.Application.Core.Projections.FinanceirosProjection.Contas;
using MelriRa.Application.Core.Projections.MovimentacoesProjection;
using MelriRa.Application.Core.Projections.MovimentacoesProjection.Saidas;
using MelriRa.Application.Main.Dto.Auxiliares.Internacoes;
using MelriRa.Application.Main.Dto.Financeiros.PagamentosRecebimentos;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.SequenciaisMovimentacoes;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.CentrosCusto;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.Contas;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PlanosConta;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Saidas;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Model.FinalidadesEmissaoNFe;
using MelriRa.Infrastructure.Crosscutting.Model.NaturezasOperacao;
using MelriRa.Infrastructure.Crosscutting.Report.Models;
using MelriRa.Infrastructure.Crosscutting.ValueObject.FinanceirosVO.Especies.Pagamentos;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MongoDB.Bson;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Infrastructure.Crosscutting.ValueObject;

namespace MelriRa.Application.Main.MovimentacoesModulo
{
    public partial class MovimentacaoSaidaAppService : IMovimentacaoSaidaAppService
    {
        /// <summary>
        /// Searches only CupomFiscal movements that are active in the user's company, using
        /// informacao as the search text. It asks for page 1 with 100 entries, newest
        /// DataHoraEmissao first, so anything past the first 100 matches is not returned.
        /// </summary>
        public async Task<IEnumerable<MovimentacaoDto>> PesquisarCupomFiscal(string informacao,
            IUsuarioIdentity usuarioIdentity)
        {
            var pagedResult = await _movimentacaoRepositoryRead.Find(
                MovimentacaoSpecification.PorTipo<CupomFiscal>(EntityEmpresaSpecification<Movimentacao>.AtivoPorEmpresa(usuarioIdentity.IdEmpresa)),
                informacao, 1, 100, SortType.Descending, p => p.DataHoraEmissao);

            // Only the records of the fetched page (Lista) are projected; paging data is dropped.
            return MovimentacaoProjection.ProjectedAsCollectionDto(pagedResult.Lista);
        }

        /// <summary>
        /// Starts from All() rather than a company filter, so number and origin alone decide the
        /// match, across every company. The synchronous FindOne and projection run on a thread-pool
        /// task through Task.Factory.StartNew.
        /// </summary>
        public async Task<MovimentacaoDto> ObterPorNumeroOrigem(long numero, int origem)
        {
            var movimentacao = await Task.Factory.StartNew(() => MovimentacaoProjection.ProjectedAsDto(_movimentacaoRepositoryRead.FindOne(
                MovimentacaoSpecification.PorOrigem(MovimentacaoSpecification.PorNumero(EntitySpecification<Movimentacao>.All(), numero),origem))));

            return movimentacao;
        }

        /// <summary>
        /// Filters by origin, then situation, inside the company's active movements, with no page
        /// size passed to Find.
        /// </summary>
        public async Task<IEnumerable<MovimentacaoDto>> ObterMovimentacoesPorOrigemSituacao(int origem, int situacao,
            IUsuarioIdentity usuarioIdentity)
        {
            var movimentacoes = await Task.Factory.StartNew(() => MovimentacaoProjection.ProjectedAsCollectionDto(_movimentacaoRepositoryRead.Find(
                MovimentacaoSpecification.PorSituacao(
                    MovimentacaoSpecification.PorOrigem(
                        EntityEmpresaSpecification<Movimentacao>.AtivoPorEmpresa(usuarioIdentity.IdEmpresa), origem), situacao))));
            
            return movimentacoes;
        }

        /// <summary>
        /// Forwards the ids, user name and company id unchanged to the stock validation service.
        /// </summary>
        public void ValidarQuantidadeEstoque(IEnumerable<string> movimentacoesIds, string nomeUsuario, string idEmpresa)
        {
            _validacaoEstoqueAppService.ValidarQuantidadeEstoque(movimentacoesIds, nomeUsuario, idEmpresa);
        }

        /// <summary>
        /// Builds and stores a DAV for the hospitalization's owner and animal, and returns the
        /// stored document as a refreshed DTO.
        /// </summary>
        public async Task<MovimentacaoDto> GerarDavOsDaInternacao(InternacaoDto internacao, string departamentoVendaReferencia, IUsuarioIdentity usuarioIdentity)
        {
            var empresa = _pessoaAppService.ObterPessoaPorId(usuarioIdentity.IdEmpresa);
            var configuracao = _configuracaoRepositoryRead.Get(usuarioIdentity);

            // The owner becomes the movement's Pessoa and the user's company its Empresa;
            // CalculadoPeloSistema is set to true.
            var movimentacaoBaseDto = new MovimentacaoDto
            {
                Pessoa = internacao.Proprietario,
                Empresa = empresa,
                Tipo = TipoMovimentacao.DAV,
                CalculadoPeloSistema = true
            };

            // AtualizarDto fills in the rest of the base DTO before the animal, codes and items
            // are added.
            var movimentacaoDto = await AtualizarDto(usuarioIdentity, movimentacaoBaseDto) as MovimentacaoDto;

            // A single animal entry; the loop below links every item to this same entry.
            movimentacaoDto.Animais = new List<MovimentacaoAnimalDto>
            {
                new MovimentacaoAnimalDto
                {
                    AnimalReferencia = internacao.AnimalReferencia,
                    AnimalNome = internacao.NomeAnimal
                }
            };

            // Fiscal purpose code 1 and operation nature code 23 are read from static tables;
            // FirstOrDefault yields null if a code is absent.
            movimentacaoDto.FinalidadeEmissaoNfe = CodigoDescricaoProjection
                .ProjectedAsDto(FinalidadesEmissaoNFe.Dados.FirstOrDefault(x => x.Codigo == 1));

            movimentacaoDto.NaturezaOperacao = NaturezaOperacaoProjection
                .ProjectedAsDto(NaturezasOperacao.Dados.FirstOrDefault(x => x.Codigo == 23));

            // The cast to List<ItemDto> only works if AtualizarDto left Itens as a List instance.
            var itensInternacao = _internacaoAppService.ObterItensInternacao(internacao.Id, usuarioIdentity.IdEmpresa);

            ((List<ItemDto>)movimentacaoDto.Itens).AddRange(itensInternacao);

            // Each item, including any that were already present, gets the first animal and the
            // owner as its person.
            foreach (var item in movimentacaoDto.Itens)
            {
                item.MovimentacaoAnimal = movimentacaoDto.Animais.FirstOrDefault();
                item.PessoaMovimentacao = movimentacaoBaseDto.Pessoa;
            }

            // The receivable total counts only items that are not cancelled. For example, items of
            // 10.25 and 4.75 plus a cancelled 2.00 give 15.00.
            var recebimento = ObterDtoCriarRecebimento((movimentacaoDto.Itens.Where(item => !item.Cancelado).Sum(x => x.TotalLiquido)).ArredondarParaDuasCasasDecimais(), movimentacaoBaseDto.Pessoa, usuarioIdentity);

            // This one receivable replaces whatever PagamentosRecebimentos held before.
            movimentacaoDto.PagamentosRecebimentos = new List<RecebimentoDto> { recebimento };

            // The DTO is turned into the domain entity here, with the user name and configuration.
            var movimentacao = DocumentoAuxiliarVendaOrdemServicoProjection.MorfarDocumentoAuxiliarVendaOrdemServico(movimentacaoDto, usuarioIdentity.NomeUsuario, configuracao);

            // Numbering must happen before Add so the stored document carries its number.
            // ObjectId.Parse throws if the configured DAV sequence reference is not a valid
            // ObjectId string.
            movimentacao.SetarNumero(_sequenciaMovimentacaoRepositoryWrite.Proximo(ObjectId.Parse(configuracao.Saida.SequenciaMovimentacaoDav.Referencia)));

            _movimentacaoRepositoryWrite.Add(movimentacao);

            // The result is projected from the stored entity, not from the working DTO, and
            // refreshed through AtualizarDto again.
            var movimentacaoDtoRetorno = await AtualizarDto(usuarioIdentity, MovimentacaoProjection.ProjectedAsDto(movimentacao));

            return movimentacaoDtoRetorno as MovimentacaoDto;
        }

        /// <summary>
        /// Reads the configuration again and loads the default chart account and cost center by
        /// their unique codes. The account is found by matching its description against the
        /// configured default account value.
        /// </summary>
        private RecebimentoDto ObterDtoCriarRecebimento(decimal total, PessoaDto pessoa, IUsuarioIdentity usuarioIdentity)
        {
            var configuracao = _configuracaoRepositoryRead.Get(usuarioIdentity);

            var planoConta = _planoContaRepositoryRead.GetByCodigoUnico(configuracao.Financeiro.PlanoContaSaidaPadrao.Referencia);

            var centroCusto = _centroCustoRepositoryRead.GetByCodigoUnico(configuracao.Financeiro.CentroCustoSaidaPadrao.Referencia);

            var conta = _contaRepositoryRead.GetOneBy(x => x.Descricao, configuracao.Saida.ContaPadrao.Valor);

            // The first species in the value-object list is the fallback species passed to the
            // client helper.
            var especies = EspeciePagamentoValueObjectRepository.ValueObjectRepository.Dados;
            var especiePagamento = especies.FirstOrDefault();

            // The account and species helpers receive the client data together with the configured
            // defaults. The due date is now, the order is 1, and interest and fine percentages
            // come from the financial configuration.
            var recebimento = new RecebimentoDto()
            {
                Conta = ClientePadraoPagamentoDtoHelper.ObterContaPadraoCliente(pessoa.Cliente, _contaRepositoryRead, ContaProjection.ProjectedAsDto(conta)),
                EspeciePagamento = ClientePadraoPagamentoDtoHelper.ObterEspeciePagamentoPadraoCliente(pessoa.Cliente, EspeciePagamentoProjection.ProjectedAsDto(especiePagamento)),
                CentroCusto = CentroCustoProjection.ProjectedAsDto(centroCusto),
                PlanoConta = PlanoContaProjection.ProjectedAsDto(planoConta),
                Valor = total,
                DataVencimento = DateTime.Now,
                Ordem = 1,
                Juro = configuracao.Financeiro.PercentualJuro.Valor,
                Multa = configuracao.Financeiro.PercentualMulta.Valor
            };
            
            return recebimento;
        }

        /// <summary>
        /// Builds report rows only for receivables marked as boleto; other payment entries are
        /// skipped. The LINQ chain is deferred, so it runs when the caller enumerates it, and the
        /// order number is written as text.
        /// </summary>
        private static IEnumerable<DadosParcelaReport> ObterDadosParcelaReport(MovimentacaoDto movimentacao)
        {
            return movimentacao.PagamentosRecebimentos.OfType<RecebimentoDto>()
                .Where(x => x.IsBoleto)
                .Select(parcela => DadosParcelaReport
                    .Criar()
                    .ComValor(parcela.Valor)
                    .ComDataEmissao(parcela.DataInclusao)
                    .ComDataVencimento(parcela.DataVencimento)
                    .ComDocumento(parcela.Documento)
                    .ComJuro(parcela.Juro)
                    .ComMulta(parcela.Multa)
                    .ComOrdem(parcela.Ordem.ToString())
                    .ComValorTotal(parcela.ValorTotal)
                    .ComValorQuitacao(parcela.ValorQuitacao)
                    .ComPessoaToText(parcela.Pessoa.NomeDocumentoToText)
                );
        }
    }
}
