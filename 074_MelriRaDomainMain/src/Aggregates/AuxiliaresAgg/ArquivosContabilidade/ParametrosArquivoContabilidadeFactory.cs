/*
 * Collects the settings for every accounting export format in private fields and turns them into
 * one ParametrosArquivoContabilidade object. Each Setar method stores one value and returns the
 * same factory, so calls can be chained in any order. Criar reads the fields as they are at that
 * moment and groups them into one object per format: FortesFiscal, QuestorContabil, ArquivoCsv,
 * Efph, Dominio, AlterdataContabil and Siescon. It passes the period dates, company reference,
 * positioned code, e-mail fields and Id directly. Some fields feed more than one format object.
 */
using System.Collections.Generic;
using MelriRa.Domain.Core;
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.ArquivoCsv.Classes;
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Types;
using MongoDB.Bson;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.ArquivosContabilidade
{
    public class ParametrosArquivoContabilidadeFactory : EntityBaseFactory<ParametrosArquivoContabilidadeFactory>
    {
        /// <summary>
        /// Every field keeps its type default until its setter runs: false, null,
        /// DateTime.MinValue, 0, default(ObjectId), the enum's zero value, or '\0' for Separador.
        /// Criar passes these defaults on unchanged for anything the caller never set.
        /// </summary>
        private bool CalculaFecop;
        /// <summary>
        /// Criar reads this field twice, once for FortesFiscal and once for Siescon, so a single
        /// SetarCodigoEstabelecimento call sets it for both formats.
        /// </summary>
        private string CodigoEstabelecimento;
        private System.DateTime DataInicial;
        private System.DateTime DataFinal;
        /// <summary>
        /// Both FortesFiscal and Efph receive this date in Criar, so the two formats cannot be
        /// given different inventory dates.
        /// </summary>
        private System.DateTime DataInventario;
        private ObjectId EmpresaReferencia;
        private bool EstabelecimentoContribuinteIpi;
        private bool GerarRegistroIiv;
        /// <summary>
        /// This field goes only to FortesFiscal. Efph takes its own reason from
        /// MotivoInventarioSpedFiscal instead.
        /// </summary>
        private MotivoInventario MotivoInventario;
        private string NomeEmpresa;
        private string NumeroAIDF;
        private Infrastructure.Crosscutting.Enum.RegimeTributacaoArquivoFortesFiscal RegimeTributario;
        private string Observacao;
        /// <summary>
        /// If SetarSeparador is never called, ArquivoCsv receives the null character '\0' as its
        /// separator.
        /// </summary>
        private char Separador;
        private bool GerarCabecalho;
        /// <summary>
        /// The setter stores the caller's enumerable reference as is. If that sequence is deferred
        /// or changed later, ArquivoCsv sees whatever it yields when it is enumerated.
        /// </summary>
        private IEnumerable<PropriedadeCsv> PropriedadesSelecionadas;
        /// <summary>
        /// Passed straight to the ParametrosArquivoContabilidade constructor rather than into any
        /// of the format objects.
        /// </summary>
        private int CodigoArquivoContabilidadePosicionado;
        private string HistoricoIdentificadorEntrada;
        private string HistoricoIdentificadorSaida;
        /// <summary>
        /// Only Efph receives this flag. GerarRegistroIiv is the separate inventory-related flag
        /// that goes to FortesFiscal.
        /// </summary>
        private bool GerarInventario;
        /// <summary>
        /// Shared like DataInventario: FortesFiscal and Efph both get this same value in Criar.
        /// </summary>
        private Infrastructure.Crosscutting.Enum.ValorEscriturarInventario ValorEscriturarInventario;
        private Infrastructure.Crosscutting.Enum.MotivoInventarioSpedFiscal MotivoInventarioSpedFiscal;
        private string DominioTipoContribuicaoPisCofins;
        private Infrastructure.Crosscutting.Enum.TipoArquivoEfph TipoArquivoEfph;
        private Infrastructure.Crosscutting.Enum.TipoArquivoFortes TipoArquivoFortes;
        private Infrastructure.Crosscutting.Enum.TipoArquivoSiescon TipoArquivoSiescon;
        private bool RegimeAliquotasEspecificas;
        private Infrastructure.Crosscutting.Enum.GerarRegistroOutrosValoresEFormasPagamento GerarRegistroOutrosValoresEFormasPagamento;
        /// <summary>
        /// Neither e-mail field belongs to a format object. Criar hands both to
        /// ParametrosArquivoContabilidade, right before Id.
        /// </summary>
        private string EmailResposta;
        private string CorpoEmail;
        private bool GerarSomenteMovimentacoesCompoeTotalFinanceiro;

        /// <summary>
        /// The string goes through HelperObjectId.TryParseReferencia. The setter stores whatever
        /// ObjectId comes back, with no check of its own.
        /// </summary>
        public virtual ParametrosArquivoContabilidadeFactory SetarEmpresaReferencia(string empresaReferencia)
        {
            this.EmpresaReferencia = HelperObjectId.TryParseReferencia(empresaReferencia);
            return this;
        }

        public virtual ParametrosArquivoContabilidadeFactory SetarObservacao(string observacao)
        {
            this.Observacao = observacao;
            return this;
        }

        public virtual ParametrosArquivoContabilidadeFactory SetarCodigoEstabelecimento(string codigoEstabelecimento)
        {
            this.CodigoEstabelecimento = codigoEstabelecimento;
            return this;
        }

        public virtual ParametrosArquivoContabilidadeFactory SetarNomeEmpresa(string nomeEmpresa)
        {
            this.NomeEmpresa = nomeEmpresa;
            return this;
        }

        public virtual ParametrosArquivoContabilidadeFactory SetarRegimeTributario(Infrastructure.Crosscutting.Enum.RegimeTributacaoArquivoFortesFiscal regimeTributario)
        {
            this.RegimeTributario = regimeTributario;
            return this;
        }

        public virtual ParametrosArquivoContabilidadeFactory SetarDataInicial(System.DateTime dataInicial)
        {
            this.DataInicial = dataInicial;
            return this;
        }

        public virtual ParametrosArquivoContabilidadeFactory SetarDataFinal(System.DateTime dataFinal)
        {
            this.DataFinal = dataFinal;
            return this;
        }

        public virtual ParametrosArquivoContabilidadeFactory SetarEstabelecimentoContribuinteIpi(bool estabelecimentoContribuinteIpi)
        {
            this.EstabelecimentoContribuinteIpi = estabelecimentoContribuinteIpi;
            return this;
        }

        public virtual ParametrosArquivoContabilidadeFactory SetarCalculaFecop(bool calculaFecop)
        {
            this.CalculaFecop = calculaFecop;
            return this;
        }

        public virtual ParametrosArquivoContabilidadeFactory SetarNumeroAIDF(string numeroAidf)
        {
            this.NumeroAIDF = numeroAidf;
            return this;
        }

        public virtual ParametrosArquivoContabilidadeFactory SetarGerarRegistroIiv(bool gerarRegistroIiv)
        {
            this.GerarRegistroIiv = gerarRegistroIiv;
            return this;
        }

        public virtual ParametrosArquivoContabilidadeFactory SetarDataInventario(System.DateTime dataInventario)
        {
            this.DataInventario = dataInventario;
            return this;
        }

        /// <summary>
        /// The int is cast straight to MotivoInventario. A C# enum cast keeps any integer,
        /// including ones with no named member, so no value is rejected here.
        /// </summary>
        public virtual ParametrosArquivoContabilidadeFactory SetarMotivoInventario(int motivoInventario)
        {
            this.MotivoInventario = (MotivoInventario)motivoInventario;
            return this;
        }

        public virtual ParametrosArquivoContabilidadeFactory SetarSeparador(char separador)
        {
            this.Separador = separador;
            return this;
        }

        public virtual ParametrosArquivoContabilidadeFactory SetarGerarCabecalho(bool gerarCabecalho)
        {
            this.GerarCabecalho = gerarCabecalho;
            return this;
        }

        /// <summary>
        /// Passing null is stored as null, and ArquivoCsv then receives null for its property list.
        /// </summary>
        public virtual ParametrosArquivoContabilidadeFactory SetarPropriedadesSelecionadas(IEnumerable<PropriedadeCsv> propriedadesSelecionadas)
        {
            this.PropriedadesSelecionadas = propriedadesSelecionadas;
            return this;
        }

        public virtual ParametrosArquivoContabilidadeFactory SetarCodigoArquivoContabilidadePosicionado(int codigoArquivoContabilidadePosicionado)
        {
            this.CodigoArquivoContabilidadePosicionado = codigoArquivoContabilidadePosicionado;
            return this;
        }

        public virtual ParametrosArquivoContabilidadeFactory SetarHistoricoIdentificadorEntrada(string historicoIdentificadorEntrada)
        {
            this.HistoricoIdentificadorEntrada = historicoIdentificadorEntrada;
            return this;
        }
        
        public virtual ParametrosArquivoContabilidadeFactory SetarHistoricoIdentificadorSaida(string historicoIdentificadorSaida)
        {
            this.HistoricoIdentificadorSaida = historicoIdentificadorSaida;
            return this;
        }

        /// <summary>
        /// Despite the parameter name, this sets the shared GerarInventario field, which Criar
        /// gives only to Efph.
        /// </summary>
        public virtual ParametrosArquivoContabilidadeFactory SetarGerarInventario(bool efphGerarInventario)
        {
            this.GerarInventario = efphGerarInventario;
            return this;
        }

        public virtual ParametrosArquivoContabilidadeFactory SetarValorEscriturarInventario(Infrastructure.Crosscutting.Enum.ValorEscriturarInventario valorEscriturarInventario)
        {
            this.ValorEscriturarInventario = valorEscriturarInventario;
            return this;
        }

        public virtual ParametrosArquivoContabilidadeFactory SetarMotivoInventarioSpedFiscal(Infrastructure.Crosscutting.Enum.MotivoInventarioSpedFiscal motivoInventarioSpedFiscal)
        {
            this.MotivoInventarioSpedFiscal = motivoInventarioSpedFiscal;
            return this;
        }

        public virtual ParametrosArquivoContabilidadeFactory SetarDominioTipoContribuicaoPisCofins(string dominioTipoContribuicaoPisCofins)
        {
            this.DominioTipoContribuicaoPisCofins = dominioTipoContribuicaoPisCofins;
            return this;
        }
        
        public virtual ParametrosArquivoContabilidadeFactory SetarTipoArquivoEfph(Infrastructure.Crosscutting.Enum.TipoArquivoEfph tipoArquivo)
        {
            this.TipoArquivoEfph = tipoArquivo;
            return this;
        }

        public virtual ParametrosArquivoContabilidadeFactory SetarTipoArquivoFortes(Infrastructure.Crosscutting.Enum.TipoArquivoFortes tipoArquivoFortes)
        {
            this.TipoArquivoFortes = tipoArquivoFortes;
            return this;
        }

        public virtual ParametrosArquivoContabilidadeFactory SetarTipoArquivoSiescon(Infrastructure.Crosscutting.Enum.TipoArquivoSiescon tipoArquivoSiescon)
        {
            this.TipoArquivoSiescon = tipoArquivoSiescon;
            return this;
        }

        public virtual ParametrosArquivoContabilidadeFactory SetarRegimeAliquotasEspecificas(bool regimeAliquotasEspecificas)
        {
            this.RegimeAliquotasEspecificas = regimeAliquotasEspecificas;
            return this;
        }

        public virtual ParametrosArquivoContabilidadeFactory SetarGerarRegistroOutrosValoresEFormasPagamento(Infrastructure.Crosscutting.Enum.GerarRegistroOutrosValoresEFormasPagamento gerarRegistroOutrosValoresEFormasPagamento)
        {
            this.GerarRegistroOutrosValoresEFormasPagamento = gerarRegistroOutrosValoresEFormasPagamento;
            return this;
        }

        public virtual ParametrosArquivoContabilidadeFactory SetarEmailResposta(string emailResposta)
        {
            this.EmailResposta = emailResposta;
            return this;
        }
        
        public virtual ParametrosArquivoContabilidadeFactory SetarCorpoEmail(string corpoEmail)
        {
            this.CorpoEmail = corpoEmail;
            return this;
        }

        public virtual ParametrosArquivoContabilidadeFactory SetarGerarSomenteMovimentacoesCompoeTotalFinanceiro(bool gerarSomenteMovimentacoesCompoeTotalFinanceiro)
        {
            this.GerarSomenteMovimentacoesCompoeTotalFinanceiro = gerarSomenteMovimentacoesCompoeTotalFinanceiro;
            return this;
        }
        
        /// <summary>
        /// Each call builds a fresh set of format objects from the current field values. Calling
        /// Criar twice without changing any setter gives two separate objects with equal contents.
        /// </summary>
        public virtual ParametrosArquivoContabilidade Criar()
        {
            // Constructor argument order is positional: EmpresaReferencia, DataInicial, DataFinal,
            // then the format objects, then CodigoArquivoContabilidadePosicionado, Siescon,
            // EmailResposta, CorpoEmail and Id. For example, setting DataInventario and
            // ValorEscriturarInventario once puts the same two values into both FortesFiscal and
            // Efph. QuestorContabil and AlterdataContabil are built with no arguments because this
            // factory holds no settings for them.
            return new ParametrosArquivoContabilidade(this.EmpresaReferencia, this.DataInicial, this.DataFinal, new FortesFiscal(this.Observacao, this.CodigoEstabelecimento, this.NomeEmpresa, this.EstabelecimentoContribuinteIpi, this.CalculaFecop, this.NumeroAIDF, this.RegimeTributario, this.DataInventario, this.GerarRegistroIiv, this.MotivoInventario, this.TipoArquivoFortes, this.ValorEscriturarInventario, this.RegimeAliquotasEspecificas, this.GerarRegistroOutrosValoresEFormasPagamento, GerarSomenteMovimentacoesCompoeTotalFinanceiro), new QuestorContabil(), new ArquivoCsv(this.Separador, this.GerarCabecalho, this.PropriedadesSelecionadas), new Efph(this.HistoricoIdentificadorEntrada, this.HistoricoIdentificadorSaida, this.GerarInventario, this.DataInventario, this.MotivoInventarioSpedFiscal, this.ValorEscriturarInventario, this.TipoArquivoEfph), new Dominio(this.DominioTipoContribuicaoPisCofins), new AlterdataContabil(), this.CodigoArquivoContabilidadePosicionado, new Siescon(this.CodigoEstabelecimento, this.TipoArquivoSiescon), this.EmailResposta, this.CorpoEmail, Id);
        }
    }
}
