/*
 * Fills the default block of a rural producer digital cash-book file, record by record, on a file
 * object that the caller supplies. Init captures the rural properties, accounts and account
 * movements. CriarBlocoDefault then writes them in a fixed order: header record 0000, its children
 * 0010 and 0030, one 0040 per property with one 0045 per third party, one 0050 per account, one
 * Q100 per movement, one Q200 per competence month, and finally 9999. Record 0000 must exist
 * before its children, because every child is created and added through Registro0000.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.PropriedadesRurais;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.Contas;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.MovimentosConta;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.LivroCaixaDigitalProdutorRural.Classes;
using MelriRa.Infrastructure.Crosscutting.NetFramework.File;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.Paises;

namespace MelriRa.Domain.Main.Services.AuxiliaresSer.ArquivoLivroCaixaDigitalProdutorRural
{
    public class ArquivoLivroCaixaDigitalProdutorRuralBlocoDefault
    {
        #region Construtores

        /// <summary>
        /// Inputs shared by the record builders. They are set only by the private constructor, so
        /// only instances from Init carry data. The properties and accounts are also used as lookup
        /// tables when Q100 lines are built.
        /// </summary>
        private readonly IEnumerable<PropriedadeRural> _propriedadesRurais;
        private readonly IEnumerable<Conta> _contas;
        private readonly IEnumerable<MovimentoConta> _movimentosConta;

        /// <summary>
        /// Leaves all three collections null. The 0040, 0050, Q100 and Q200 steps iterate these
        /// collections, so this instance has no data for them.
        /// </summary>
        public ArquivoLivroCaixaDigitalProdutorRuralBlocoDefault()
        {
        }

        private ArquivoLivroCaixaDigitalProdutorRuralBlocoDefault(IEnumerable<PropriedadeRural> propriedadesRurais,
            IEnumerable<Conta> contas,
            IEnumerable<MovimentoConta> movimentosConta)
        {
            _propriedadesRurais = propriedadesRurais;
            _contas = contas;
            _movimentosConta = movimentosConta;
        }

        #endregion

        #region Init

        /// <summary>
        /// Stores the sequences as given, without copying them to a list. A deferred sequence is
        /// enumerated again by each step that reads it: Q100, Q200, and each Q100 lookup.
        /// </summary>
        public static ArquivoLivroCaixaDigitalProdutorRuralBlocoDefault Init(
            IEnumerable<PropriedadeRural> propriedadesRurais, IEnumerable<Conta> contas,
            IEnumerable<MovimentoConta> movimentosConta)
        {
            return new ArquivoLivroCaixaDigitalProdutorRuralBlocoDefault(propriedadesRurais, contas, movimentosConta);
        }

        #endregion

        #region Métodos Públicos

        /// <summary>
        /// The call order is required. Step 0000 creates the header, and steps 0010 through Q200
        /// reach into Registro0000 to create and attach their records. Record 9999 is created last
        /// on the block itself. The method returns the same instance, so a call on Init's result
        /// can be chained.
        /// </summary>
        public virtual ArquivoLivroCaixaDigitalProdutorRuralBlocoDefault CriarBlocoDefault(
            ParametrosArquivoLivroCaixaDigitalProdutorRural parametros,
            ArquivoFactory<LivroCaixaDigitalProdutorRuralFactory<LivroCaixaDigitalProdutorRuralArquivoDefault>>
                livroCaixaDigitalProdutorRural)
        {
            CriarRegistroBlocoDefault0000(parametros, livroCaixaDigitalProdutorRural);
            CriarRegistroBlocoDefault0000_0010(parametros, livroCaixaDigitalProdutorRural);
            CriarRegistroBlocoDefault0000_0030(parametros, livroCaixaDigitalProdutorRural);
            CriarRegistro0040(livroCaixaDigitalProdutorRural);
            CriarRegistroBlocoDefault0000_0050(livroCaixaDigitalProdutorRural);
            CriarRegistro0000Q100(livroCaixaDigitalProdutorRural);
            CriarRegistroBlocoDefault0000_Q200(livroCaixaDigitalProdutorRural);
            CriarRegistro9999(parametros, livroCaixaDigitalProdutorRural);

            return this;
        }

        #endregion

        #region CriaçãoRegistroBlocoDefault0000_0000

        /// <summary>
        /// Creates record 0000 on the block first. All later writes in this method go to
        /// Registro0000, so it must exist before any field is set.
        /// </summary>
        private void
            CriarRegistroBlocoDefault0000(ParametrosArquivoLivroCaixaDigitalProdutorRural parametros,
                ArquivoFactory<LivroCaixaDigitalProdutorRuralFactory<LivroCaixaDigitalProdutorRuralArquivoDefault>>
                    livroCaixaDigitalProdutorRural)
        {
            livroCaixaDigitalProdutorRural.Arquivo.Versao.BlocoDefault.CriarRegistro0000();

            // The CPF field takes the company's CpfCnpj as is, with no formatting or check on
            // whether it is a CPF or a CNPJ.
            livroCaixaDigitalProdutorRural.Arquivo.Versao.BlocoDefault.Registro0000.CPF = parametros.Empresa.CpfCnpj;
            livroCaixaDigitalProdutorRural.Arquivo.Versao.BlocoDefault.Registro0000.NOME = parametros.Empresa.Nome;
            livroCaixaDigitalProdutorRural.Arquivo.Versao.BlocoDefault.Registro0000.IND_SIT_INI_PER =
                parametros.IndicadorSituacaoInicioPeriodo;
            livroCaixaDigitalProdutorRural.Arquivo.Versao.BlocoDefault.Registro0000.SIT_ESPECIAL =
                parametros.IndicadorSituacaoEspecialOutrosEventos;
            livroCaixaDigitalProdutorRural.Arquivo.Versao.BlocoDefault.Registro0000.DT_SIT_ESP =
                parametros.DataSituacaoEspecialOutrosEventos;
            livroCaixaDigitalProdutorRural.Arquivo.Versao.BlocoDefault.Registro0000.DT_INI = parametros.DataInicial;
            livroCaixaDigitalProdutorRural.Arquivo.Versao.BlocoDefault.Registro0000.DT_FIN = parametros.DataFinal;
        }

        #endregion

        #region Criação BlocoDefault0000_0010

        /// <summary>
        /// Creates record 0010 under 0000 and copies only the calculation form from the parameters.
        /// </summary>
        private void
            CriarRegistroBlocoDefault0000_0010(ParametrosArquivoLivroCaixaDigitalProdutorRural parametros,
                ArquivoFactory<LivroCaixaDigitalProdutorRuralFactory<LivroCaixaDigitalProdutorRuralArquivoDefault>>
                    livroCaixaDigitalProdutorRural)
        {
            livroCaixaDigitalProdutorRural.Arquivo.Versao.BlocoDefault.Registro0000.CriarRegistro0010();
            livroCaixaDigitalProdutorRural.Arquivo.Versao.BlocoDefault.Registro0000.Registro0010.FORMA_APUR =
                parametros.FormaApuracao;
        }

        #endregion

        #region Criação BlocoDefault0000_0030

        /// <summary>
        /// Copies the company's main address, phone and e-mail into record 0030. EnderecoPrincipal,
        /// TelefonePrincipal and EmailPrincipal are read without null checks, so each must be
        /// present.
        /// </summary>
        private void
            CriarRegistroBlocoDefault0000_0030(ParametrosArquivoLivroCaixaDigitalProdutorRural parametros,
                ArquivoFactory<LivroCaixaDigitalProdutorRuralFactory<LivroCaixaDigitalProdutorRuralArquivoDefault>>
                    livroCaixaDigitalProdutorRural)
        {
            livroCaixaDigitalProdutorRural.Arquivo.Versao.BlocoDefault.Registro0000.CriarRegistro0030();
            livroCaixaDigitalProdutorRural.Arquivo.Versao.BlocoDefault.Registro0000.Registro0030.ENDERECO =
                parametros.Empresa.Carteira.EnderecoPrincipal.Logradouro;
            livroCaixaDigitalProdutorRural.Arquivo.Versao.BlocoDefault.Registro0000.Registro0030.NUM =
                parametros.Empresa.Carteira.EnderecoPrincipal.Numero;
            livroCaixaDigitalProdutorRural.Arquivo.Versao.BlocoDefault.Registro0000.Registro0030.COMPL =
                parametros.Empresa.Carteira.EnderecoPrincipal.Complemento;
            livroCaixaDigitalProdutorRural.Arquivo.Versao.BlocoDefault.Registro0000.Registro0030.BAIRRO =
                parametros.Empresa.Carteira.EnderecoPrincipal.Bairro;
            // UF, COD_MUN and CEP are read only when the main address converts to
            // EnderecoNacional. Otherwise UF and CEP become null and COD_MUN becomes 0.
            livroCaixaDigitalProdutorRural.Arquivo.Versao.BlocoDefault.Registro0000.Registro0030.UF =
                parametros.Empresa.Carteira.EnderecoPrincipal.To<MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Enderecos.EnderecoNacional>
                ()?.Municipio.Uf.Sigla;
            livroCaixaDigitalProdutorRural.Arquivo.Versao.BlocoDefault.Registro0000.Registro0030.COD_MUN =
                parametros.Empresa.Carteira.EnderecoPrincipal.To<MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Enderecos.EnderecoNacional>
                ()?.Municipio.CodigoIbge ?? 0;
            livroCaixaDigitalProdutorRural.Arquivo.Versao.BlocoDefault.Registro0000.Registro0030.CEP =
                parametros.Empresa.Carteira.EnderecoPrincipal.To<MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Enderecos.EnderecoNacional>
                    ()
                    ?.Cep;
            livroCaixaDigitalProdutorRural.Arquivo.Versao.BlocoDefault.Registro0000.Registro0030.NUM_TEL =
                parametros
                    .Empresa
                    .Carteira
                    .TelefonePrincipal
                    .Numero;
            livroCaixaDigitalProdutorRural.Arquivo.Versao.BlocoDefault.Registro0000.Registro0030.EMAIL =
                parametros.Empresa.Carteira.EmailPrincipal.Endereco;
        }

        #endregion

        #region Criação Registro0040

        /// <summary>
        /// Builds one 0040 record per rural property, in the order of the sequence. An empty
        /// sequence adds none.
        /// </summary>
        private void CriarRegistro0040(
            ArquivoFactory<LivroCaixaDigitalProdutorRuralFactory<LivroCaixaDigitalProdutorRuralArquivoDefault>>
                livroCaixaDigitalProdutorRural)
        {
            foreach (PropriedadeRural propriedadeRural in _propriedadesRurais)
            {
                MelriRa.Infrastructure.Crosscutting.LivroCaixaDigitalProdutorRural.Interfaces.IRegistro0040
                    registro0040 =
                        livroCaixaDigitalProdutorRural.Arquivo.Versao.BlocoDefault.Registro0000.CriarRegistro0040();

                registro0040.COD_IMOVEL = propriedadeRural.Codigo;
                // The country code comes through the national-address chain municipality, state,
                // country. It is null when the address does not convert to EnderecoNacional.
                // Endereco itself must be non-null, because Logradouro and the other fields below
                // read it directly.
                registro0040.PAIS = propriedadeRural.Endereco
                    .To<MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Enderecos.EnderecoNacional>()?
                    .Municipio
                    .Uf
                    .Pais
                    .Sigla;
                registro0040.CAD_ITR = propriedadeRural.Cafir;
                registro0040.CAEPF = propriedadeRural.Caepf;
                registro0040.INSCR_ESTADUAL = propriedadeRural.InscricaoEstadual;
                registro0040.NOME_IMOVEL = propriedadeRural.Nome;
                registro0040.ENDERECO = propriedadeRural.Endereco.Logradouro;
                registro0040.NUM = propriedadeRural.Endereco.Numero;
                registro0040.COMPL = propriedadeRural.Endereco.Complemento;
                registro0040.BAIRRO = propriedadeRural.Endereco.Bairro;
                registro0040.UF = propriedadeRural.Endereco
                    .To<MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Enderecos.EnderecoNacional>()?
                    .Municipio
                    .Uf
                    .Sigla;
                // A property whose address is not national gets COD_MUN 0, the same default as
                // record 0030.
                registro0040.COD_MUN = propriedadeRural.Endereco
                    .To<MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Enderecos.EnderecoNacional>()?
                    .Municipio
                    .CodigoIbge ?? 0;
                registro0040.CEP = propriedadeRural.Endereco
                    .To<MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Enderecos.EnderecoNacional>
                        ()
                    ?.Cep;
                registro0040.TIPO_EXPLORACAO = propriedadeRural.TipoExploracao;
                registro0040.PARTICIPACAO = propriedadeRural.Participacao;

                // Each third party becomes a 0045 child of this 0040 record. The property code is
                // repeated on it, and its participation is copied as stored.
                foreach (Terceiro terceiro in propriedadeRural.Terceiros)
                {
                    var registro0045 = registro0040.CriarRegistro0045();

                    registro0045.COD_IMOVEL = propriedadeRural.Codigo;
                    registro0045.TIPO_CONTRAPARTE = terceiro.TipoContraparte;
                    registro0045.ID_CONTRAPARTE = terceiro.Documento;
                    registro0045.NOME_CONTRAPARTE = terceiro.Nome;
                    registro0045.PERC_CONTRAPARTE = terceiro.Participacao;

                    registro0040.AdicionarRegistro0045(registro0045);
                }

                // The 0040 record is attached to 0000 only after all its 0045 children are added
                // to it.
                livroCaixaDigitalProdutorRural.Arquivo.Versao.BlocoDefault.Registro0000.AdicionarRegistro0040(
                    registro0040);
            }
        }

        #endregion

        #region Criação 0000_0050

        /// <summary>
        /// Builds one 0050 record per account. Accounts that are Agencia are read as Agencia, and
        /// every other account is read through To&lt;AgenciaBoleto&gt;().
        /// </summary>
        private void CriarRegistroBlocoDefault0000_0050(
            ArquivoFactory<LivroCaixaDigitalProdutorRuralFactory<LivroCaixaDigitalProdutorRuralArquivoDefault>>
                livroCaixaDigitalProdutorRural)
        {
            foreach (var conta in _contas)
            {
                MelriRa.Infrastructure.Crosscutting.LivroCaixaDigitalProdutorRural.Interfaces.IRegistro0050
                    registro0050 =
                        livroCaixaDigitalProdutorRural.Arquivo.Versao.BlocoDefault.Registro0000.CriarRegistro0050();

                if (conta.Is<Agencia>())
                {
                    registro0050.COD_CONTA = conta.CodigoContabil;
                    // Builds a new country repository for each account. It searches Dados for the
                    // first country whose CodigoBacen equals the country code of the bank address,
                    // and takes its Sigla. The result is null when no country matches.
                    registro0050.PAIS_CTA = new PaisValueObjectRepository().Dados
                        .FirstOrDefault(pais => pais.CodigoBacen
                                                .Equals(conta
                                                    .To<Agencia>()
                                                    ?.EnderecoBanco
                                                    ?.To<MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Enderecos.EnderecoNacional>()
                                                    ?.Municipio
                                                    ?.Uf
                                                    ?.Pais
                                                    ?.CodigoBacen))
                        ?.Sigla;
                    registro0050.BANCO = conta.To<Agencia>()?.Banco?.Codigo.ToStringOrEmpty();
                    registro0050.NOME_BANCO = conta.To<Agencia>()?.Banco?.Descricao;
                    // string.Format treats null arguments as empty text. The branch number and
                    // check digit are joined with no separator: "1234" and "5" give "12345". If
                    // both are null, the result is an empty string.
                    registro0050.AGENCIA = string.Format("{0}{1}",
                        conta.To<Agencia>()?.NumeroAgencia,
                        conta.To<Agencia>()?.DigitoAgencia);
                    registro0050.NUM_CONTA = string.Format("{0}{1}",
                        conta
                            .To<Agencia>()
                            ?.NumeroConta,
                        conta
                            .To<Agencia>()
                            ?.DigitoConta);
                }
                else
                {
                    // Same field mapping as the Agencia branch, but every value passes through
                    // To<AgenciaBoleto>() with null-conditional access. The fields come out null
                    // or empty when that conversion yields null.
                    registro0050.COD_CONTA = conta.CodigoContabil;
                    registro0050.PAIS_CTA = new PaisValueObjectRepository().Dados
                        .FirstOrDefault(pais => pais.CodigoBacen
                                                .Equals(conta
                                                    .To<AgenciaBoleto>()
                                                    ?.EnderecoBanco
                                                    ?.To<MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Enderecos.EnderecoNacional>()
                                                    ?.Municipio
                                                    ?.Uf
                                                    ?.Pais
                                                    ?.CodigoBacen))
                        ?.Sigla;
                    registro0050.BANCO = conta.To<AgenciaBoleto>()?.Banco?.Codigo.ToStringOrEmpty();
                    registro0050.NOME_BANCO = conta.To<AgenciaBoleto>()?.Banco?.Descricao;
                    registro0050.AGENCIA = string.Format("{0}{1}",
                        conta.To<AgenciaBoleto>()?.NumeroAgencia,
                        conta.To<AgenciaBoleto>()?.DigitoAgencia);
                    registro0050.NUM_CONTA = string.Format("{0}{1}",
                        conta
                            .To<AgenciaBoleto>()
                            ?.NumeroConta,
                        conta
                            .To<AgenciaBoleto>()
                            ?.DigitoConta);
                }

                livroCaixaDigitalProdutorRural.Arquivo.Versao.BlocoDefault.Registro0000.AdicionarRegistro0050(
                    registro0050);
            }
        }

        #endregion

        #region Criação RegistroBlocoDefault0000_Q100

        /// <summary>
        /// Writes one Q100 line per movement, in the order of the sequence, and carries a running
        /// balance across all lines.
        /// </summary>
        private void
            CriarRegistro0000Q100(
                ArquivoFactory<LivroCaixaDigitalProdutorRuralFactory<LivroCaixaDigitalProdutorRuralArquivoDefault>>
                    livroCaixaDigitalProdutorRural)
        {
            decimal saldoFinal = default(decimal);

            foreach (MovimentoConta movimentoConta in _movimentosConta)
            {
                var registroQ100 =
                    livroCaixaDigitalProdutorRural.Arquivo.Versao.BlocoDefault.Registro0000.CriarRegistroQ100();

                registroQ100.DATA = movimentoConta.DataHoraCompetencia;
                // Looks up the property by Id among the captured properties. If none matches,
                // FirstOrDefault returns null and reading Codigo throws. So each movement's
                // property must be in the list passed to Init.
                registroQ100.COD_IMOVEL = _propriedadesRurais.FirstOrDefault(x =>
                    x.Id.Equals(movimentoConta.PropriedadeRural.Id)).Codigo;
                // The account is looked up by Id against ContaReferencia. When none matches, the
                // literal "999" is written instead of an accounting code.
                registroQ100.COD_CONTA = _contas.FirstOrDefault(x =>
                        x.Id.Equals(movimentoConta.ContaReferencia))
                    ?.CodigoContabil ?? "999";
                registroQ100.NUM_DOC = movimentoConta.Documento;
                registroQ100.TIPO_DOC = movimentoConta.TipoDocumento;
                registroQ100.HIST = movimentoConta.Historico;
                // The participant id is filled only for movements that convert to
                // IMovimentoContaPessoaEspecie and have a person. Otherwise it is an empty string.
                registroQ100.ID_PARTIC = movimentoConta.To<IMovimentoContaPessoaEspecie>()?.Pessoa?.CpfCnpj ??
                                         string.Empty;
                registroQ100.TIPO_LANC = movimentoConta.TipoLancamento;
                // The Credito and Debito type checks decide which column gets the value. A
                // movement that is neither gets zero in both columns, but its value still enters
                // the balance.
                registroQ100.VL_ENTRADA = movimentoConta.CreditoDebito.Is<MelriRa.Domain.Main.Aggregates.FinanceirosAgg.CreditosDebitos.Credito>()
                    ? movimentoConta.CreditoDebito.Valor
                    : decimal.Zero;
                registroQ100.VL_SAIDA = movimentoConta.CreditoDebito.Is<MelriRa.Domain.Main.Aggregates.FinanceirosAgg.CreditosDebitos.Debito>()
                    ? movimentoConta.CreditoDebito.Valor
                    : decimal.Zero;

                // Valor is added for credits and debits alike, so the balance falls only when
                // Valor is negative. For example, values 100 and 30 give SLD_FIN 100, then 130.
                saldoFinal += movimentoConta.CreditoDebito.Valor;

                registroQ100.SLD_FIN = saldoFinal;
                // The nature flag is "P" only for a strictly positive balance. A zero or negative
                // balance gets "N".
                registroQ100.NAT_SLD_FIN = saldoFinal > 0 ? "P" : "N";

                livroCaixaDigitalProdutorRural.Arquivo.Versao.BlocoDefault.Registro0000.AdicionarRegistroQ100(
                    registroQ100);
            }
        }

        #endregion

        #region Criação RegistroBlocoDefault0000_Q200

        /// <summary>
        /// Writes one Q200 line per competence month and year, with a balance that accumulates
        /// across months.
        /// </summary>
        private void
            CriarRegistroBlocoDefault0000_Q200(
                ArquivoFactory<LivroCaixaDigitalProdutorRuralFactory<LivroCaixaDigitalProdutorRuralArquivoDefault>>
                    livroCaixaDigitalProdutorRural)
        {
            // GroupBy keeps groups in the order each month first appears in the movements. The
            // running balance therefore follows input order, not calendar order.
            var movimentosContaPorMes = _movimentosConta.GroupBy(movimento => new
            {
                movimento.DataHoraCompetencia.Month,
                movimento.DataHoraCompetencia.Year
            });

            decimal saldoFinal = default(decimal);

            foreach (var item in movimentosContaPorMes)
            {
                // The month's total is added before the record is filled, so SLD_FIN already
                // includes this month. For example, months totalling 50 and -20 give 50, then 30.
                saldoFinal += item.Sum(x => x.CreditoDebito.Valor);

                var registroQ200 =
                    livroCaixaDigitalProdutorRural.Arquivo.Versao.BlocoDefault.Registro0000.CriarRegistroQ200();

                // MES is the month text from ToStringLeftZero(2), followed directly by the year
                // with no separator.
                registroQ200.MES = string.Format("{0}{1}", item.Key.Month.ToStringLeftZero(2), item.Key.Year);
                // Unlike Q100, credits and debits are picked here by whether To<Credito>() or
                // To<Debito>() returns null. Each Sum enumerates the group again.
                registroQ200.VL_ENTRADA = item.Sum(x => x.CreditoDebito.To<MelriRa.Domain.Main.Aggregates.FinanceirosAgg.CreditosDebitos.Credito>() == null
                    ? decimal.Zero
                    : x.CreditoDebito.Valor);
                registroQ200.VL_SAIDA = item.Sum(x => x.CreditoDebito.To<MelriRa.Domain.Main.Aggregates.FinanceirosAgg.CreditosDebitos.Debito>() == null
                    ? decimal.Zero
                    : x.CreditoDebito.Valor);
                registroQ200.SLD_FIN = saldoFinal;
                // Same rule as Q100: "P" only for a balance above zero, otherwise "N".
                registroQ200.NAT_SLD_FIN = saldoFinal > 0 ? "P" : "N";

                livroCaixaDigitalProdutorRural.Arquivo.Versao.BlocoDefault.Registro0000.AdicionarRegistroQ200(
                    registroQ200);
            }
        }

        #endregion

        #region Criação Registro BlocoDefault9999

        /// <summary>
        /// Static and independent of the captured collections. It uses only the accountant in the
        /// parameters, and it runs last so record 9999 closes the block.
        /// </summary>
        public static void CriarRegistro9999(ParametrosArquivoLivroCaixaDigitalProdutorRural parametros,
            ArquivoFactory<LivroCaixaDigitalProdutorRuralFactory<LivroCaixaDigitalProdutorRuralArquivoDefault>>
                livroCaixaDigitalProdutorRural)
        {
            livroCaixaDigitalProdutorRural.Arquivo.Versao.BlocoDefault.CriarRegistro9999();

            livroCaixaDigitalProdutorRural.Arquivo.Versao.BlocoDefault.Registro9999.IDENT_NOM =
                parametros.Contabilista.Nome;

            livroCaixaDigitalProdutorRural.Arquivo.Versao.BlocoDefault.Registro9999.IDENT_CPF_CNPJ =
                parametros.Contabilista.CpfCnpj;

            parametros.Contabilista
                .ToDo<MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Fisicas.Fisica>(
                    x => livroCaixaDigitalProdutorRural.Arquivo.Versao.BlocoDefault.Registro9999.IND_CRC =
                        x.Contabilista
                            .Crc
                            .Numero);

            // The accountant's main e-mail is read without a null check, so it must exist. The
            // phone below uses null-conditional access, so a missing phone leaves FONE null.
            livroCaixaDigitalProdutorRural.Arquivo.Versao.BlocoDefault.Registro9999.EMAIL =
                parametros.Contabilista.Carteira.EmailPrincipal.Endereco;

            livroCaixaDigitalProdutorRural.Arquivo.Versao.BlocoDefault.Registro9999.FONE =
                parametros.Contabilista.Carteira.TelefonePrincipal?.Numero;
        }

        #endregion
    }
}
