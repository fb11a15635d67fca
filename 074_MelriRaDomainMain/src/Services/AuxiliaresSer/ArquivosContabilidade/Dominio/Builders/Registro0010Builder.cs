/*
 * Builds a 0010 record for the Dominio accounting file from a client history snapshot and puts it
 * into the shared file. If the file already holds a 0010 with the same registration number, that
 * record is replaced and the new one gets 0011 entries for each tracked field whose text changed.
 * Callers get a builder from Criar, set Cliente and DataMovimentacao through the fluent Com
 * methods, then call AdicionarRegistro0010. The shared file is reached through the
 * ArquivoDominioBuilder instance returned by GetInstance. Compare matches the old and new records
 * by property name using reflection.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Fisicas;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.PessoasHistorico;
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.Dominio.Classes;
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.Dominio.Types;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Model.Classificacoes;

namespace MelriRa.Domain.Main.Services.AuxiliaresSer.ArquivosContabilidade.Dominio.Builders
{
    /// <summary>
    /// Classe para construção do objeto <cref="Registro0010"/>
    /// </summary>
    public class Registro0010Builder
    {
        #region constructs
        /// <summary>
        /// Construtor
        /// </summary>
        private Registro0010Builder()
        {
        }

        /// <see cref="Registro0010Builder()"/>
        private Registro0010Builder(PessoaHistorico cliente, DateTime datamovimentacao)
        {
            // Both constructors are private, so instances come only from Criar and Build.
            Cliente = cliente;
            DataMovimentacao = datamovimentacao;
        }

        /// <summary>
        /// Constrói um objeto do tipo <see cref="Registro0010Builder"/> com os valores setados.
        /// </summary>
        protected virtual Registro0010Builder Build()
        {
            // The Com methods assign to this instance before calling here, so the original builder
            // and the returned copy end up holding the same Cliente and DataMovimentacao.
            return new Registro0010Builder(this.Cliente, this.DataMovimentacao);
        }
        #endregion constructs

        #region factory
        /// <summary>
        /// Cria uma instancia do objeto builder.
        /// </summary>
        public static Registro0010Builder Criar()
        {
            // Starts with Cliente null and DataMovimentacao at DateTime.MinValue; without
            // ComCliente, AdicionarRegistro0010 adds nothing.
            return new Registro0010Builder();
        }
        #endregion factory

        #region methods
        /// <summary>
        /// Atribui o cliente do registro
        /// </summary>
        public virtual Registro0010Builder ComCliente(PessoaHistorico cliente)
        {
            Cliente = cliente;
            return this.Build();
        }

        /// <summary>
        /// Atribui a data de movimentação do registro
        /// </summary>
        public virtual Registro0010Builder ComDataMovimentacao(DateTime datamovimentacao)
        {
            DataMovimentacao = datamovimentacao;
            return this.Build();
        }

        /// <summary>
        /// Cliente para registro das movimentações
        /// </summary>
        public virtual PessoaHistorico Cliente { get; protected set; }

        /// <summary>
        /// Data para registro das movimentações
        /// </summary>
        public virtual DateTime DataMovimentacao { get; protected set; }

        /// <summary>
        /// Adiciona o registro 0010 no arquivo de dominio do contabilidade, trazendo a comparação com o registro anterior(caso exista)
        /// </summary>
        public virtual void AdicionarRegistro0010()
        {
            // With no client, nothing is removed or added and the file stays unchanged.
            if(HelperObject.IsNull(Cliente))
                return;
            // The person loaded by PessoaReferencia (lowercase cliente) supplies the nickname,
            // phones, fax, inclusion date, ICMS classification and the key for the old-record
            // lookup. The history snapshot (Cliente) supplies the name, document, address and
            // registrations.
            var cliente = ((ArquivoDominioBuilder)ArquivoDominioBuilder.GetInstance()).ActionObterPessoaPorId(Cliente.PessoaReferencia);
            // Fallbacks run left to right: the nickname is the person's Fisica Apelido, else the
            // JuridicaHistorico NomeFantasia, else Nome. When there is no main address, the text
            // fields become empty, CodigoMunicipio becomes 0 and CodigoPais becomes 1058.
            // ContribuinteIcms is true unless the classification is NaoContribuinte.
            var registro0010 = Registro0010.Criar()
                .ComInscricao(Cliente.CpfCnpj.RemoveCaracteresAlfanumerico())
                .ComRazaoSocial(Cliente.Nome)
                .ComApelido(cliente.To<Fisica>()?.Apelido ?? Cliente.To<JuridicaHistorico>()?.NomeFantasia ?? Cliente.Nome)
                .ComEndereco(Cliente.EnderecoPrincipal?.Logradouro ?? string.Empty)
                .ComNumero(Cliente.EnderecoPrincipal?.Numero ?? string.Empty)
                .ComComplemento(Cliente.EnderecoPrincipal?.Complemento ?? string.Empty)
                .ComBairro(Cliente.EnderecoPrincipal?.Bairro ?? string.Empty)
                .ComCodigoMunicipio(Cliente.EnderecoPrincipal?.Municipio?.CodigoIbge ?? 0)
                .ComUF(Cliente.EnderecoPrincipal?.ObterSiglaUf() ?? string.Empty)
                .ComCodigoPais(Cliente.EnderecoPrincipal?.ObterPais().CodigoBacen ?? 1058)
                .ComCEP(Cliente.EnderecoPrincipal?.Cep ?? string.Empty)
                .ComInscricaoEstadual(Cliente.To<JuridicaHistorico>()?.Ie ?? string.Empty)
                .ComInscricaoMunicipal((Cliente.To<JuridicaHistorico>()?.RegistroMunicipal ?? Cliente.To<FisicaHistorico>()?.RegistroMunicipal) ?? string.Empty)
                .ComInscricaoSuframa(Cliente.To<JuridicaHistorico>()?.Suframa ?? string.Empty)
                .ComDDD(cliente.Carteira?.ObterDDDTelefonePrincipal() ?? string.Empty)
                .ComTelefone(cliente.Carteira?.ObterTelefonePrincipalSemDDD() ?? string.Empty)
                .ComFax(cliente.Carteira?.TelefoneFax?.Numero ?? string.Empty)
                .ComDataCadastro(cliente.DataInclusao)
                .ComContaContabil(null)
                .ComContaContabilFornecedor(null)
                .ComAgropecuario(false)
                .ComNaturezaJuridica("7")
                .ComRegimeApuracao("O")
                .ComContribuinteIcms(cliente.Classificacao.IsNot<NaoContribuinte>())
                .ComCategoriaEstabelecimento(null)
                .ComInterdependenciaComPessoa(null)
                .ComPercentualCargaMedia(decimal.Zero)
                .ComInscritoProgramaAquisicaoAlimentos(null);
            // Looks up the existing 0010 by the looked-up person's CPF/CNPJ after
            // RemoveCaracteresAlfanumerico is applied, matching the form used for Inscricao above.
            var antigoRegistro = ((ArquivoDominioBuilder)ArquivoDominioBuilder.GetInstance()).GetArquivo()
                .ObterRegistro0010(cliente.CpfCnpj.RemoveCaracteresAlfanumerico());
            // The old record is removed before the new one is added, so the file keeps a single
            // 0010 for this registration and the new record carries the history.
            if(HelperObject.IsNotNull(antigoRegistro))
            {
                ((ArquivoDominioBuilder)ArquivoDominioBuilder.GetInstance()).GetArquivo()
                    .RemoverRegistro0010(antigoRegistro);
                // The new record is passed first and the old one second. Each resulting 0011 is
                // dated with DataMovimentacao.
                registro0010.ComRegistro0011(Compare(registro0010, antigoRegistro, DataMovimentacao));
            }//if
            ((ArquivoDominioBuilder)ArquivoDominioBuilder.GetInstance()).GetArquivo()
                .AdicionarRegistro0010(registro0010);
        }

        /// <summary>
        /// Compara as propriedades do registro 0010 levando em consideração as propriedades que tiveram cadastro inicial e alteração posterior
        /// </summary>
        private static IEnumerable<Registro0011> Compare(object novoObjeto, object antigoObjeto, DateTime dataMovimenacao)
        {
            // Only these ten properties are compared. Each name maps to the CampoAlteracao code
            // written into its 0011, so a property left out of this map never produces a change
            // entry.
            var campos = new Dictionary<string, CampoAlteracao>
               {
                   { nameof(Registro0010.RazaoSocial), CampoAlteracao.RazaoSocial },
                   { nameof(Registro0010.Endereco), CampoAlteracao.Endereco },
                   { nameof(Registro0010.Complemento), CampoAlteracao.Complemento },
                   { nameof(Registro0010.Numero), CampoAlteracao.Numero },
                   { nameof(Registro0010.Bairro), CampoAlteracao.Bairro },
                   { nameof(Registro0010.CodigoMunicipio), CampoAlteracao.CodigoMunicipio },
                   { nameof(Registro0010.CodigoPais), CampoAlteracao.CodigoPais },
                   { nameof(Registro0010.InscricaoEstadual), CampoAlteracao.InscricaoEstadual },
                   { nameof(Registro0010.InscricaoSuframa), CampoAlteracao.InscricaoSuframa },
                   { nameof(Registro0010.Inscricao), CampoAlteracao.Inscricao },
               };
            var novoType = novoObjeto.GetType();
            var velhoType = antigoObjeto.GetType();
            // Records of different runtime types yield null rather than an empty list.
            if(novoType != velhoType)
                return null;
            // Both values are turned into text with ToStringOrEmpty and compared with ordinal
            // string equality. For example, old Bairro "Centro" against new "Centro " gives one
            // 0011 with ValorAnterior "Centro" and ValorPosterior "Centro ". Likewise,
            // CodigoMunicipio 0 against 12 gives "0" and "12".
            var registros0011 = novoType.GetProperties()
                .Where(prop => prop.Name.In(campos.Keys.ToArray()))
                .Select(propriedade => new
                {
                    propriedade,
                    novoValor = propriedade.GetValue(novoObjeto, null).ToStringOrEmpty()
                })
                .Select(x => new
                {
                    x.propriedade,
                    x.novoValor,
                    velhoValor = velhoType.GetProperty(x.propriedade.Name).GetValue(antigoObjeto).ToStringOrEmpty()
                })
                .Where(a => 
                !a.velhoValor.Equals(a.novoValor))
                .Select(a => Registro0011.Criar()
                .ComCampoAlterado(campos[a.propriedade.Name])
                .ComDataAlteracao(dataMovimenacao)
                .ComValorAnterior(a.velhoValor)
                .ComValorPosterior(a.novoValor)).ToList();
            // ToList evaluates the query once, so the reflection reads happen here. When no
            // tracked field differs, the result is an empty list.
            return registros0011;
        }
        #endregion methods
    }
}
