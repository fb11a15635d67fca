/*
 * Handles manual note movements. Morfar builds a Movimentacao from the DTO, the configuration and
 * the nature of operation, and Adicionar validates it and stores it. History requests with status
 * code 2 are effectivated through EfetivarBase. Existe and ProximoNumeroNotaManual support
 * numbering: the first checks whether a manual note number is already used in the company. The
 * second draws the next value from the company's manual note sequence once the configuration shows
 * that sequence is valid. No external transmission service is involved in this flow.
 */
using MelriRa.Application.Core.Contracts.CadastrosModulo;
using MelriRa.Application.Core.Projections.MovimentacoesProjection;
using MelriRa.Application.Core.Projections.MovimentacoesProjection.Saidas;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Application.Main.Resources;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Saidas;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.SequenciaisMovimentacoes;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Model.OrigensPesquisaMovimentacao;
using MelriRa.Infrastructure.Crosscutting.Validation;
using MongoDB.Bson;
using System;
using System.Linq;

namespace MelriRa.Application.Main.MovimentacoesModulo
{
    public class NotaManualAppService : MovimentacaoAppServiceBase, INotaManualAppService
    {
        private readonly IConfiguracaoRepositoryRead _configuracaoRepository;
        public NotaManualAppService(IProdutoServicoEmpresaRepositoryRead produtoServicoEmpresaRepositoryRead, IMovimentacaoRepositoryRead movimentacaoRepositoryRead, IMovimentacaoRepositoryWrite movimentacaoRepositoryWrite, IConfiguracaoRepositoryRead configuracaoRepository, ISequenciaMovimentacaoRepositoryWrite sequenciaMovimentacaoRepositoryWrite)
            : base(produtoServicoEmpresaRepositoryRead, movimentacaoRepositoryRead, movimentacaoRepositoryWrite, sequenciaMovimentacaoRepositoryWrite)
        {
            _configuracaoRepository = configuracaoRepository;
        }

        /// <summary>
        /// Unlike the service invoice version, a non-transient DTO whose Id matches no stored
        /// movement still yields the freshly projected entity instead of an update.
        /// </summary>
        protected override Movimentacao Morfar(MovimentacaoDto dto, IUsuarioIdentity usuarioIdentity)
        {
            var configuracao = _configuracaoRepository.Get(usuarioIdentity);
            var movimentacao = NotaFiscalManualProjection.MorfarNotaFiscalManual(dto, usuarioIdentity.NomeUsuario, configuracao, dto.NaturezaOperacao);
            if (dto.IsTransient()) return movimentacao;
            var movimentacaoExistente = MovimentacaoRepositoryRead.GetOneBy(x => x.Id, ObjectId.Parse(dto.Id));
            if (movimentacaoExistente.IsNull())
            {
                return movimentacao;
            }

            return movimentacaoExistente.Atualizar(movimentacao, usuarioIdentity.NomeUsuario);
        }
        public override Dto.Movimentacoes.MovimentacaoDto Adicionar(Dto.Movimentacoes.MovimentacaoDto dto, IUsuarioIdentity usuarioIdentity)
        {
            AssertionConcern.AssertArgumentNotNull(dto, "dto");

            // Numbers must be positive; zero or a negative number fails with the bare message
            // "dto".
            AssertionConcern.AssertArgumentTrue(dto.Numero > 0, "dto");

            // The lookup uses the NotaManual origin for this company and does not filter by
            // situation or series.
            var movimentacaoExistenteNumeroNotaFiscal = ObterMovimentacaoPorNumeroOrigemEmpresa(dto.Numero, new NotaManual(), usuarioIdentity.IdEmpresa);
            // Only transient DTOs are blocked by an existing number. A DTO that carries an Id may
            // keep its number, so a note can be saved again without colliding with itself.
            AssertionConcern.AssertArgumentFalse(dto.IsTransient() && movimentacaoExistenteNumeroNotaFiscal.Any(),
                string.Format("Número do documento '{0}' não disponível!", dto.Numero));

            var movimentacao = Morfar(dto, usuarioIdentity);
            MovimentacaoRepositoryWrite.Add(movimentacao);
            return MovimentacaoProjection.ProjectedAsDto(movimentacao);
        }

        public override Dto.Movimentacoes.MovimentacaoDto AdicionarHistoricoSync(HistoricoDto historicoDto, IUsuarioIdentity usuarioIdentity)
        {
            AssertionConcern.AssertArgumentNotNull(historicoDto, "historicoDto");
            AssertionConcern.AssertArgumentLength(historicoDto.MovimentacaoReferencia, 1, Int32.MaxValue, 
                string.Format(Messages.exception_Invalido, "HistoricoDto", GetType().Name));

            // Any code other than 2 takes the base history path. Code 2 effectivates directly,
            // with no configuration check.
            if (historicoDto.SituacaoMovimentacao.Codigo != 2) return base.AdicionarHistoricoSync(historicoDto, usuarioIdentity);
            return EfetivarBase(historicoDto.MovimentacaoReferencia, usuarioIdentity);
        }

        /// <summary>
        /// Combines a company filter with a number filter over NotaFiscalManual movements, so the
        /// same number in another company or in another movement type does not count.
        /// </summary>
        public bool Existe(int numero, IUsuarioIdentity usuarioIdentity)
        {
            return MovimentacaoRepositoryRead.Find(MovimentacaoSpecification.And(EntityBaseEmpresaSpecification<Movimentacao>.PorEmpresa(usuarioIdentity.IdEmpresa),
                MovimentacaoSpecification.PorNumero(MovimentacaoSpecification.PorTipo<NotaFiscalManual>(), numero))).Any();
        }

        public long ProximoNumeroNotaManual(IUsuarioIdentity usuarioIdentity)
        {
            var configuracao = _configuracaoRepository.Get(usuarioIdentity).Saida.SequenciaMovimentacaoNotaManual;
            // The configured sequence must be valid before it is advanced. Otherwise a plain
            // Exception is thrown before the repository is called, so no number is consumed.
            if (!configuracao.IsValid)
            {
                throw new Exception("Sequência de numeração para Nota manual não encontrada");
            }
            
            // IdEmpresa must parse as an ObjectId. The repository returns the next value of the
            // SequenciaNotaManual sequence for that company.
            return SequenciaMovimentacaoRepositoryWrite.Proximo<SequenciaNotaManual>(ObjectId.Parse(usuarioIdentity.IdEmpresa));
        }
    }
}
