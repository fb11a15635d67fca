/*
 * Builds block 0 of an EFD-Contribuições file: the opening record 0000, record 0001 and the
 * records nested under it, filled from the parameters and from the companies, accountants and
 * lookup lists given to Init. Init must run first, because its constructor stores most of those
 * inputs in static fields. CriarBloco0 then writes 0000 and 0001 in that order, and 0001 adds
 * 0035, 0100, 0110, 0111 and one 0140 per Emitente company. The static CriarRegistro0140 overloads
 * run later, once per movement, and reuse or create the 0140 entry for its company before adding
 * the child records. CleanMemory sets most static references back to null.
 */
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.PlanoContasContabeis;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Enderecos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Fisicas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Juridicas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Juridicas.Emitentes;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Entradas.CsTRCs;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.ModelosDocumentoFiscal;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.PessoasHistorico;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Saidas;
using MelriRa.Infrastructure.Crosscutting.EfdContribuicao.Classes;
using MelriRa.Infrastructure.Crosscutting.EfdContribuicao.Interfaces;
using MelriRa.Infrastructure.Crosscutting.EfdContribuicao.Interfaces.Bloco0;
using MelriRa.Infrastructure.Crosscutting.EfdContribuicao.Types;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Model.SituacoesMovimentacao;
using MelriRa.Infrastructure.Crosscutting.NetFramework.File;
using MelriRa.Infrastructure.Crosscutting.ValueObject.FinanceirosVO.Situacoes;
using System.Collections.Generic;
using System.Linq;

namespace MelriRa.Domain.Main.Services.AuxiliaresSer.ArquivosEfdContribuicao
{
    public partial class ArquivoEfdContribuicaoBloco0
    {
        #region -> Fields <- 

        /// <summary>
        /// First company of type Matriz in the list passed to Init, or null if there is none. A
        /// null value makes CriarRegistro0000 skip every company-derived field.
        /// </summary>
        private readonly Matriz _matriz;
        /// <summary>
        /// Accountants that CriarRegistro0100 iterates. Each one becomes a separate 0100 record.
        /// </summary>
        private readonly IEnumerable<Pessoa> _contabilistas;
        /// <summary>
        /// The fields from here down are static. They are shared by every instance, and the static
        /// CriarRegistro0140 overloads read them. Each constructor call overwrites them, and
        /// CleanMemory nulls most of them.
        /// </summary>
        private static List<ProdutoServicoEmpresa> _produtosServicosEmpresa;
        private static IEnumerable<TributacaoEstadual> _tributacoesEstaduais;
        private static IEnumerable<PlanoContaContabil> _planosContaContabeis;
        private static ArquivoFactory<EfdContribuicaoFactory<EfdContribuicaoArquivoDefault>> _efdContribuicao;
        private static ParametrosArquivoEfdContribuicao _parametros;
        /// <summary>
        /// All companies passed to Init. The private CriarRegistro0140 takes its Emitente entries
        /// from here, and the movement overload looks companies up here by NomeFantasia.
        /// </summary>
        private static IEnumerable<Pessoa> _empresas;
        private static IProdutoServicoRepositoryWrite _produtoServicoRepositoryWrite;

        #endregion

        #region -> Construtor <- 

        private ArquivoEfdContribuicaoBloco0(
            IEnumerable<Pessoa> empresas,
            IEnumerable<Pessoa> contabilistas,
            List<ProdutoServicoEmpresa> produtosServicosEmpresa,
            IEnumerable<TributacaoEstadual> tributacoesEstaduais,
            IEnumerable<PlanoContaContabil> planosContaContabeis,
            IProdutoServicoRepositoryWrite produtoServicoRepositoryWrite)
        {
            // The `as` cast turns a missing Matriz into null instead of throwing.
            _matriz = empresas.FirstOrDefault(emp => emp is Matriz) as Matriz;
            // Assigning static fields from an instance constructor means each Init call replaces
            // these values for all later calls, including the static methods.
            _empresas = empresas;
            _contabilistas = contabilistas;
            _produtosServicosEmpresa = produtosServicosEmpresa;
            _tributacoesEstaduais = tributacoesEstaduais;
            _planosContaContabeis = planosContaContabeis;
            _produtoServicoRepositoryWrite = produtoServicoRepositoryWrite;
        }

        #endregion

        #region -> Métodos Públicos <- 
        /// <summary>
        /// Limpa as listas e referencias
        /// </summary>
        internal static void CleanMemory()
        {
            _produtosServicosEmpresa = null;
            _tributacoesEstaduais = null;
            _planosContaContabeis = null;
            _efdContribuicao = null;
            _parametros = null;
            _empresas = null;
        }

        /// <summary>
        /// Inicia a classe com informações nescessarias.
        /// </summary>
        public static ArquivoEfdContribuicaoBloco0 Init(
            IEnumerable<Pessoa> empresas,
            IEnumerable<Pessoa> contabilistas,
            List<ProdutoServicoEmpresa> produtosServicosEmpresa,
            IEnumerable<TributacaoEstadual> tributacoesEstaduais,
            IEnumerable<PlanoContaContabil> planosContaContabeis,
            IProdutoServicoRepositoryWrite produtoServicoRepositoryWrite)
        {
            // The constructor is private, so Init is the only way to get an instance and to fill
            // the static fields.
            return new ArquivoEfdContribuicaoBloco0(
                empresas, contabilistas, produtosServicosEmpresa, tributacoesEstaduais, planosContaContabeis, produtoServicoRepositoryWrite);
        }

        /// <summary>
        /// Cria o bloco 0 do arquivo de efd contribuições.
        /// </summary>
        public virtual ArquivoEfdContribuicaoBloco0 CriarBloco0(
            ParametrosArquivoEfdContribuicao parametros,
            ArquivoFactory<EfdContribuicaoFactory<EfdContribuicaoArquivoDefault>> efdContribuicao)
        {
            // The file and parameters are kept in static fields so other members of this partial
            // class can reach them without having them passed in.
            _efdContribuicao = efdContribuicao;
            _parametros = parametros;

            // Record 0000 must exist first, because CriarRegistro0001 creates 0001 beneath
            // Registro0000. The method returns this so calls can be chained.
            CriarRegistro0000(parametros, efdContribuicao);
            CriarRegistro0001(parametros, efdContribuicao);

            return this;
        }

        /// <summary>
        /// Cria o registro 0140 a partir de uma movimentacao especifica
        /// </summary>
        /// <param name="movimentacao">Movimentacao</param>
        /// <param name="efdContribuicao">Arquivo de efd contribuições.</param>
        /// <param name="parametros">Parametros</param>
        public static void CriarRegistro0140(
            Movimentacao movimentacao,
            ArquivoFactory<EfdContribuicaoFactory<EfdContribuicaoArquivoDefault>> efdContribuicao,
            ParametrosArquivoEfdContribuicao parametros)
        {
            // Reuses the 0140 entry whose NOME equals the movement company's name, taking the last
            // one if there are several. When no entry matches, for example on the first movement
            // of a branch that is not an Emitente, a fresh record comes from CriarRegistro0140().
            var registro0140 = efdContribuicao.Arquivo.Versao.Bloco0.Registro0000.Registro0001.Registro0140
                                              .All(e => e.NOME != movimentacao.Empresa.Nome) 
                                   ? efdContribuicao.Arquivo.Versao.Bloco0.Registro0000.Registro0001.CriarRegistro0140() 
                                   : efdContribuicao.Arquivo.Versao.Bloco0.Registro0000.Registro0001.Registro0140.LastOrDefault(e => e.NOME == movimentacao.Empresa.Nome);

            ConfigurarRegistro0140(_empresas.FirstOrDefault(emp => emp.NomeFantasia == movimentacao.Empresa.Nome).ObterPessoaHistorico(), registro0140);

            // Criar registro 0150 se não for cupom fiscal, nota de consumidor, nota manual ou movimentação cancelada.
            if (HelperObject.IsNot<Cancelada>(movimentacao.Situacao) &&
                HelperObject.IsNot<CupomFiscal>(movimentacao) &&
                HelperObject.IsNot<NotaFiscalConsumidorEletronica>(movimentacao) &&
                HelperObject.IsNot<NotaFiscalManual>(movimentacao) &&
                !HelperObject.Is<Cancelado>(movimentacao.Situacao))
            {
                CriarRegistro0150(movimentacao.Pessoa, registro0140, movimentacao.Empresa);
            }

            // Record 0190 is built for every movement, whatever its status or document model.
            CriarRegistro0190(movimentacao, registro0140, parametros);

            // Criar registro_0200 e 0205 apenas se for uma nota fiscal.
            HelperObject.ToDo<NotaFiscal>(movimentacao, nota => CriarRegistro0200E0205(nota, registro0140));

            // Record 0450 is also built for every movement, after the NotaFiscal-only step.
            CriarRegistro0450(movimentacao, registro0140);
            
            // Criar registro 0140 caso ele ainda não tenha sido criado para empresa em questão
            if (efdContribuicao.Arquivo.Versao.Bloco0.Registro0000.Registro0001.Registro0140.All(r => r != registro0140))
            {
                efdContribuicao.Arquivo.Versao.Bloco0.Registro0000.Registro0001.AdicionarRegistro0140(registro0140);
            }
            else
            {
                efdContribuicao.Arquivo.Versao.Bloco0.Registro0000.Registro0001.Registro0140.Remove(registro0140);
                efdContribuicao.Arquivo.Versao.Bloco0.Registro0000.Registro0001.AdicionarRegistro0140(registro0140);
            }
        }

        /// <summary>
        /// Cria o registro 0140 a partir de uma movimentacao especifica
        /// </summary>
        /// <param name="movimentacaoCtrc">Movimentacao Ctrc</param>
        /// <param name="emitente">Instancia de pessoa convertida ao historico.</param>
        /// <param name="efdContribuicao">Arquivo de efd contribuições.</param>
        /// <param name="parametros">Parametros</param>
        public static void CriarRegistro0140(
            MovimentacaoCtrc movimentacaoCtrc,
            PessoaHistorico emitente,
            ArquivoFactory<EfdContribuicaoFactory<EfdContribuicaoArquivoDefault>> efdContribuicao,
            ParametrosArquivoEfdContribuicao parametros)
        {
            // Same lookup as the movement overload, but keyed on the emitter's name from the CT-RC
            // movement instead of the company's name.
            var registro0140 = efdContribuicao.Arquivo.Versao.Bloco0.Registro0000.Registro0001.Registro0140.All(e => e.NOME != movimentacaoCtrc.Emissor.Nome)
                                   ? efdContribuicao.Arquivo.Versao.Bloco0.Registro0000.Registro0001.CriarRegistro0140()
                                   : efdContribuicao.Arquivo.Versao.Bloco0.Registro0000.Registro0001.Registro0140.LastOrDefault(e => e.NOME == movimentacaoCtrc.Emissor.Nome);

            // Here the caller supplies the emitter history, so _empresas is not consulted. Record
            // 0150 is created with no status or document-model filter.
            ConfigurarRegistro0140(emitente, registro0140);
            CriarRegistro0150(movimentacaoCtrc.Emissor, registro0140, emitente);

            // Criar registro 0140 caso ele ainda não tenha sido criado para empresa em questão
            if (efdContribuicao.Arquivo.Versao.Bloco0.Registro0000.Registro0001.Registro0140.All(r => r != registro0140))
            {
                efdContribuicao.Arquivo.Versao.Bloco0.Registro0000.Registro0001.AdicionarRegistro0140(registro0140);
            }
            else
            {
                efdContribuicao.Arquivo.Versao.Bloco0.Registro0000.Registro0001.Registro0140.Remove(registro0140);
                efdContribuicao.Arquivo.Versao.Bloco0.Registro0000.Registro0001.AdicionarRegistro0140(registro0140);
            }
        }

        #endregion

        #region -> Métodos internos <- 

        /// <summary>
        /// O Registro 0000 tem por finalidade identificar o contribuinte e definir o período a que a escrituração se refere.
        /// </summary>
        private void CriarRegistro0000(
            ParametrosArquivoEfdContribuicao parametros,
            ArquivoFactory<EfdContribuicaoFactory<EfdContribuicaoArquivoDefault>> efdContribuicao)
        {
            // The 0000 record has to be created before its properties can be set through
            // Bloco0.Registro0000.
            efdContribuicao.Arquivo.Versao.Bloco0.CriarRegistro0000();

            // COD_VER takes the description text of the version enum, not its numeric value.
            efdContribuicao.Arquivo.Versao.Bloco0.Registro0000.COD_VER = parametros.Versao.RetornarDescricao();
            efdContribuicao.Arquivo.Versao.Bloco0.Registro0000.TIPO_ESCRIT = parametros.Finalidade;
            efdContribuicao.Arquivo.Versao.Bloco0.Registro0000.IND_SIT_ESP = parametros.IndicadorDeSituacaoEspecial;
            efdContribuicao.Arquivo.Versao.Bloco0.Registro0000.NUM_REC_ANTERIOR = parametros.NumeroRecibo;
            efdContribuicao.Arquivo.Versao.Bloco0.Registro0000.DT_INI = parametros.DataInicial;
            efdContribuicao.Arquivo.Versao.Bloco0.Registro0000.DT_FIN = parametros.DataFinal;
            
            // Without a Matriz, NOME, the CNPJ/UF data, COD_MUN and SUFRAMA stay unset. The
            // parameter-driven fields before and after this block are filled either way.
            if (_matriz.IsNotNull())
            {
                efdContribuicao.Arquivo.Versao.Bloco0.Registro0000.NOME = _matriz.Nome;
                _matriz.ToDo<Juridica>(juridica => ConfigurarRegistro0000_CNPJ_UF(efdContribuicao, juridica));
                _matriz.Carteira.EnderecoPrincipal.ToDo<EnderecoNacional>(
                    endereco => efdContribuicao.Arquivo.Versao.Bloco0.Registro0000.COD_MUN = endereco.Cidade.CodigoIbge);
                _matriz.ToDo<Emitente>(
                    emitente => efdContribuicao.Arquivo.Versao.Bloco0.Registro0000.SUFRAMA = emitente.InscricaoSuframa);
            }

            efdContribuicao.Arquivo.Versao.Bloco0.Registro0000.IND_NAT_PJ = parametros.IndicadorNaturezaPessoaJuridica;
            efdContribuicao.Arquivo.Versao.Bloco0.Registro0000.IND_ATIV = parametros.AtividadePreponderante;
        }

        /// <summary>
        /// Cria o registro 0001 com todos os registros filhos
        /// </summary>
        private void CriarRegistro0001(
            ParametrosArquivoEfdContribuicao parametros,
            ArquivoFactory<EfdContribuicaoFactory<EfdContribuicaoArquivoDefault>> efdContribuicao)
        {
            // Record 0001 must exist before the switch and the later calls, since all of them
            // reach their records through Registro0001.
            efdContribuicao.Arquivo.Versao.Bloco0.Registro0000.CriarRegistro0001();

            // Record 0035 is written only for these three natures. Any other value skips it with
            // no default branch.
            switch (parametros.IndicadorNaturezaPessoaJuridica)
            {
                case IndicadorNaturezaPessoaJuridica.RepresentanteDeUmaScpUsuarioDoSub120AdministradaPorPessoaJuridicaOuEntidadeSemPersonalidadeJuridicaRepresentante:
                case IndicadorNaturezaPessoaJuridica.ContaDeParticipacao:
                case IndicadorNaturezaPessoaJuridica.Scp:
                    CriarRegistro0035(parametros, efdContribuicao);
                    break;
            }

            // Order matters here. CriarRegistro0111 reads COD_INC_TRIB and IND_APRO_CRED from the
            // 0110 record, so 0110 must be created before it.
            CriarRegistro0100(efdContribuicao);
            CriarRegistro0110(parametros, efdContribuicao);
            CriarRegistro0111(parametros, efdContribuicao);
            CriarRegistro0140(efdContribuicao);
        }

        /// <summary>
        /// Cria o registro 0035, registro obrigatorio caso o {IndicadorNaturezaPessoaJuridica} da classe {Registro0000} seja 3, 4 ou 5.
        /// </summary>
        private void CriarRegistro0035(
            ParametrosArquivoEfdContribuicao parametros,
            ArquivoFactory<EfdContribuicaoFactory<EfdContribuicaoArquivoDefault>> efdContribuicao)
        {
            efdContribuicao.Arquivo.Versao.Bloco0.Registro0000.Registro0001.CriarRegistro0035();

            efdContribuicao.Arquivo.Versao.Bloco0.Registro0000.Registro0001.Registro0035.COD_SCP = parametros.IdentificacaoScp;
            efdContribuicao.Arquivo.Versao.Bloco0.Registro0000.Registro0001.Registro0035.DESC_SCP = parametros.DescricaoScp;
            // INF_COMP is always written as an empty string.
            efdContribuicao.Arquivo.Versao.Bloco0.Registro0000.Registro0001.Registro0035.INF_COMP = string.Empty;
        }

        /// <summary>
        /// Cria o registro 0100, com informações dos contabilistas da empresa.
        /// </summary>
        private void CriarRegistro0100(ArquivoFactory<EfdContribuicaoFactory<EfdContribuicaoArquivoDefault>> efdContribuicao)
        {
            // An empty accountant list produces no 0100 record. Each accountant gets its own
            // record, added after its fields are filled.
            foreach (var contabilista in _contabilistas)
            {
                var registro = efdContribuicao.Arquivo.Versao.Bloco0.Registro0000.Registro0001.CriarRegistro0100();

                registro.NOME = contabilista.Nome;
                // CPF is copied for every accountant. CRC and CEP are set only when the accountant
                // is a Fisica, and NUM only for a national address.
                registro.CPF = contabilista.Cpf;
                contabilista.ToDo<Fisica>(f => registro.CRC = f.Crc);
                contabilista.ToDo<Fisica>(f => registro.CEP = f.Carteira.EnderecoPrincipal.Cep);
                contabilista.Carteira.EnderecoPrincipal.ToDo<EnderecoNacional>(endereco => registro.NUM = endereco.Numero);
                // The null-conditional operators leave FONE, FAX and EMAIL null when that contact
                // is missing, instead of throwing.
                registro.FONE = contabilista.Carteira.TelefonePrincipal?.Numero;
                registro.FAX = contabilista.Carteira.TelefoneFax?.Numero;
                registro.EMAIL = contabilista.Carteira.EmailPrincipal?.Endereco;

                efdContribuicao.Arquivo.Versao.Bloco0.Registro0000.Registro0001.AdicionarRegistro0100(registro);
            }
        }

        /// <summary>
        /// Cria o registro 0110, Regimes de Apuração - CONTRIBUIÇÕES SOCIAIS.
        /// </summary>
        private void CriarRegistro0110(
            ParametrosArquivoEfdContribuicao parametros,
            ArquivoFactory<EfdContribuicaoFactory<EfdContribuicaoArquivoDefault>> efdContribuicao)
        {
            efdContribuicao.Arquivo.Versao.Bloco0.Registro0000.Registro0001.CriarRegistro0110();

            efdContribuicao.Arquivo.Versao.Bloco0.Registro0000.Registro0001.Registro0110.COD_INC_TRIB = parametros.IndicadorDeIncidenciaTributaria;
            efdContribuicao.Arquivo.Versao.Bloco0.Registro0000.Registro0001.Registro0110.IND_APRO_CRED = parametros.IndicadorDeMetodoDeApropriacaoDeCreditos;
            efdContribuicao.Arquivo.Versao.Bloco0.Registro0000.Registro0001.Registro0110.COD_TIPO_CONT = parametros.IndicadorDoTipoDeContribuicao;
            // IND_REG_CUM is fixed to the detailed accrual-basis criterion and does not depend on
            // any parameter.
            efdContribuicao.Arquivo.Versao.Bloco0.Registro0000.Registro0001.Registro0110.IND_REG_CUM = IndicadorCriterioEscrituracaoApuracao.RegimeDeCompetenciaEscrituracaoDetalhada;
        }

        /// <summary>
        /// Cria o registro 0111, Tabela de Receita Bruta Mensal / Trimestral para Fins de 
        /// Rateio de Créditos Comuns – Pessoas jurídicas dos incisos I, II, VI, VII, VIII e IX do
        /// caput do art. 15 da Lei nº 12.546/2011 ou dos §§ 6º e 8º do art. 8º da Lei nº
        /// 10.865/2004.
        /// </summary>
        private void CriarRegistro0111(
            ParametrosArquivoEfdContribuicao parametros,
            ArquivoFactory<EfdContribuicaoFactory<EfdContribuicaoArquivoDefault>> efdContribuicao)
        {
            // Both conditions must hold. Example: non-cumulative or mixed incidence with the
            // proportional method creates 0111. Exclusively cumulative incidence, or any other
            // appropriation method, leaves 0111 uncreated and its five revenue values unused.
            if (efdContribuicao.Arquivo.Versao.Bloco0.Registro0000.Registro0001.Registro0110.COD_INC_TRIB != IndicadorDeIncidenciaTributaria.ExclusivamenteNoRegimeCumulativo &&
                efdContribuicao.Arquivo.Versao.Bloco0.Registro0000.Registro0001.Registro0110.IND_APRO_CRED == IndicadorDeMetodoDeApropriacaoDeCreditos.MetodoDeRateioProporcional)
            {
                efdContribuicao.Arquivo.Versao.Bloco0.Registro0000.Registro0001.Registro0110.CriarRegistro0111();
                
                efdContribuicao.Arquivo.Versao.Bloco0.Registro0000.Registro0001.Registro0110.Registro0111.REC_BRU_NCUM_TRIB_MI = parametros.ReceitaBrutaNaoCumulativaTributadaNoMercadoInterno;
                efdContribuicao.Arquivo.Versao.Bloco0.Registro0000.Registro0001.Registro0110.Registro0111.REC_BRU_NCUM_NT_MI = parametros.ReceitaBrutaNaoCumulativaNaoTributadaNoMercadoInterno;
                efdContribuicao.Arquivo.Versao.Bloco0.Registro0000.Registro0001.Registro0110.Registro0111.REC_BRU_NCUM_EXP = parametros.ReceitaBrutaNaoCumulativaExportacao;
                efdContribuicao.Arquivo.Versao.Bloco0.Registro0000.Registro0001.Registro0110.Registro0111.REC_BRU_CUM = parametros.ReceitaBrutaCumulativa;
                efdContribuicao.Arquivo.Versao.Bloco0.Registro0000.Registro0001.Registro0110.Registro0111.REC_BRU_TOTAL = parametros.ReceitaBrutaTotal;
            }
        }

        /// <summary>
        ///     Cria o Registro 0140 com todos os tipos de estabelecimentos de _empresas.
        /// </summary>
        private void CriarRegistro0140(ArquivoFactory<EfdContribuicaoFactory<EfdContribuicaoArquivoDefault>> efdContribuicao)
        {
            // Companies that are not Emitente get no 0140 here. They get one later through the
            // static overloads, which first search these entries by NOME.
            foreach (var emp in _empresas.OfType<Emitente>())
            {
                var registro0140 = efdContribuicao.Arquivo.Versao.Bloco0.Registro0000.Registro0001.CriarRegistro0140();
                // Each record is filled from the company's history form before it is added to the
                // list.
                ConfigurarRegistro0140(emp.ObterPessoaHistorico(), registro0140);
                efdContribuicao.Arquivo.Versao.Bloco0.Registro0000.Registro0001.AdicionarRegistro0140(registro0140);
            }
        }

        #endregion
    }
}
