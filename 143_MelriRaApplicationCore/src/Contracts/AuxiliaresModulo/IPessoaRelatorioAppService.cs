/*
 * Declares the person report contract. It covers birthdays, registrations filtered by state,
 * municipality, price table, neighbourhood or segmentation, overdue clients, history, commissions,
 * ABC curves, technician services, clients who stopped buying, credit balances and optical
 * records. Most methods are synchronous and return IEnumerable sequences. The four Task-returning
 * ones must be awaited, and ObterHistoricoPessoa and ObterPessoa each return a single DTO.
 */
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Application.Main.Dto.Financeiros.Comissoes;
using MelriRa.Infrastructure.Crosscutting.Dto;
using MelriRa.Infrastructure.Crosscutting.Dto.Relatorios;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace MelriRa.Application.Core.Contracts.AuxiliaresModulo
{
    public interface IPessoaRelatorioAppService
    {
        IEnumerable<AniversarianteDto> ObterAniversariantes(DateTime dataInicial, DateTime dataFinal, CodigoDescricaoDto tipoPessoa, CodigoDescricaoDto ordenacao);
        /// <summary>
        /// The TipoPessoaCadastro filters all end with an ativo flag. Here codigoIbge is an int
        /// code, whereas the municipality variant names its int codigoIbgeMunicipio.
        /// </summary>
        IEnumerable<PessoaRelatorioDto> ObterPessoasPorUfETipoCadastro(TipoPessoaCadastro tipoPessoa, int codigoIbge, bool ativo);
        IEnumerable<PessoaRelatorioDto> ObterPessoasPorMunicipioETipoCadastro(TipoPessoaCadastro tipoPessoa, int codigoIbgeMunicipio, bool ativo);
        IEnumerable<PessoaRelatorioDto> ObterPessoasPorTabelaPrecoETipoCadastro(TipoPessoaCadastro tipoPessoa, string tabelaPrecoReferencia, bool ativo);
        IEnumerable<PessoaRelatorioDto> ObterPessoasPorBairroETipoCadastro(TipoPessoaCadastro tipoPessoa, string bairro, bool ativo);
        IEnumerable<PessoaRelatorioDto> ObterPessoasPorTipoSegmentacaoETipoCadastro(TipoPessoaCadastro tipoPessoa, string tipoSegmentacaoReferencia, bool ativo);
        /// <summary>
        /// Takes two distinct person-type values, the TipoPessoaCadastro enum and a separate int
        /// tipoPessoa, alongside the int classificacao and indicadorOperacao codes.
        /// </summary>
        IEnumerable<PessoaRelatorioDto> ObterPessoasPorTipoCadastro(TipoPessoaCadastro tipoPessoaCadastro, bool ativo, int tipoPessoa, int classificacao, int indicadorOperacao);
        /// <summary>
        /// The only argument is the int numeroRegistros; there is no date range.
        /// </summary>
        IEnumerable<ClienteInadimplenteDto> ObterClientesInadimplentes(int numeroRegistros);
        /// <summary>
        /// Returns a single HistoricoPessoaDto. The date range and origem are passed as separate
        /// arguments rather than inside the parametros object.
        /// </summary>
        HistoricoPessoaDto ObterHistoricoPessoa(ParametrosRelatorioHistoricoPessoaDto parametros, DateTime dataInicial, DateTime dataFinal, CodigoDescricaoDto origem);
        /// <summary>
        /// Only this method pairs usuarioIdentity with a consolidado flag. situacao is a plain int
        /// here, not a CodigoDescricaoDto.
        /// </summary>
        IEnumerable<RelatorioComissaoDto> ObterComissaoPorPeriodoColaboradorESituacao(string pessoaReferencia, int situacao, DateTime dataInicial, DateTime dataFinal, bool filtrarPorDataRecebimento, bool consolidado, IUsuarioIdentity usuarioIdentity);
        IEnumerable<ClienteCurvaAbcDto> ObterCurvaAbcClientes(DateTime dataInicial, DateTime dataFinal);
        /// <summary>
        /// origem is an int while situacaoMovimentacao is a CodigoDescricaoDto, so these two
        /// filters are passed in different forms.
        /// </summary>
        IEnumerable<ServicosPorTecnicoDto> SevicosTecnico(string pessoaReferencia, DateTime dataInicial, DateTime dataFinal, int origem, CodigoDescricaoDto situacaoMovimentacao);
        PessoaDto ObterPessoa(string pessoaReferencia);
        /// <summary>
        /// dias is an int count. The Periodo variant below replaces it with an explicit date range
        /// and adds int municipio and bairro filters.
        /// </summary>
        Task<IEnumerable<PessoaRelatorioDto>> ClientesQueDeixaramDeComprar(int dias, string vendedorReferencia);
        Task<IEnumerable<PessoaRelatorioDto>> ClientesQueDeixaramDeComprarPeriodo(DateTime dataInicial, DateTime dataFinal, string vendedorReferencia, int municipio, string bairro);
        Task<IEnumerable<PessoaRelatorioDto>> PesquisarInformacaoCampoPersonalizado(string informacao);
        Task<IEnumerable<PessoaRelatorioDto>> ObterColaboradoresIndustria(DateTime dataInicial, DateTime dataFinal, int tipoColaboradorIndustria, IUsuarioIdentity usuarioIdentity);
        IEnumerable<ClienteCurvaAbcDto> ObterCurvaAbcClientesPorTipoTributacao(CodigoDescricaoDto origemMovimentacao, DateTime dataInicial, DateTime dataFinal);
        /// <summary>
        /// ordenacao here is an int, whereas ObterAniversariantes receives its ordering as a
        /// CodigoDescricaoDto.
        /// </summary>
        IEnumerable<ClienteCurvaAbcProdutoDto> ObterCurvaAbcClientesPorProduto(DateTime dataInicial, DateTime dataFinal, CodigoDescricaoDto origemMovimentacao, string produtoServicoReferencia, string marcaReferencia, string subGrupoReferencia, int ordenacao);
        /// <summary>
        /// These three credit queries take no parameters at all.
        /// </summary>
        IEnumerable<ItemCreditoDebitoCashbackDto> ObterItensCreditoDebitoCashback();
        IEnumerable<ItemCreditoDebitoClienteDto> ObterItensCreditoDebito();
        IEnumerable<CreditoServicoRelatorioDto> ObterPessoasComCreditoServicos();
        IEnumerable<InformacaoOticaDto> ObterInformacoesOticas(string pessoaReferencia);
        IEnumerable<InformacaoOticaDto> ObterPrescricoesOticas(string prescritorReferencia, DateTime dataInicial, DateTime dataFinal);
    }
}
