/*
 * Builds outgoing NF-e movements from DTOs for the shared base service. It also offers a one-call
 * emission path that fills sales defaults from the user's configuration, transmits the document,
 * and always saves the result. Morfar may first persist a corrected CPF for the customer. It then
 * projects the DTO and, for an existing id, merges the projection onto the stored movement.
 * EfetivarNfe projects the DTO itself, with the final flag true, and wraps transmission so that
 * status changes and error history are written even when transmission throws. ZerarNumeracao
 * resets a stored movement's number to zero.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MelriRa.Application.Core.AppServices.Bases.MovimentacoesModulo;
using MelriRa.Application.Core.Contracts.CadastrosModulo;
using MelriRa.Application.Core.Projections.AuxiliaresProjection;
using MelriRa.Application.Core.Projections.CadastrosProjection.NaturezaOperacao;
using MelriRa.Application.Core.Projections.CadastrosProjection.Pessoas;
using MelriRa.Application.Core.Projections.MovimentacoesProjection;
using MelriRa.Application.Core.Projections.MovimentacoesProjection.Saidas;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.ConfiguracoesServidor;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Inutilizacoes;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.SequenciaisMovimentacoes;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Fisicas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.IndicadoresPresencaConsumidor;
using MelriRa.Domain.Main.Services.MovimentacoesSer;
using MelriRa.Domain.Main.Services.MovimentacoesSer.Interfaces;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Model;
using MelriRa.Infrastructure.Crosscutting.Model.ModalidadesFrete;
using MelriRa.Infrastructure.Crosscutting.Model.SituacoesMovimentacao;
using MelriRa.Infrastructure.Crosscutting.Service;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.OrientacoesDanfe;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.SequenciaisMovimentacoes.Nfe;
using MelriRa.Infrastructure.Crosscutting.Model.FinalidadesEmissaoNFe;
using MelriRa.Infrastructure.Crosscutting.Model.IndicadoresOperacaoConsumidorFinal;
using MelriRa.Infrastructure.Crosscutting.Model.NaturezasOperacao;
using MongoDB.Bson;

namespace MelriRa.Application.Main.MovimentacoesModulo
{
    public class NotaFiscalEletronicaSaidaAppService : MovimentacaoDocumentoFiscalEletronicoBaseAppServiceBase, INotaFiscalEletronicaSaidaAppService
    {
        /// <summary>
        /// These four dependencies are used only in this class; the rest are handed to the base
        /// class.
        /// </summary>
        private readonly IConfiguracaoRepositoryRead _configuracaoRepository;
        private readonly IPessoaRepositoryWrite _pessoaRepositoryWrite;
        private readonly ISequenciaMovimentacaoRepositoryRead _sequenciaMovimentacaoRepositoryRead;
        private readonly IPessoaRepositoryRead _pessoaRepositoryRead;

        public NotaFiscalEletronicaSaidaAppService(
            IProdutoServicoEmpresaRepositoryRead produtoServicoEmpresaRepositoryRead,
            IConfiguracaoRepositoryRead configuracaoRepository,
            IMovimentacaoRepositoryRead movimentacaoRepositoryRead,
            IMovimentacaoRepositoryWrite movimentacaoRepositoryWrite,
            ISequenciaMovimentacaoRepositoryWrite sequenciaMovimentacaoRepositoryWrite,
            IDomainService<InutilizacaoService> inutilizacaoService,
            IConfiguracaoServidorRepositoryRead configuracaoServidorRepositoryRead,
            IRepositoryWrite<Inutilizacao> inutilizacaoRepositoryWrite,
            INotaFiscalEletronicaService documentoFiscalEletronicoService,
            IPessoaRepositoryWrite pessoaRepositoryWrite,
            IConsultarSituacaoService consultarSituacaoService,
            ISequenciaMovimentacaoRepositoryRead sequenciaMovimentacaoRepositoryRead,
            IPessoaRepositoryRead pessoaRepositoryRead)
            : base(
                produtoServicoEmpresaRepositoryRead,
                movimentacaoRepositoryRead,
                movimentacaoRepositoryWrite,
                sequenciaMovimentacaoRepositoryWrite,
                inutilizacaoService,
                configuracaoServidorRepositoryRead,
                inutilizacaoRepositoryWrite,
                documentoFiscalEletronicoService,
                consultarSituacaoService)
        {
            _configuracaoRepository = configuracaoRepository;
            _pessoaRepositoryWrite = pessoaRepositoryWrite;
            _sequenciaMovimentacaoRepositoryRead = sequenciaMovimentacaoRepositoryRead;
            _pessoaRepositoryRead = pessoaRepositoryRead;
        }

        /// <summary>
        /// Same flow as the entry service, except that a CPF update may be written first and the
        /// projection is called with false instead of true.
        /// </summary>
        protected override Movimentacao Morfar(MovimentacaoDto dto, IUsuarioIdentity usuarioIdentity)
        {
            var configuracao = _configuracaoRepository.Get(usuarioIdentity);
            // The CPF is saved before projection. A later failure in mapping or saving the
            // movement does not undo it.
            AtualizarCpfPessoa(dto);

            var movimentacao = dto
                .MorfarNotaFiscalEletronicaSaida(
                    usuarioIdentity.NomeUsuario, configuracao, false);

            if (dto.IsTransient())
                return movimentacao;

            var movimentacaoBase = MovimentacaoRepositoryRead.GetOneBy(x => x.Id, ObjectId.Parse(dto.Id));

            return HelperObject.IsNotNull(movimentacaoBase)
                ? movimentacaoBase.Atualizar(movimentacao, usuarioIdentity.NomeUsuario)
                : movimentacao;
        }

        private void AtualizarCpfPessoa(MovimentacaoDto movimentacaoDto)
        {
            // The DTO must carry Pessoa and Pessoa.Fisica. Either being null throws before
            // anything is written.
            if (!movimentacaoDto.Pessoa.Fisica.AtualizarCpf)
                return;

            _pessoaRepositoryWrite.AtualizarCpf(movimentacaoDto.Pessoa.Id, movimentacaoDto.Pessoa.Cpf);
        }

        /// <summary>
        /// The steps run in order: set defaults on the DTO, resolve the sequence and series, gather
        /// the document numbers allowed to fetch the XML, apply the default carrier, project,
        /// transmit, then save. Each step writes into the same DTO, and projection reads it.
        /// </summary>
        public MovimentacaoDto EfetivarNfe(MovimentacaoDto dto, IUsuarioIdentity usuarioIdentity)
        {
            var configuracao = _configuracaoRepository.Get(usuarioIdentity);
            //Seta padrões
            dto.FinalidadeEmissaoNfe = new NFeNormal().ProjectedAsDto();
            // Purpose and nature of operation are always overwritten. The two indicators are
            // replaced only when their Descricao is null or empty. For example, an empty
            // IndicadorOperacao becomes ConsumidorFinal, while a filled one is kept.
            dto.NaturezaOperacao = new Venda().ProjectedAsDto();
            dto.IndicadorOperacao = HelperString.IsNullOrEmpty(dto.IndicadorOperacao.Descricao) ? new ConsumidorFinal().ProjectedAsDto() : dto.IndicadorOperacao;
            dto.IndicadorPresencaComprador = HelperString.IsNullOrEmpty(dto.IndicadorPresencaComprador.Descricao) ? new OperacaoPresencial().ProjectedAsDto() : dto.IndicadorPresencaComprador;
            // The DANFE orientation always comes from the configured PDV code, replacing any value
            // sent in the DTO.
            dto.OrientacaoDanfe = OrientacoesDanfe.ObterPorCodigo(configuracao.Saida.OrientacaoDanfeNfePdv.Valor).ProjectedAsDto();

            // The NF-e sequence is the one referenced by the output configuration, regardless of
            // any sequence in the DTO.
            var sequenciaMovimentacaoNfe = _sequenciaMovimentacaoRepositoryRead.GetOneBy(x => x.Id, configuracao.Saida.SequenciaMovimentacaoNFe.ReferenciaObjectId);
            dto.SequenciaMovimentacao = sequenciaMovimentacaoNfe.ProjectedAsDto();

            // When converting the sequence to SequenciaNFe yields null, Serie is set to an empty
            // string rather than null.
            dto.Serie = HelperObject.To<SequenciaNFe>(sequenciaMovimentacaoNfe)?.Serie ?? string.Empty;

            //Busca as lista de CPF/CNPJ autorizados
            var pessoasAutorizadas = _pessoaRepositoryRead.Find(PessoaSpecifications.AtivoPorTipoCadastro()).ToListEmptyWhenNull();
            // The list is filled from three sources in turn: accounting-office CNPJs of active
            // persons, the persons' own CpfCnpj, and the configured list.
            var listaCpfCnpjAutorizados = new List<string>();

            if (pessoasAutorizadas.Any())
            {
                // Null values from persons without an accountant or without a document number are
                // filtered out before being added.
                listaCpfCnpjAutorizados.AddRange(pessoasAutorizadas.Select(a => HelperObject.To<Fisica>(a).Contabilista?.CnpjContabilidade).Where(a => HelperObject.IsNotNull(a)));
                listaCpfCnpjAutorizados.AddRange(pessoasAutorizadas.Select(a => a.CpfCnpj).Where(a => HelperObject.IsNotNull(a)));
            }

            // The configured values are cast to string one by one, so any non-string element in
            // that list throws here.
            listaCpfCnpjAutorizados.AddRange(configuracao.Saida.ListaPessoasAutorizadasAcessarXml.Valor.Cast<string>());
            // Distinct drops repeats. A CNPJ that appears both on a person and in the
            // configuration is listed once.
            dto.ListaCpfCnpjAutorizacaoObterXmlNfe = new List<string>(listaCpfCnpjAutorizados).Distinct();

            // Every item is marked as output before projection, whatever type it arrived with.
            foreach (var item in dto.Itens)
                item.TipoMovimentacao = TipoMovimentacao.Saida;

            //Setar tranportadora padrão
            if (configuracao.Saida.ModalidadeFretePadrao.Valor != (int)ModalidadeFreteENum.SemOcorrenciadeTransporte && !dto.Interestadual)
            {
                // The default carrier and freight modality are applied only when the configured
                // modality is not "no transport" and the sale is not interstate. They overwrite
                // any values already in the DTO.
                var modalidadeFrete = FluentFactory<ModalidadeFreteFactory>.Init().SetarValor(0).Criar(configuracao.Saida.ModalidadeFretePadrao.Valor);
                var transportadoraId = configuracao.Saida.TransportadoraPadrao.ReferenciaObjectId;
                var transportadora = _pessoaRepositoryRead.GetById(transportadoraId);

                dto.ModalidadeFrete = modalidadeFrete.ProjectedAsDto();
                dto.Transportadora = transportadora.ProjectedAsDto();
            }

            // This projection uses true, unlike Morfar, and creates a new entity without merging
            // onto a stored movement.
            var movimentacao = dto
                .MorfarNotaFiscalEletronicaSaida(
                    usuarioIdentity.NomeUsuario, configuracao, true);

            try
            {
                _documentoFiscalEletronicoService.Transmitir(new List<IDocumentoFiscalEletronico>() { movimentacao }, usuarioIdentity, null);

                // Only an Autorizado status after transmission makes the movement effective. Any
                // other status is kept as the transmission left it.
                if (movimentacao.Situacao.Is<Autorizado>())
                    movimentacao.Efetivar(usuarioIdentity.NomeUsuario);
            }
            catch (Exception ex)
            {
                // The error is recorded as history under the current status code, and the
                // exception is rethrown to the caller.
                movimentacao.AdicionarHistoricoSemAlterarSituacao(
                    FluentFactory<HistoricoFactory>
                    .Init()
                    .SetarObservacao(string.Format("Um erro inesperado ocorreu: {0}", ex.Message))
                    .SetarNomeUsuario(usuarioIdentity.NomeUsuario)
                    .SetarSituacaoMovimentacao(movimentacao.Situacao.Codigo)
                    .Criar());

                throw;
            }
            finally
            {
                // Runs on success and on failure, so the transmission outcome and any error
                // history are always persisted.
                MovimentacaoRepositoryWrite.Update(movimentacao);
            }

            return movimentacao.ProjectedAsDto();
        }

        /// <summary>
        /// If the movement is found, its number is set to 0 and saved. If it is not found, nothing
        /// is written and the null reference goes to ProjectedAsDto.
        /// </summary>
        public MovimentacaoDto ZerarNumeracao(string movimentacaoReferencia)
        {
            Movimentacao movimentacao = MovimentacaoRepositoryRead.GetById(movimentacaoReferencia.TryParseReferencia());

            if (HelperObject.IsNotNull(movimentacao))
            {
                movimentacao.SetarNumero(0);
                MovimentacaoRepositoryWrite.Update(movimentacao);
            }

            return movimentacao.ProjectedAsDto();
        }
    }
}
