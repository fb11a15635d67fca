/*
 * Declares the fuel station contract, extending IPesquisaAtivosEmpresaAppService. Fuelings are
 * addressed by string ids and change status through the AtualizarStatus methods for calibration,
 * cancellation, fiscal coupon and fiscal note. The Adicionar methods create manual or automatic
 * fuelings from a nozzle id and a volume and return AbastecimentoDto. Other members cover
 * Encerrante reports, physical fuel stock records and price changes; only the two Abastecimento
 * queries near the end return Tasks.
 */
using MelriRa.Application.Core.Contracts.CadastrosModulo;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using System;
using System.Collections.Generic;
using MelriRa.Infrastructure.Crosscutting.Enum;
using System.Threading.Tasks;
using MelriRa.Application.Main.Dto.Auxiliares.Configuracoes;

namespace MelriRa.Application.Core.Contracts.AuxiliaresModulo
{
    public interface IPostoCombustivelAppService : IPesquisaAtivosEmpresaAppService
    {
        /// <summary>
        /// Most status updates take nomeUsuario. AtualizarImpressoComprovanteAbastecimento,
        /// AtualizarAbastecimentosVerificadoReducaoZ and
        /// AtualizarStatusAbastecimentoEmitidoCupomFiscalAutomatico do not.
        /// </summary>
        void AtualizarStatusAbastecimentosAfericao(IEnumerable<string> abastecimentos, string nomeUsuario);
        void AtualizarStatusAbastecimentosCupomFiscal(string identificadorDocumento, string numeroFabricacao, string nomeUsuario);
        void AtualizarStatusAbastecimentosCancelado(IEnumerable<string> idsAbastecimentos, string nomeUsuario);
        /// <summary>
        /// Records coo, dataHora and numeroFabricacao. The same coo and numeroFabricacao pair is
        /// what ObterAbastecimentosPorCupomFiscal accepts as its query.
        /// </summary>
        void AtualizarStatusAbastecimentosEmitidoCupomFiscal(IEnumerable<string> idsAbastecimentos, int coo, DateTime dataHora, string numeroFabricacao, string nomeUsuario);
        /// <summary>
        /// numeroNotaFiscal is a long here, while AdicionarAbastecimentoNotaManual takes it as an
        /// int. A number such as 3000000000 fits only this method.
        /// </summary>
        void AtualizarStatusAbastecimentosEmitidoNotaFiscal(IEnumerable<string> idsAbastecimentos, long numeroNotaFiscal, string nomeUsuario);
        void AtualizarImpressoComprovanteAbastecimento(string idAbastecimento);
        void ExcluirAbastecimento(IEnumerable<string> idsAbastecimentos, string nomeUsuario);
        IEnumerable<AbastecimentoDto> ObterAbastecimentosPorCupomFiscal(int coo, string numeroFabricacao);
        /// <summary>
        /// Returns string ids, not DTOs. ObterAbastecimentosDto takes a sequence of string
        /// references and returns DTOs asynchronously.
        /// </summary>
        IEnumerable<string> ObterAbastecimentosPorMovimentacao(TipoMovimentacao tipoMovimentacao, string identificadorDocumento);
        IEnumerable<string> ObterRelatorioEncerrantes(string idEmpresa);
        /// <summary>
        /// Adds a date-time range to the per-company query above; both return plain strings.
        /// </summary>
        IEnumerable<string> ObterRelatorioEncerrantesPorPeriodo(string idEmpresa, DateTime dataHoraInicial, DateTime dataHoraFinal);
        void AtualizarAbastecimentosVerificadoReducaoZ(string idEmpresa);
        void AtualizarStatusAbastecimentoEmitidoCupomFiscalAutomatico(string idAbastecimento, int coo, DateTime dataHora, string numeroFabricacao);
        /// <summary>
        /// This check and AdicionarRegistroEstoqueFisicoCombustivel take the same two values in
        /// opposite order: idEmpresa first here, dataMovimento first there.
        /// </summary>
        bool VerificarLancamentoEstoqueFisicoCombustivel(string idEmpresa, DateTime dataMovimento);
        void AdicionarRegistroEstoqueFisicoCombustivel(DateTime dataMovimento, string idEmpresa);
        /// <summary>
        /// dataHoraPerdaComunicacao appears only on this manual calibration entry.
        /// </summary>
        AbastecimentoDto AdicionarAfericaoManual(string idBico, decimal volume, DateTime dataHoraPerdaComunicacao, string idEmpresa, string nomeUsuario);
        AbastecimentoDto AdicionarAbastecimentoNotaManual(string idBico, decimal volume, string idEmpresa, int numeroNotaFiscal, string nomeUsuario);
        AbastecimentoDto AdicionarAbastecimentoCupomFiscalManual(string idBico, decimal volume, string idEmpresa, string nomeUsuario);
        AbastecimentoDto AdicionarAbastecimentoCupomFiscalAutomatico(string idBico, decimal volume, string idEmpresa, string nomeUsuario);
        /// <summary>
        /// Unlike the automatic variant above, this manual update also takes nomeUsuario.
        /// </summary>
        void AtualizarStatusAbastecimentosEmitidoCupomFiscalManualmente(string idAbastecimento, int coo, DateTime dataHora, string numeroFabricacao, string nomeUsuario);
        void AdicionarDescontinuidadeEncerrante(DescontinuidadeEncerranteDto descontinuidadeEncerrante, string idEmpresa);
        IEnumerable<AbastecimentoDto> VerificarVolumeRemanescente(string idEmpresa, DateTime data);
        Task<IEnumerable<AbastecimentoDto>> ObterAbastecimentosDto(IEnumerable<string> abastecimentosReferencia);
        Task<IEnumerable<AbastecimentoDto>> ObterAbastecimentosPorPeriodo(DateTime dataInicial, DateTime dataFinal, IUsuarioIdentity usuarioIdentity);
        /// <summary>
        /// Returns a bool from the user identity alone, with no date or company argument.
        /// </summary>
        bool VerificarAlteracaoPreco(IUsuarioIdentity usuarioIdentity);
    }
}
