/*
 * Fiscal printer contract built on IEmissorService. It exposes the printer's registered aliquotas,
 * especies, managerial reports and non-fiscal totalizers, with a Cadastrar method for each. It
 * runs Z reductions, X readings and fiscal memory readings, and generates memory and tape files.
 * It also prints managerial reports, including counters picked by RelatoriosGerenciais.
 */
using System;
using System.Collections.Generic;
using MelriRa.Application.Main.Dto.Auxiliares.Restaurantes;
using MelriRa.Infrastructure.Crosscutting.Concentrador.Interfaces;
using Otus.Modulo.PontoDeVendas.Enums;
using Otus.Modulo.PontoDeVendas.ViewModels;
using Otus.Modulo.PontoDeVendas.ViewModels.Paineis;

namespace Otus.Modulo.PontoDeVendas.Interfaces
{
    public interface IEcfService : IEmissorService
    {
        bool AguardarEcfCarregado();
        String NumeroFabricacao { get; }
        IEnumerable<Aliquota> Aliquotas { get; }
        IEnumerable<Especie> Especies { get; }
        IEnumerable<RelatorioGerencial> RelatoriosGerenciais { get; }
        IEnumerable<TotalizadorNaoFiscal> TotalizadoresNaoFiscais { get; }
        void EmitirReducaoZ();
        void EmitirLeituraX();
        void CadastrarAliquota(string tipo, decimal valor);
        void CadastrarEspecie(string especie, bool permiteVinculado);
        void CadastrarRelatorioGerencial(string descricao);
        void CadastrarTotalizadorNaoFiscal(string totalizadorDescricao);
        /// <summary>
        /// The fiscal memory reading takes either a date range or a crzInicial to crzFinal counter
        /// range.
        /// </summary>
        void EmitirLeituraMemoriaFiscal(string tipoLeitura, DateTime dataInicial, DateTime dataFinal);
        void EmitirLeituraMemoriaFiscal(string tipoLeitura, int crzInicial, int crzFinal);
        /// <summary>
        /// Each Gerar method returns a string rather than taking a destination from the caller.
        /// </summary>
        string GerarArquivoBinarioMemoriaFiscal();
        string GerarArquivoMemoriaFiscal();
        string GerarArquivoMemoriaFitaDetalhe();
        string GerarArquivoBinarioMemoriaFitaDetalhe();
        /// <summary>
        /// The Ato Cotepe and mirror file generators each accept either a COO range or a date
        /// range.
        /// </summary>
        string GerarArquivoAtoCotepe1704(int cooInicial, int cooFinal);
        string GerarArquivoAtoCotepe1704(DateTime dataInicial, DateTime dataFinal);
        string GerarArquivoEspelhoMemoriaFitaDetalhe(int cooInicial, int cooFinal);
        string GerarArquivoEspelhoMemoriaFitaDetalhe(DateTime dataInicial, DateTime dataFinal);
        void AbrirJornadaFiscal(decimal valor);
        void ImprimirRelatorioGerencialIdentificacaoPafEcf(IEnumerable<string> linhas);
        void ImprimirRelatorioGerencialIdentificacaoParametrosDeConfiguracao(List<string> linhas);
        void AbrirJornadaFiscalAposReducaoZ();
        void ImprimirRelatorioGerencialConferenciaMesaConta(IEnumerable<string> linhas);
        void ImprimirRelatorioGerencialTransfereciasMesaConta(IEnumerable<string> linhas);
        void ImprimirRelatorioGerencialMesasContasAbertas(IEnumerable<MesaContaAbertaDto> mesasContasAbertasDto);
        void SetarAbastecimentosReducaoZ(IEnumerable<IAbastecimento> abastecimentos);
        void SetarBicosSemComunicacaoReducaoZ(IEnumerable<string> linhas);
        /// <summary>
        /// Takes a RelatoriosGerenciais member and returns an int counter for that report kind.
        /// </summary>
        int RetornarContadorEspecificoRelatorioGerencial(RelatoriosGerenciais relatorio);
        IEnumerable<string> AtualizarDadosReducaoZ();
        /// <summary>
        /// Two lookups return DocumentoFiscalEletronicoLocal items: one is filtered by an
        /// informacao string, the other is limited by a record count.
        /// </summary>
        IEnumerable<DocumentoFiscalEletronicoLocal> PesquisarCupomFiscal(string informacao);
        IEnumerable<DocumentoFiscalEletronicoLocal> PesquisarCupomFiscalQuantidadeRegistros(int quantidadeRegistros);
        void ImprimirRelatorioGerencialTicketTroca(IEnumerable<string> linhas);
    }
}
