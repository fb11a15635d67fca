/*
 * Builds block 0 of an SPED Fiscal file: the opening register 0000 and the 0001 group beneath it,
 * with the company, accountant, state registration and participant registers filled from the run's
 * parameters and data. Init stores the run's collections and repositories in static fields, so
 * every instance and static method reads the same data, and a later Init replaces it for all
 * callers. CriarBloco0 creates 0000 first and then 0001, and 0001 creates its children in a fixed
 * order. CriarRegistro0150 is public and is called per document to add or replace participants.
 * Descarregar clears the shared state between runs.
 */
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Enderecos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Fisicas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Juridicas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Juridicas.Emitentes;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.PlanoContasContabeis;
using System;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Produtos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.Boletos;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.Contas;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.PessoasHistorico;
using MelriRa.Infrastructure.Crosscutting.Boleto.Boleto;
using MelriRa.Infrastructure.Crosscutting.Boleto.Comandos;
using MelriRa.Infrastructure.Crosscutting.Boleto.Interface;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.File;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.LogContatos;
using MelriRa.Infrastructure.Crosscutting.ObjectModified;
using MelriRa.Infrastructure.Crosscutting.Report.Delegates;
using MelriRa.Infrastructure.Crosscutting.Resources.Aplicacoes;
using MelriRa.Infrastructure.Crosscutting.Resources.CalculoTributacoes;
using MelriRa.Infrastructure.Crosscutting.Resources.Movimentacoes;
using MelriRa.Infrastructure.Crosscutting.Resources.Pessoas.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Resources.Produtos;
using MelriRa.Infrastructure.Crosscutting.SpedFiscal.Interfaces;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using MelriRa.Infrastructure.Crosscutting.Criptografia;
using MelriRa.Infrastructure.Crosscutting.Criptografia.Aes;
using MelriRa.Infrastructure.Crosscutting.DFe.NFe;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Report;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.Cnaes;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.Enderecos;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.Municipios;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.Pessoas;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.Sped;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.Ufs;
using MelriRa.Infrastructure.Crosscutting.ValueObject.MovimentacoesVO;
using MelriRa.Infrastructure.Crosscutting.Zip;
using MelriRa.Infrastructure.Crosscutting.Zip.Interface;
using MelriRa.Infrastructure.Crosscutting.Zip.Zips;
using MelriRa.Infrastructure.Crosscutting.Zip.Zips.Aes;
using MelriRa.Infrastructure.Crosscutting.Mdfe.Doo;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Models;
using MelriRa.Infrastructure.Data.Core;
using MongoDB.Bson;
using MongoDB.Driver;

namespace MelriRa.Domain.Main.Services.AuxiliaresSer.ArquivosSpedFiscal
{
    public partial class ArquivoSpedFiscalBloco0
    {
        /// <summary>
        /// Reset to zero by Descarregar; like the other statics it is shared by every instance and
        /// by the static methods.
        /// </summary>
        private static int _contadorRegistro0000;
        public static int ContadorObservacaoIcmsSt;
        /// <summary>
        /// Filled only through the constructor, so anything that reads these statics,
        /// CriarRegistro0015 for example, needs Init to have run first.
        /// </summary>
        private static List<ProdutoServicoEmpresa> _produtosServicosEmpresa;
        private static IEnumerable<TributacaoEstadual> _tributacoesEstaduais;
        private static IEnumerable<Movimentacao> _movimentacoes;
        /// <summary>
        /// Used by CriarRegistro0150 to load the full person when the history snapshot has no main
        /// address.
        /// </summary>
        private static IPessoaRepositoryRead _pessoaRepositoryRead;
        private static IRepositoryRead<AgenciaBoleto> _agenciaRepositoryRead;
        private static IEnumerable<ProdutoProduzidoEmpresa> _produtosProduzidos;
        private static IProdutoServicoRepositoryWrite _produtoServicoRepositoryWrite;
        private static IEnumerable<PlanoContaContabil> _planosContaContabeis;

        /// <summary>
        /// Private, so Init is the only way to build an instance; each construction overwrites the
        /// shared static fields instead of giving the instance its own copy.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private ArquivoSpedFiscalBloco0(List<ProdutoServicoEmpresa> produtosServicosEmpresa,
                                        IEnumerable<TributacaoEstadual> tributacoesEstaduais,
                                        IEnumerable<Movimentacao> movimentacoes,
                                        IPessoaRepositoryRead pessoaRepositoryRead,
                                        IEnumerable<ProdutoProduzidoEmpresa> produtosProduzidos,
                                        IRepositoryRead<AgenciaBoleto> agenciaRepositoryRead,
                                        IProdutoServicoRepositoryWrite produtoServicoRepositoryWrite,
                                        IEnumerable<PlanoContaContabil> planosContaContabeis)
        {
            _produtosServicosEmpresa = produtosServicosEmpresa;
            _tributacoesEstaduais = tributacoesEstaduais;
            _movimentacoes = movimentacoes;
            _pessoaRepositoryRead = pessoaRepositoryRead;
            _produtosProduzidos = produtosProduzidos;
            _agenciaRepositoryRead = agenciaRepositoryRead;
            _produtoServicoRepositoryWrite = produtoServicoRepositoryWrite;
            // This is the only collection passed through ToListEmptyWhenNull before it is stored;
            // the others are kept exactly as given.
            _planosContaContabeis = planosContaContabeis.ToListEmptyWhenNull();
        }

        /// <summary>
        /// Zeroes both counters and drops the five collections, but leaves the three repository
        /// fields in place, so they keep pointing at the last Init's repositories until Init runs
        /// again.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void Descarregar()
        {
            _contadorRegistro0000 = 0;
            ContadorObservacaoIcmsSt = 0;
            _produtosServicosEmpresa = null;
            _movimentacoes = null;
            _produtosProduzidos = null;
            _planosContaContabeis = null;
            _tributacoesEstaduais = null;
        }

        /// <summary>
        /// Factory that forwards every argument to the private constructor, which writes them to
        /// the shared statics.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ArquivoSpedFiscalBloco0
            Init(List<ProdutoServicoEmpresa> produtosServicosEmpresa,
                 IEnumerable<TributacaoEstadual> tributacoesEstaduais,
                 IEnumerable<Movimentacao> movimentacoes,
                 IPessoaRepositoryRead pessoaRepositoryRead,
                 IEnumerable<ProdutoProduzidoEmpresa> produtosProduzidos,
                 IRepositoryRead<AgenciaBoleto> agenciaRepositoryRead,
                 IProdutoServicoRepositoryWrite produtoServicoRepositoryWrite,
                 IEnumerable<PlanoContaContabil> planosContaContabeis)
        {
            return new ArquivoSpedFiscalBloco0(produtosServicosEmpresa, tributacoesEstaduais, movimentacoes,
                pessoaRepositoryRead, produtosProduzidos, agenciaRepositoryRead, produtoServicoRepositoryWrite, planosContaContabeis);
        }

        /// <summary>
        /// Order matters: CriarRegistro0001 reaches 0001 through Registro0000, so register 0000
        /// must exist before it runs. Returns this so callers can chain further block calls.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual ArquivoSpedFiscalBloco0 CriarBloco0(ParametrosArquivoSpedFiscal parametros, IArquivoFactory<ISpedFiscalFactory<ISpedFiscalArquivoDefault>> spedFiscal)
        {
            CriarRegistro0000(parametros, spedFiscal);
            CriarRegistro0001(parametros, spedFiscal);

            return this;
        }

        /// <summary>
        /// Takes the parameters as object and casts them back, so passing anything other than
        /// ParametrosArquivoSpedFiscal throws InvalidCastException.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)] 
        private static void CriarRegistro0000(object _, IArquivoFactory<ISpedFiscalFactory<ISpedFiscalArquivoDefault>> spedFiscal)
        {
            var parametros = ((ParametrosArquivoSpedFiscal)_);

            // Creates the 0000 register first; every following line writes into the instance
            // reached through Bloco0.Registro0000.
            spedFiscal.Arquivo.Versao.Bloco0.CriarRegistro0000();
            spedFiscal.Arquivo.Versao.Bloco0.Registro0000.COD_VER = parametros.VersaoSpedFiscal.RetornarDescricao();
            // COD_FIN is the enum's numeric value as text, so a purpose whose underlying value is
            // 0 is written as "0", not as its name.
            spedFiscal.Arquivo.Versao.Bloco0.Registro0000.COD_FIN = ((int)parametros.FinalidadeSpedFiscal).ToString();
            spedFiscal.Arquivo.Versao.Bloco0.Registro0000.DT_INI = parametros.DataInicial;
            spedFiscal.Arquivo.Versao.Bloco0.Registro0000.DT_FIN = parametros.DataFinal;
            var pessoa = parametros.Empresa;

            // Without a company the identity fields keep whatever CriarRegistro0000 put in them,
            // but the profile and activity fields below are still set.
            if (pessoa.IsNotNull())
            {
                spedFiscal.Arquivo.Versao.Bloco0.Registro0000.NOME = pessoa.Nome;
                // Null-conditional reads leave IE null when the wallet, the IE or its number is
                // missing, instead of throwing.
                spedFiscal.Arquivo.Versao.Bloco0.Registro0000.IE = pessoa.Carteira?.Ie?.Numero;

                pessoa.ToDo<Emitente>(juridica =>
                {
                    // The emitter is loaded before its wallet is read, because this branch reads
                    // InscricaoMunicipal and the main address's municipality from it.
                    EmitenteQueries.CarregarEmitente(juridica);
                    spedFiscal.Arquivo.Versao.Bloco0.Registro0000.IM = juridica.Carteira.InscricaoMunicipal.Numero;
                    spedFiscal.Arquivo.Versao.Bloco0.Registro0000.COD_MUN = juridica.Carteira.EnderecoPrincipal.Municipio.CodigoIbge;
                });

                // Writes the same IM and COD_MUN fields as the Emitente callback; when both
                // callbacks run, the values set here are the ones that stay.
                pessoa.ToDo<Juridica>(juridica =>
                {
                    spedFiscal.Arquivo.Versao.Bloco0.Registro0000.IM = juridica.Carteira.InscricaoMunicipal.Numero;
                    spedFiscal.Arquivo.Versao.Bloco0.Registro0000.COD_MUN = juridica.Carteira.EnderecoPrincipal.Municipio.CodigoIbge;
                });

                spedFiscal.Arquivo.Versao.Bloco0.Registro0000.CPF = pessoa.Cpf;
                // Carteira and EnderecoPrincipal are read without null checks here, unlike the IE
                // line above; UF is set only by the EnderecoNacional callback.
                pessoa.Carteira.EnderecoPrincipal.ToDo<EnderecoNacional>(endereco => { spedFiscal.Arquivo.Versao.Bloco0.Registro0000.UF = endereco.Uf.Codigo; });
            }

            spedFiscal.Arquivo.Versao.Bloco0.Registro0000.IND_PERFIL = parametros.PerfilSpedFiscal.RetornarDescricao();
            spedFiscal.Arquivo.Versao.Bloco0.Registro0000.IND_ATIV = parametros.AtividadePreponderanteSpedFiscal;
        }

        /// <summary>
        /// The children of 0001 are created in a fixed order: 0002, 0005, 0015, 0100 and then 0990.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void CriarRegistro0001(object _, IArquivoFactory<ISpedFiscalFactory<ISpedFiscalArquivoDefault>> spedFiscal)
        {
            spedFiscal.Arquivo.Versao.Bloco0.Registro0000.CriarRegistro0001();
            CriarRegistro0002(_, spedFiscal);
            CriarRegistro0005(_, spedFiscal);
            // The only child call that gets no parameters; it reads the movements stored by Init.
            CriarRegistro0015(spedFiscal);
            CriarRegistro0100(_, spedFiscal);
            CriarRegistro0990(_, spedFiscal);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void CriarRegistro0002(object _, IArquivoFactory<ISpedFiscalFactory<ISpedFiscalArquivoDefault>> spedFiscal)
        {
            // Register 0002 is produced only when the preponderant activity is industry or
            // equivalent; for any other activity the method returns before creating anything.
            if (((ParametrosArquivoSpedFiscal)_).AtividadePreponderanteSpedFiscal !=
                AtividadePreponderanteSpedFiscal.IndustriaOuEquiparadoAIndustria)
            {
                return;
            }

            // A null from CriarRegistro0002 also ends the method, so CLAS_ESTAB_IND is written
            // only when the register was actually created.
            if (spedFiscal.Arquivo.Versao.Bloco0.Registro0000.Registro0001.CriarRegistro0002().IsNull())
            {
                return;
            }

            spedFiscal.Arquivo.Versao.Bloco0.Registro0000.Registro0001.Registro0002.CLAS_ESTAB_IND = ((ParametrosArquivoSpedFiscal)_).ClassificacaoContribuintesIPISpedFiscal;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void CriarRegistro0005(object _, IArquivoFactory<ISpedFiscalFactory<ISpedFiscalArquivoDefault>> spedFiscal)
        {
            // The register is created before the company check, but it is assigned to Registro0005
            // only at the end, after every field has been filled.
            var registroCorrente = spedFiscal.Arquivo.Versao.Bloco0.Registro0000.Registro0001.CriarRegistro0005();

            // Atualiza Registro0005 com a Empresa
            var juridica = ((ParametrosArquivoSpedFiscal)_).Empresa as Juridica;

            // A company that is not a Juridica makes the method return before the assignment on
            // the last line, so this method sets no Registro0005 for it.
            if (juridica.IsNull()) return;
            registroCorrente.FANTASIA = juridica.NomeFantasia;
            // Phone, fax and e-mail read as null when missing, but Carteira itself is read without
            // a check.
            registroCorrente.FONE = juridica.Carteira.TelefonePrincipal?.Numero;
            registroCorrente.FAX = juridica.Carteira.TelefoneFax?.Numero;
            registroCorrente.EMAIL = juridica.Carteira.EmailPrincipal?.Endereco;
            juridica.Carteira.EnderecoPrincipal.ToDo<EnderecoNacional>(
                enderecoPrincipal =>
                {
                    registroCorrente.COMPL = enderecoPrincipal.Complemento;
                    registroCorrente.BAIRRO = enderecoPrincipal.Bairro;
                });

            // The fields are filled first and the register is attached to 0001 only here.
            spedFiscal.Arquivo.Versao.Bloco0.Registro0000.Registro0001.Registro0005 = registroCorrente;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void CriarRegistro0015(IArquivoFactory<ISpedFiscalFactory<ISpedFiscalArquivoDefault>> spedFiscal)
        {
            // Grupo de campos 0015 – IE das unidades da federação com substituição tributária (se
            // for o caso) e de participantes do ressarcimento.

            var movimentacoes = _movimentacoes.OfType<NotaFiscalEletronica>()
                .Where(movimentacao => movimentacao.Pessoa.Ie.IsNullOrEmpty() == false)
                .GroupBy(movimentacao => new Tuple<string, string>(movimentacao.Pessoa.Endereco.Uf.Codigo, movimentacao.Pessoa.Ie),
                    (chave, notas) => new { UF = chave.Item1, IE = chave.Item2 });

            // One 0015 is created per distinct (UF code, IE) pair found on electronic invoices.
            // Tuple keys compare by value, so invoices to (SP, 123), (SP, 123) and (RJ, 456) give
            // two registers. Invoices whose person has a null or empty IE, and movements that are
            // not NotaFiscalEletronica, add none.
            foreach (var movimentacao in movimentacoes)
            {
                var registro = spedFiscal.Arquivo.Versao.Bloco0.Registro0000.Registro0001.CriarRegistro0015();
                registro.UF_ST = movimentacao.UF;
                registro.IE_ST = movimentacao.IE;
                spedFiscal.Arquivo.Versao.Bloco0.Registro0000.Registro0001.AdicionarRegistro0015(registro);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void CriarRegistro0100(object _, IArquivoFactory<ISpedFiscalFactory<ISpedFiscalArquivoDefault>> spedFiscal)
        {
            // As in 0005, the register is created up front but attached to 0001 only after the
            // accountant fields are filled.
            var registroCorrente = spedFiscal.Arquivo.Versao.Bloco0.Registro0000.Registro0001.CriarRegistro0100();
            var contabilista = ((ParametrosArquivoSpedFiscal)_).Contabilista;

            // With no accountant the method returns before the attach at the end, so this method
            // sets no Registro0100.
            if (contabilista == null) return;
            registroCorrente.NOME = contabilista.Nome;
            registroCorrente.FONE = contabilista.Carteira.TelefonePrincipal?.Numero;
            registroCorrente.FAX = contabilista.Carteira.TelefoneFax?.Numero;
            registroCorrente.EMAIL = contabilista.Carteira.EmailPrincipal?.Endereco;
            registroCorrente.CPF = contabilista.Cpf;

            // CNPJ is written from the Fisica wallet here and again from the Juridica wallet
            // below; when both callbacks run, the Juridica value stays.
            contabilista.ToDo<Fisica>(fisica =>
            {
                registroCorrente.CNPJ = fisica.Carteira.Cnpj;
            });

            contabilista.Carteira.EnderecoPrincipal.ToDo<EnderecoNacional>(endereco =>
            {
                registroCorrente.COMPL = endereco.Complemento;
                registroCorrente.BAIRRO = endereco.Bairro;
            });

            contabilista.ToDo<Juridica>(juridica =>
            {
                registroCorrente.CNPJ = juridica.Carteira.Cnpj;
            });

            spedFiscal.Arquivo.Versao.Bloco0.Registro0000.Registro0001.Registro0100 = registroCorrente;
        }

        /// <summary>
        /// Cancelled movements add no participant. Otherwise the movement's single person is sent
        /// to the overload below with the emission date, which stamps any change records.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void CriarRegistro0150(Movimentacao movimentacao, IArquivoFactory<ISpedFiscalFactory<ISpedFiscalArquivoDefault>> spedFiscal)
        {
            if (movimentacao.Situacao.Is<Infrastructure.Crosscutting.Model.SituacoesMovimentacao.Cancelado>()) return;

            // The list holds exactly one element, so the loop below runs once per call.
            var participantes = new List<PessoaHistorico> { movimentacao.Pessoa };

            foreach (var pessoaHistorico in participantes)
            {
                CriarRegistro0150(pessoaHistorico, spedFiscal, movimentacao.DataHoraEmissao);
            }
        }
        
        /// <summary>
        /// Builds a fresh 0150 for the participant and replaces any 0150 already stored for the
        /// same participant, so 0001 keeps one per participant. When an earlier one exists, each
        /// field that differs gets a 0175 change record. Without a date argument, DT_ALT is
        /// DateTime.MinValue.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void CriarRegistro0150(PessoaHistorico pessoaParticipante, IArquivoFactory<ISpedFiscalFactory<ISpedFiscalArquivoDefault>> spedFiscal, DateTime dataEmissaoDocumento = default)
        {
            // Pesquisa se  já existe um objeto 150 do sistema
#pragma warning disable 618
            var registroAntigo = spedFiscal.Arquivo.Versao.Bloco0.Registro0000.Registro0001.ObterRegistro0150(pessoaParticipante.PessoaReferencia.ToString());
#pragma warning restore 618

            var registroNovo = spedFiscal.Arquivo.Versao.Bloco0.Registro0000.Registro0001.CriarRegistro0150();
            
#pragma warning disable 618
            // COD_PART is built the same way as the lookup key above, so a later call for the same
            // person finds this register and replaces it.
            registroNovo.COD_PART = pessoaParticipante.PessoaReferencia.ToStringOrEmpty();
#pragma warning restore 618

            registroNovo.NOME = pessoaParticipante.Nome;

            // With no address in the history snapshot, the current person is loaded from the
            // repository and its address is used; a person that has no main address there either
            // stops the whole generation with an exception.
            if (pessoaParticipante.EnderecoPrincipal.IsNull())
            {
                var pessoa = _pessoaRepositoryRead.GetById(pessoaParticipante.PessoaReferencia);

                if (pessoa.Carteira?.EnderecoPrincipal == null)
                    throw new Exception($"Endereço da pessoa {pessoa.Nome} deve ser preenchido.");

                // The country code comes from the national address's municipality, UF and country;
                // if that is absent it comes from the foreign address's country; and if neither
                // exists it falls back to 0.
                registroNovo.COD_PAIS = pessoa.Carteira.EnderecoPrincipal.To<EnderecoNacional>()?.Municipio?.Uf.Pais.CodigoBacen ?? 
                                        pessoa.Carteira.EnderecoPrincipal.To<EnderecoExterior>()?.Pais?.CodigoBacen ?? 0;

                registroNovo.COD_MUN = pessoa.Carteira.EnderecoPrincipal.To<EnderecoNacional>()?.Municipio?.CodigoIbge;
                registroNovo.END = pessoa.Carteira.EnderecoPrincipal?.Logradouro;
                registroNovo.NUM = pessoa.Carteira.EnderecoPrincipal?.Numero;
                registroNovo.COMPL = pessoa.Carteira.EnderecoPrincipal?.Complemento;
                registroNovo.BAIRRO = pessoa.Carteira.EnderecoPrincipal?.Bairro;
            }
            else
            {
                // Uses the same fallback as the repository branch, but reads both Municipio and
                // Pais straight from the snapshot's address.
                registroNovo.COD_PAIS = pessoaParticipante.EnderecoPrincipal?.Municipio?.Uf.Pais.CodigoBacen ?? pessoaParticipante.EnderecoPrincipal?.Pais?.CodigoBacen ?? 0;
                registroNovo.COD_MUN = pessoaParticipante.EnderecoPrincipal?.Municipio?.CodigoIbge;
                registroNovo.END = pessoaParticipante.EnderecoPrincipal?.Logradouro;
                registroNovo.NUM = pessoaParticipante.EnderecoPrincipal?.Numero;
                registroNovo.COMPL = pessoaParticipante.EnderecoPrincipal?.Complemento;
                registroNovo.BAIRRO = pessoaParticipante.EnderecoPrincipal?.Bairro;
            }
            
            pessoaParticipante.ToDo<FisicaHistorico>(fisica => { registroNovo.CPF = fisica.CPF; });
            pessoaParticipante.ToDo<JuridicaHistorico>(juridica => { registroNovo.CNPJ = juridica.Cnpj; });
            // The comparison ignores case because Ie is uppercased first, so "Isento" becomes an
            // empty IE. A null Ie also passes the check and stays null.
            registroNovo.IE = pessoaParticipante.Ie?.ToUpper() != "ISENTO" ? pessoaParticipante.Ie : string.Empty;

            // The earlier register's fields are copied into a new 0150, and
            // ObterPropriedadesAlteradas compares the new register against that copy.
            if (registroAntigo.IsNotNull())
            {
                // Copia todos os dados do objeto atual para o novo;
                var registroCopia = spedFiscal.Arquivo.Versao.Bloco0.Registro0000.Registro0001.CriarRegistro0150();
                registroCopia.COD_PART = registroAntigo.COD_PART;
                registroCopia.NOME = registroAntigo.NOME;
                registroCopia.COD_MUN = registroAntigo.COD_MUN;
                registroCopia.COD_PAIS = registroAntigo.COD_PAIS;
                registroCopia.END = registroAntigo.END;
                registroCopia.NUM = registroAntigo.NUM;
                registroCopia.COMPL = registroAntigo.COMPL;
                registroCopia.BAIRRO = registroAntigo.BAIRRO;
                registroCopia.CPF = registroAntigo.CPF;
                registroCopia.CNPJ = registroAntigo.CNPJ;
                registroCopia.IE = registroAntigo.IE;
                registroCopia.SUFRAMA = registroAntigo.SUFRAMA;

                foreach (var propriedade in ObterPropriedadesAlteradas(registroNovo, registroCopia))
                {
                    var registro0175 = registroNovo.CriarRegistro0175();
                    // DT_ALT is the emission date of the document that produced this call, and
                    // CONT_ANT holds the previous value of the field.
                    registro0175.DT_ALT = dataEmissaoDocumento;
                    registro0175.NR_CAMPO = propriedade.NumeroDoCampo;
                    registro0175.CONT_ANT = propriedade.DadoAnterior;
                    AtribuirCodigoRegistrador(registroNovo, registro0175);
                    registroAntigo.Registro0175.ForEach(registro => registroNovo.AdicionarRegistro0175(registro));
                }

                // The old register is removed and the new one is added below, so the participant
                // ends up with a single 0150 that now carries the change records.
                spedFiscal.Arquivo.Versao.Bloco0.Registro0000.Registro0001.RemoverRegistro0150(registroAntigo);
            }

            // Runs whether or not an earlier register existed, so a participant seen for the first
            // time is simply added.
            spedFiscal.Arquivo.Versao.Bloco0.Registro0000.Registro0001.AdicionarRegistro0150(registroNovo);
        }
    }
}
